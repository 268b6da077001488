using UnityEngine;

/// <summary>
/// The bike choice screen. Its statics carry the chosen bike and the lives into the Main scene.
/// </summary>
public class Motobike : GUIManager
{
	public static int cur_bike = 0;
	public static int life = 3;
	/// <summary>
	/// lifes is the count each run starts with; life is what remains in the current run.
	/// </summary>
	public static int lifes = 3;
	
	public static int bike1;
	public static int bike2;
	public static int bike3;
	public static int bike4;
	public static int total_score;
	
	// Each bike's road and distance factor.
	public static float speed0 = 1.0f;
	public static float speed1 = 1.1f;
	public static float speed2 = 1.2f;
	public static float speed3 = 1.3f;
	public static float speed4 = 1.4f;
	
	public GUIDefiner.GUIS GUISDefined = GUIDefiner.GUIS.DEFAULT;
	
	public GUIDefiner SelMotor_Background;
	public GUIDefiner SelMotor_Bike0;
	public GUIDefiner SelMotor_Bike1;
	public GUIDefiner SelMotor_Bike2;
	public GUIDefiner SelMotor_Bike3;
	public GUIDefiner SelMotor_Bike4;
	
	void Awake()
	{
		Calcule(ref SelMotor_Background);
		Calcule(ref SelMotor_Bike0);
		Calcule(ref SelMotor_Bike1);
		Calcule(ref SelMotor_Bike2);
		Calcule(ref SelMotor_Bike3);
		Calcule(ref SelMotor_Bike4);
	}
	
	void OnGUI()
	{
		SelMotor_Background.DrawTexture(GUISDefined);
		// A click handles one bike per call; buttons after a clicked one are not drawn in that
		// call.
		if(SelMotor_Bike0.DrawButton(GUISDefined))
		{ SelectBike(0); }
		else
		if(SelMotor_Bike1.DrawButton(GUISDefined))
		{ SelectBike(1); }
		else
		if(SelMotor_Bike2.DrawButton(GUISDefined))
		{ SelectBike(2); }
		else
		if(SelMotor_Bike3.DrawButton(GUISDefined))
		{ SelectBike(3); }
		else
		if(SelMotor_Bike4.DrawButton(GUISDefined))
		{ SelectBike(4); }
	}
	
	void SelectBike(int bike)
	{
		cur_bike = bike;
		// Every pick restores the full count, so a run never starts with lives lost in the
		// previous one.
		life = lifes;
		Application.LoadLevel("Loading");
	}
}
