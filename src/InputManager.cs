/*
 * Reads keyboard, touch, mouse and tilt input and offers it through a static instance. Update
 * latches the arrow keys and the A and D keys. GetLeftPressed and GetRightPressed then report
 * those held keys, while the other methods read Unity input directly when they are called.
 */
using UnityEngine;

public class InputManager : MonoBehaviour 
{
	static InputManager instance;
	
	public static InputManager Instance
	{
		get{return instance;}
	}

	bool buttonRightPressed;
	bool buttonLeftPressed;
	bool ALTbuttonRightPressed;
	bool ALTbuttonLeftPressed;
	
	readonly KeyCode buttonRight = KeyCode.RightArrow;
	readonly KeyCode buttonLeft = KeyCode.LeftArrow;
	
	readonly KeyCode ALTbuttonRight = KeyCode.D;
	readonly KeyCode ALTbuttonLeft = KeyCode.A;
		
	public bool remotedebug_android = true;
	public bool remotedebug_iphone = true;
	
	/// <summary>
	/// Outside the Windows and macOS editors, both remote-debug flags are forced off, so tilt reads
	/// follow only the real platform.
	/// </summary>
	void Awake()
	{
		if(Application.platform != RuntimePlatform.WindowsEditor && Application.platform != RuntimePlatform.OSXEditor)
		{
			remotedebug_android = false;
			remotedebug_iphone = false;
		}
		
		if(remotedebug_iphone && remotedebug_android)
		{
			Debug.LogWarning("RemoteDebug Activated to Two Platforms!");
		}
		
		instance = this;
		buttonLeftPressed = false;
		buttonRightPressed = false;
	}
	
	/// <summary>
	/// Each key is latched: its flag turns on in the frame the key goes down and stays on until the
	/// frame the key comes up, so the getters report a key held across frames.
	/// </summary>
	void Update () 
	{	
		// Buttoms Reader
		if(!buttonLeftPressed)
		{
			if(Input.GetKeyDown(buttonLeft)) {buttonLeftPressed = true;}
		}else
		{
			if(Input.GetKeyUp(buttonLeft)) {buttonLeftPressed = false;}
		}
		
		if(!buttonRightPressed)
		{
			if(Input.GetKeyDown(buttonRight)) {buttonRightPressed = true;}
		}else
		{
			if(Input.GetKeyUp(buttonRight)) {buttonRightPressed = false;}
		}
		
		if(!ALTbuttonLeftPressed)
		{
			if(Input.GetKeyDown(ALTbuttonLeft)) {ALTbuttonLeftPressed = true;}
		}else
		{
			if(Input.GetKeyUp(ALTbuttonLeft)) {ALTbuttonLeftPressed = false;}
		}
		
		if(!ALTbuttonRightPressed)
		{
			if(Input.GetKeyDown(ALTbuttonRight)) {ALTbuttonRightPressed = true;}
		}else
		{
			if(Input.GetKeyUp(ALTbuttonRight)) {ALTbuttonRightPressed = false;}
		}
		
	}

	public bool GetAnyTouch()
	{
		// True only in the frame Return goes down; no touch is read.
		return Input.GetKeyDown(KeyCode.Return);
	}

	/// <summary>
	/// Touches are checked first, and only touches in the Began phase count. The mouse button is
	/// checked only when no touch is present. Bounds are strict, so a point exactly on an edge
	/// misses. Positions are in screen pixels, so region must use the same space.
	/// </summary>
	public bool GetTouchOn(Rect region)
	{
		bool ison = false;
		
		if(Input.touchCount > 0)
		{
			for(int i = 0; !ison && i < Input.touchCount; i++)
			{
				if(Input.touches[i].phase == TouchPhase.Began)
				{
					if(Input.touches[i].position.x > region.xMin)
					{ 
						if(Input.touches[i].position.x < region.xMax)
						{
							if(Input.touches[i].position.y > region.yMin)
							{
								if(Input.touches[i].position.y < region.yMax) 
								{
								   ison = true;
								}
							}
						}
					}
				}
			}
		}else if (Input.GetMouseButtonDown(0)) 
		{
		    if(Input.mousePosition.x > region.xMin)
		    { 
		      if(Input.mousePosition.x < region.xMax)
		      {
		      	if(Input.mousePosition.y > region.yMin)
		      	{
					if(Input.mousePosition.y < region.yMax) 
					{
						ison = true;
					}
		      	}
		      }
		    }
		}
		return ison;
	}
	
	public bool GetLeftPressed()
	{
		// Either key of a pair counts as the direction being held.
		return (buttonLeftPressed || ALTbuttonLeftPressed);
	}
	
	public bool GetRightPressed()
	{
		return (buttonRightPressed || ALTbuttonRightPressed);
	}
	
	public float GetAccelerometer()
	{
		// Both branches read the x tilt. Other platforms get 0 unless a remote-debug flag is still
		// on in the editor.
		if(Application.platform == RuntimePlatform.Android || remotedebug_android)
		{
			return Input.acceleration.x;
		}else 
		if(Application.platform == RuntimePlatform.IPhonePlayer || remotedebug_iphone)
		{
			return Input.acceleration.x;	
		}else return 0;
	}
}
