/*
 * Runs one race as a scene-wide singleton. Awake spawns the bike picked by Motobike.cur_bike and
 * fills object pools for enemies and pickups. While the main GUI state is GAME, each Update
 * derives element, road and spawn-timer values from coin_count and places a random pattern from
 * callArray whenever the spawn timer expires. levelmode is shared state: a held touch sets TURBO
 * and a release sets NORMAL. CallGameEnd sets SKID after a hit, which blocks those touch changes,
 * stops spawning and runs elements backwards.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
 
    /// <summary>
    /// This approximates e, so Mathf.Log(x, EulerNumber) is the natural log used by CalculeSpeeds
    /// and CalculeTimer.
    /// </summary>
    public const float EulerNumber = 2.7182817f;
	
	/// <summary>
	/// A lane in a spawn pattern. CreateArray maps it to the x value pointer_left, pointer_right or
	/// pointer_mid, at z = spawndistance.
	/// </summary>
	public enum LevelSpawnPointer{
		MID,
		RIGHT,
		LEFT
	}
	public enum LevelMode{
		NORMAL,
		TURBO,
		SKID
	}
	/// <summary>
	/// LOAD becomes GAME on the first Update after the main GUI state turns GAME. Only the GAME
	/// state updates speeds and spawns patterns.
	/// </summary>
	public enum LevelStates{
		LOAD,
		GAME,
		PAUSE,
		GAMEOVER
	}; 

	private static LevelManager instance;
	/// <summary>
	/// Set in Awake, so if more than one instance exists, the one that woke last wins.
	/// </summary>
	public static LevelManager Instance { get { return instance; } }

public LevelManager.LevelMode levelmode;
	public float pointer_mid;
	public float pointer_right;
	public float pointer_left;
	private float spawndistance = 350;
	public static int disablerPoint = -30;
	public float checktime =0;
	public LevelManager.LevelStates levelstate;

	public GameObject player;
	public GameObject player1;
	public GameObject player2;
	public GameObject player3;
	public GameObject player4;




	public GameObject[] enemys;
	public GameObject add_coin;
	public GameObject add_sack;
	public GameObject add_heart;

	/// <summary>
	/// Spawn patterns. Each one lists lanes for enemies (enemy_position) and lanes for pickup calls
	/// (addcall_position).
	/// </summary>
	public CallArray[] callArray;
	/// <summary>
	/// spawntimed counts scaled seconds since the last pattern. A pattern spawns when it reaches
	/// spawntimer.
	/// </summary>
	public float spawntimed=0;
	public float spawntimer;
	public float turbotime=0;
	private int randomarray;
	/// <summary>
	/// This is the previous pattern index. CreateArray uses it to avoid picking the same pattern
	/// twice in a row.
	/// </summary>
	private int lastarray;
	private int randomspawn;
	/// <summary>
	/// The road's base speed. It starts per bike in Awake and is then eased toward a target in
	/// CalculeSpeeds each frame.
	/// </summary>
	private float realSpeed;
	/// <summary>
	/// addcall counts CallAddOn calls (every third call spawns a pickup). addon counts coins
	/// spawned since the last sack or heart.
	/// </summary>
	private int addcall;
	private int addon;
	private int i;
	private int index;

	/// <summary>
	/// A shared scratch value. Awake uses it as the spot where pool instances are created, and
	/// CreateArray overwrites it with each lane's spawn point.
	/// </summary>
	public Vector3 position;

	private bool hasCreated;
	private Player mplayer;
	/// <summary>
	/// One pool per enemys prefab, kept in the same order, so enemys_l[k] only holds instances of
	/// enemys[k].
	/// </summary>
	private List<List<GameElement>> enemys_l;
	private List<GameElement> coins;
	private List<GameElement> sacks;
	private List<GameElement> hearts;
	
	/// <summary>
	/// Round-robin cursors, one per pool, passed by ref to CreateElement. index_enemys is shared by
	/// every enemy type's list.
	/// </summary>
	private int index_enemys;
	private int index_sacks;
	private int index_coin;
	private int index_heart;


	/// <summary>
	/// Difficulty input: the speeds in CalculeSpeeds and the timer in CalculeTimer all grow
	/// logarithmically with this count.
	/// </summary>
	public int coin_count=0;

	private float E_angularGrow;
	private float P_angularGrow;
	private float R_angularGrow;

	private float E_constGrow = 7.5f;
	private float E_primarySpeed = 60f;
	private float P_constGrow = 7.5f;
	private float P_primarySpeed = 60f;
	private float R_constGrow = 5;
	private float R_primarySpeed = 250f;

	private float E_speed;
	private float P_speed;
	private float R_speed;

	private float Skid_Friction = 10f;
	private float Skid_speed;

	public float distance=0;

	public Sprite heart0;
	public Sprite heart1;
	public Sprite heart2;
	public Sprite heart3;

	void Awake ()
	
	{
		addon=0;
		addcall=0;
		turbotime=0;
		instance = this;
		position = new Vector3 (50, 0, 0);
		enemys_l = new List<List<GameElement>>();
		coins = new List<GameElement> ();
		sacks = new List<GameElement>();
		hearts = new List<GameElement> ();

		// The bike index picks the prefab and starting road speed. Bike 4 starts at 160, and the
		// others start at 150.
		switch(Motobike.cur_bike) 
		{
		case 0:
			mplayer = (Instantiate (player, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			realSpeed = 150f;
			break;
		case 1:
			mplayer = (Instantiate (player1, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			realSpeed = 150f;
			break;
		case 2:
			mplayer = (Instantiate (player2, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			realSpeed = 150f;
			break;
		case 3:
			mplayer = (Instantiate (player3, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			realSpeed = 150f;			
			break;
		case 4:
			mplayer = (Instantiate (player4, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			realSpeed = 160f;			
			break;
		default:
			mplayer = (Instantiate (player, new Vector3 (0,0,-6), Quaternion.identity) as GameObject).GetComponent<Player>();
			break;
		}
		
		// Each pool starts with one enemy of each type, two sacks, three coins and one heart.
		// CreateElement grows a pool only when all of its instances are active.
		for(index=0; index<enemys.Length; index++){

			enemys_l.Add( new List<GameElement> { (Instantiate(enemys[index], position, Quaternion.identity) as GameObject).GetComponent<GameElement>() } );
		}
		
		for (index = 0; index < 2; index++) {
			sacks.Add( (Instantiate (add_sack, position, Quaternion.identity) as GameObject).GetComponent<GameElement> ());
		}
		for (index = 0; index < 3; index++) {
			coins.Add( (Instantiate (add_coin, position, Quaternion.identity) as GameObject).GetComponent<GameElement> ());
		}
		for (index = 0; index < 1; index++) {
			hearts.Add( (Instantiate (add_heart, position, Quaternion.identity) as GameObject).GetComponent<GameElement> ());
		}
		
		
		// This counts launches. For example, the first launch finds no key, stores 1, reads 1 and
		// saves 2. The third launch reads 3, requests an interstitial and saves 1, so requests
		// repeat on every third launch.
		if (!PlayerPrefs.HasKey ("PlayCount")) {
			PlayerPrefs.SetInt ("PlayCount", 1);
		}
		int count = PlayerPrefs.GetInt ("PlayCount");
		AdMobAndroid.init ("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
		if (count >= 3) {
			AdMobAndroid.requestInterstital ("ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX");
			PlayerPrefs.SetInt ("PlayCount", 0);
			count = 0;
		}
		PlayerPrefs.SetInt ("PlayCount", count+1);
		Motobike.bike1=PlayerPrefs.GetInt ("bike1");
		Motobike.bike2=PlayerPrefs.GetInt ("bike2");
		Motobike.bike3=PlayerPrefs.GetInt ("bike3");
		Motobike.bike4=PlayerPrefs.GetInt ("bike4");
		Motobike.total_score=PlayerPrefs.GetInt ("total_score");
	}

	/// <summary>
	/// A held touch refreshes turbotime to 0.3 and enters TURBO. Both this and DownSpeed do nothing
	/// during SKID, so a crash can't be cancelled by touch.
	/// </summary>
	private void UpdateSpeed(){
		if (Instance.levelmode == LevelManager.LevelMode.SKID) {
			return;
		}
		Instance.turbotime = 0.3f;
		Instance.levelmode = LevelManager.LevelMode.TURBO;
	}

	private void DownSpeed(){
		if (Instance.levelmode == LevelManager.LevelMode.SKID) {
			return;
		}
		Instance.turbotime =0;
		Instance.levelmode = LevelManager.LevelMode.NORMAL;
	}

	void Update ()
	{
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Stationary){
				UpdateSpeed();
			}
		}
		
		
		if (Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				DownSpeed();
			}
		}
		// The touch checks above run in every main state, but the speed and spawn logic below runs
		// only while the GUI is in GAME.
		checktime += Time.deltaTime;
		if (GUIManager_Main.Instance.mainstate == GUIManager_Main.MainStates.GAME) {
			if (levelstate == LevelManager.LevelStates.LOAD) {
				levelstate = LevelManager.LevelStates.GAME;
				if(!mplayer.audio.isPlaying) {
					mplayer.PlayCarSound();
				}
			} else if (levelstate == LevelManager.LevelStates.GAME){
				CalculeSpeeds();
				spawntimed += Time.deltaTime;
				// During SKID, spawntimed is held at 0, so no pattern spawns until the mode
				// returns to NORMAL or TURBO.
				if (spawntimed >= spawntimer && Instance.levelmode != LevelManager.LevelMode.SKID) {
					CreateArray();
					spawntimed = 0;
				} else if(Instance.levelmode == LevelManager.LevelMode.SKID){
					spawntimed =0f;
				}
			}
		}
		// Syncs the heart sprite with Motobike.life every frame. Values outside 0–3 leave the
		// sprite unchanged.
		switch(Motobike.life) {
		case 0:
			GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart0;
			break;
		case 1:
			GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart1;
			break;
		case 2:
			GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart2;
			break;
		case 3:
			GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart3;
			break;
		}
	}

	/// <summary>
	/// Each speed is primary + grow × ln(1 + coins/50). For example, at 50 coins ln 2 ≈ 0.693, so
	/// E_speed ≈ 60 + 7.5 × 0.693 ≈ 65.2 and R_speed ≈ 250 + 5 × 0.693 ≈ 253.5.
	/// </summary>
	private void  CalculeSpeeds(){
		E_angularGrow = Instance.coin_count / 50f;
		E_speed = E_primarySpeed + E_constGrow * Mathf.Log (1 + E_angularGrow, EulerNumber);
		P_angularGrow = Instance.coin_count / 50f;
		P_speed = P_primarySpeed + P_constGrow * Mathf.Log (1 + P_angularGrow, EulerNumber);
		R_angularGrow = Instance.coin_count / 50f;
		R_speed = R_primarySpeed + R_constGrow * Mathf.Log (1 + R_angularGrow, EulerNumber);

		// TURBO drops back to NORMAL only once turbotime is 0 or less. Until then, realSpeed
		// climbs 0.1 per frame toward 1.3 × R_speed, and pooled elements move at 1.5 times their
		// base speed.
		if( levelmode == LevelManager.LevelMode.TURBO){
			if(Preferences.Instance.musicEnabled && !SoundManager.Instance.MoreSpeed.isPlaying){
				SoundManager.Instance.MoreSpeed.Play();
			}
			if(turbotime <= 0){
				levelmode = LevelManager.LevelMode.NORMAL;
			}
			if(realSpeed < R_speed*1.3f) {
				realSpeed += 0.1f;
			}
			SetSpeed(ref enemys_l, E_speed*1.5f);
			SetSpeed(ref coins, P_speed*1.5f);
			SetSpeed(ref sacks, P_speed*1.5f);
			SetSpeed(ref hearts, P_speed*1.5f);
			RoadController.SetSpeed(realSpeed);
		} else if(levelmode == LevelManager.LevelMode.SKID){
			if(Preferences.Instance.musicEnabled && SoundManager.Instance.MoreSpeed.isPlaying){
				SoundManager.Instance.MoreSpeed.Stop();
			}
			// Negative speeds push every pooled element backwards. realSpeed falls 0.2 per frame
			// until it passes −1, and the road uses realSpeed directly here as in TURBO.
			SetSpeed(ref enemys_l, -1*E_speed);
			SetSpeed(ref coins, -1*P_speed);
			SetSpeed(ref sacks, -1*P_speed);
			SetSpeed(ref hearts, -1*P_speed);
			if(realSpeed > -1) {
				realSpeed -= 0.2f;
			}
			RoadController.SetSpeed(realSpeed);
		}
			else {
			if(Preferences.Instance.musicEnabled && SoundManager.Instance.MoreSpeed.isPlaying){
				SoundManager.Instance.MoreSpeed.Stop();
			}
			// This eases toward R_speed: +1 per frame when below and −0.1 when above. Both checks
			// run, so overshooting by less than 1 is trimmed in the same frame.
			if(realSpeed < R_speed) {
				realSpeed++;
			} if(realSpeed > R_speed) {
				realSpeed -= 0.1f;
			}
		
			SetSpeed(ref enemys_l, E_speed);
			SetSpeed(ref coins, P_speed);
			SetSpeed(ref sacks, P_speed*2/2);
			SetSpeed(ref hearts, P_speed*2/2);
			// Only NORMAL scales the road by 0.5 and the bike's speed multiplier. A cur_bike
			// outside 0–4 leaves the road speed unchanged this frame.
			switch(Motobike.cur_bike) {
			case 0:
				RoadController.SetSpeed(realSpeed*0.5f*Motobike.speed0);
				break;
			case 1:
				RoadController.SetSpeed(realSpeed*0.5f*Motobike.speed1);
				break;
			case 2:
				RoadController.SetSpeed(realSpeed*0.5f*Motobike.speed2);
				break;
			case 3:
				RoadController.SetSpeed(realSpeed*0.5f*Motobike.speed3);
				break;
			case 4:
				RoadController.SetSpeed(realSpeed*0.5f*Motobike.speed4);
				break;
			}
		}
		// Distance always uses the scaled speed, whatever the mode. With realSpeed 200 and a
		// multiplier of 1, a 0.02 s frame adds 200 × 0.5 × 1 × 0.02 = 2.
		switch(Motobike.cur_bike) {
		case 0:
			distance += realSpeed*0.5f*Motobike.speed0 * Time.deltaTime;
			break;
		case 1:
			distance += realSpeed*0.5f*Motobike.speed1 * Time.deltaTime;
			break;
		case 2:
			distance += realSpeed*0.5f*Motobike.speed2 * Time.deltaTime;
			break;
		case 3:
			distance += realSpeed*0.5f*Motobike.speed3 * Time.deltaTime;
			break;
		case 4:
			distance += realSpeed*0.5f*Motobike.speed4 * Time.deltaTime;
			break;
		}

		// Needle angle = 120 − realSpeed × multiplier × factor / 2. For example, realSpeed 200
		// with multiplier 1 and factor 0.4 gives 120 − 40 = 80 degrees.
		switch(Motobike.cur_bike) {
		case 0:
			GameObject.Find ("needle").transform.localEulerAngles = new Vector3 (0, 0,-1*realSpeed*Motobike.speed0*0.4f/2+120);
			break;
		case 1:
			GameObject.Find ("needle").transform.localEulerAngles = new Vector3 (0, 0,-1*realSpeed*Motobike.speed1*0.5f/2+120);
			break;
		case 2:
			GameObject.Find ("needle").transform.localEulerAngles = new Vector3 (0, 0,-1*realSpeed*Motobike.speed2*0.5f/2+120);
			break;
		case 3:
			GameObject.Find ("needle").transform.localEulerAngles = new Vector3 (0, 0,-1*realSpeed*Motobike.speed3*0.4f/2+120);
			break;
		case 4:
			GameObject.Find ("needle").transform.localEulerAngles = new Vector3 (0, 0,-1*realSpeed*Motobike.speed4*0.5f/2+120);
			break;
		}
	}

	float T_angularGrow;
	float T_primaryTimer = 1.2f;
	float T_constGrow = -0.225f;

	/// <summary>
	/// spawntimer = 1.2 − 0.225 × ln(1 + coins/50). At 0 coins it is 1.2 s, and at 50 coins about
	/// 1.044 s. TURBO halves it to about 0.522 s, and SKID forces 5 s.
	/// </summary>
	private void CalculeTimer(){
		T_angularGrow = Instance.coin_count/50f;
		spawntimer = T_primaryTimer + T_constGrow*Mathf.Log(1 + T_angularGrow, EulerNumber);
		if(Instance.levelmode == LevelManager.LevelMode.TURBO){
			spawntimer = spawntimer *2/4;
		}
		if (Instance.levelmode == LevelManager.LevelMode.SKID) {
			spawntimer =5;
		}
	}

	/// <summary>
	/// This pauses only on losing focus during GAME. Returning to the app doesn't resume; Resume
	/// has to be called.
	/// </summary>
	void OnApplicationPause(bool pause){
		if (levelstate == LevelManager.LevelStates.GAME && pause){
			Instance.Pause();
		}
	}
	
	/// <summary>
	/// Only every third call spawns. The first 13 spawns after each reset (addon 0 through 12) are
	/// coins. The next spawn is a sack or a heart, and then addon returns to 0.
	/// </summary>
	public void CallAddOn(Vector3 position){
			addcall += 1;
			if (addcall >= 3){
				if(addon <= 12){
					CreateElement(add_coin, ref coins, position, ref index_coin);
					addon += 1;
				} else {
				

					// Random.Range(0,9) returns 0–8, so 6 of 9 draws give a sack. Otherwise a
					// heart spawns only if the player has fewer lives than the maximum, and a sack
					// spawns instead if not.
					if(Random.Range(0,9) > 2) {
						CreateElement(add_sack, ref sacks, position, ref index_sacks);
					} else if(Motobike.lifes > Motobike.life) {
						CreateElement(add_heart, ref hearts, position, ref index_heart);
					} else {
						CreateElement(add_sack, ref sacks, position, ref index_sacks);
					}

					addon = 0;
				}
				addcall = 0;
			}
	}

	public void CreateArray(){
		
		randomarray = Random.Range (0, callArray.Length);
		
		// A repeat pick moves to the next pattern, wrapping to 0 at the end. With a single
		// pattern, the bump wraps back to 0 and that pattern repeats.
		if (randomarray == lastarray) {
			randomarray++;
			if(randomarray == callArray.Length) randomarray=0;
		}
		lastarray = randomarray;
		
		if (callArray [randomarray].enemy_position.Length > 0) {
			i = 0;
			while (i < callArray[randomarray].enemy_position.Length) {
				
				if(callArray[randomarray].enemy_position [i] == LevelManager.LevelSpawnPointer.LEFT){
					position = new Vector3 (pointer_left, 0.0f, spawndistance);
				}
				if(callArray[randomarray].enemy_position [i] == LevelManager.LevelSpawnPointer.RIGHT) {
					position = new Vector3 (pointer_right, 0.0f, spawndistance);
				}
				if(callArray[randomarray].enemy_position [i] == LevelManager.LevelSpawnPointer.MID) {
					position = new Vector3 (pointer_mid, 0.0f, spawndistance);
				}
	
				
				
				
				// Each enemy slot takes a random enemy type, independent of the lane.
				randomspawn = Random.Range(0, enemys.Length);
			
				
				CreateElement(randomspawn, ref enemys, ref enemys_l, position, ref index_enemys);
				
				i++;
			}
		} 
		// The timer is recomputed after each pattern, so the next interval uses the current
		// coin_count and mode.
		CalculeTimer ();
		
		if (callArray [randomarray].addcall_position.Length > 0) {
			i = 0;
			while (i < callArray[randomarray].addcall_position.Length) {
				if(callArray[randomarray].addcall_position [i] == LevelManager.LevelSpawnPointer.LEFT){
					position = new Vector3 (pointer_left, 0.0f, spawndistance);
				}
				if(callArray[randomarray].addcall_position [i] == LevelManager.LevelSpawnPointer.RIGHT) {
					position = new Vector3 (pointer_right, 0.0f, spawndistance);
				}
				if(callArray[randomarray].addcall_position [i] == LevelManager.LevelSpawnPointer.MID) {
					position = new Vector3 (pointer_mid, 0.0f, spawndistance);
				}
				CallAddOn(position);
				i++;
			}
		}
	}
	
	/// <summary>
	/// Pool allocation: search from just past the cursor to the end, then from 0, and instantiate a
	/// new element only if none is inactive. After the first loop the cursor sits one past the
	/// activated element, and after the second loop it sits on it.
	/// </summary>
	private void CreateElement(GameObject ThisElement, ref List<GameElement> elements, Vector3 position, ref int index){
		hasCreated = false;
		index ++;
		while(!hasCreated && index < elements.Count) {
			if(index < elements.Count) {
				if(!elements[index].isActive) {
					elements[index].Activate(position);
					hasCreated = true;
				}
				index ++;
			}
		}
		
		if(!hasCreated){
			index = 0;
			while(index < elements.Count) {
				if(!elements[index].isActive) {
					elements[index].Activate(position);
					hasCreated = true;
					break;
				}
				index ++;
			}
		}
		
		
		if(!hasCreated) {
			elements.Add( (Instantiate (ThisElement, position, Quaternion.identity) as GameObject).GetComponent<GameElement>());
			
			// A new element goes at the end and the cursor points at it, so the next search starts
			// after it.
			index = elements.Count-1;
			elements[index].Activate(position);
			
		}
	}
	
	/// <summary>
	/// Same search as the single-list overload, but inside list n_element. The one shared cursor
	/// can start the search at any position, even past a short list's end, in which case it goes
	/// straight to the scan from 0.
	/// </summary>
	private void CreateElement(int n_element, ref GameObject[] TheseElement, ref List<List<GameElement>> elements, Vector3 position, ref int index){
		hasCreated = false;
		index ++;
		while(!hasCreated && index < elements[n_element].Count) {
			if(index < elements[n_element].Count) {
				if(!elements[n_element][index].isActive) {
					elements[n_element][index].Activate(position);
					hasCreated = true;
				}
				index ++;
			}
		}
		
		if(!hasCreated){
			index = 0;
			while(index < elements[n_element].Count) {
				if(!elements[n_element][index].isActive) {
					elements[n_element][index].Activate(position);
					hasCreated = true;
					break;
				}
				index ++;
			}
		}
		
		
		if(!hasCreated) {
			elements[n_element].Add( (Instantiate (TheseElement[n_element], position, Quaternion.identity) as GameObject).GetComponent<GameElement>());
			
			index = elements[n_element].Count-1;
			elements[n_element][index].Activate(position);
			Debug.Log("Created New Element: " + n_element);
		}
	}
	
	/// <summary>
	/// This resets an entire pool at once.
	/// </summary>
	private void DeactivateAll(ref List<GameElement> elements){
		foreach(GameElement element in elements) {
			element.Deactivate();
		}
	}
	
	private void DeactivateAll(ref List<List<GameElement>> elements){
		foreach(List<GameElement> list in elements) {
			foreach(GameElement element in list) {
				element.Deactivate();
			}
		}
	}
	
	private void SetSpeed(ref List<GameElement> elements, float speed){
		foreach(GameElement element in elements) {
			element.SetSpeed(speed);
		}
	}
	
	private void SetSpeed(ref List<List<GameElement>> elements, float speed){
		foreach(List<GameElement> list in elements) {
			foreach(GameElement element in list) {
				element.SetSpeed(speed);
			}
		}
	}
	
	/// <summary>
	/// This clears the per-run counters and delays the first pattern by 3 s. It doesn't reset
	/// levelmode, levelstate or the pools.
	/// </summary>
	public void Reload(){
		spawntimed = 0;
		spawntimer = 3.0f;
		turbotime = 0;
		coin_count = 0;
		distance = 0;
		checktime =0;
	}

	public void SelMotor(){
		Application.LoadLevel("SelMotor");
	}

	/// <summary>
	/// Restores timeScale to 1 so a previous Pause doesn't freeze the new run. Update moves LOAD to
	/// GAME once the GUI is in GAME.
	/// </summary>
	public void StartGame(){
		levelmode=LevelManager.LevelMode.NORMAL;
		Instance.levelstate = LevelManager.LevelStates.LOAD;
		mplayer.Activate ();
		mplayer.PlayCarSound ();
		Time.timeScale = 1;
	}
	
		/// <summary>
		/// timeScale 0 makes Time.deltaTime 0, so spawn timers, distance and the Meter stop
		/// advancing while Update keeps running.
		/// </summary>
		public void Pause ()
		{
				Time.timeScale = 0;
				mplayer.StopCarSound ();
				levelstate = LevelManager.LevelStates.PAUSE;
		}
		
		/// <summary>
		/// This undoes Pause and goes straight back to GAME, skipping LOAD.
		/// </summary>
		public void Resume ()
		{
				Time.timeScale = 1;
				mplayer.PlayCarSound ();
				Instance.levelstate = LevelManager.LevelStates.GAME;
		}
		
		public bool Turbo ()
		{
				if (levelmode != LevelManager.LevelMode.TURBO) {

				}

				return false;
		}
		/// <summary>
		/// This coroutine must be started with StartCoroutine. Each call costs one life. At zero
		/// lives it saves the score, skids for 2 s and then ends the run; otherwise the player
		/// skids, disappears, and returns in NORMAL mode.
		/// </summary>
		public IEnumerator CallGameEnd ()
		{
		Motobike.life --;
		if (Motobike.life == 0) {
			GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart0;
			Preferences.Instance.InsertScore(coin_count);
			Preferences.Instance.SaveConfigs();
				levelmode=LevelManager.LevelMode.SKID;

			Skid_speed = E_speed;

				// WaitForSeconds uses scaled time, so a Pause during the skid stretches this
				// delay.
				yield return new WaitForSeconds (2f);

				levelstate = LevelManager.LevelStates.GAMEOVER;

				mplayer.Deactivate ();

			AdMobAndroid.displayInterstital();

		} else {
			switch(Motobike.life) {
			case 1:
				GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart1;
				break;
			case 2:
				GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart2;
				break;
			case 3:
				GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart3;
				break;
			default:
				GameObject.Find ("Heart").GetComponent<SpriteRenderer>().sprite=heart3;
				break;
			}

			levelmode=LevelManager.LevelMode.SKID;
			spawntimed=0;
			// A 3 s spawn delay means no pattern appears right after the player comes back.
			spawntimer=3.0f;

			yield return new WaitForSeconds (2f);
			mplayer.Deactivate ();
			yield return new WaitForSeconds (1f);
			mplayer.Activate ();
			levelmode=LevelManager.LevelMode.NORMAL;
			Skid_speed = R_speed;
		}

		}
}
