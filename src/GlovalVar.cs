/*
 * Static state that GUIManager_Main.Awake copies to choose its starting screen.
 */
using UnityEngine;

public class GlovalVar : MonoBehaviour 
{
    //GAME VARIABLES
	public static GUIManager_Main.MainStates levelstate = GUIManager_Main.MainStates.MENU;
	
	void Start () 
	{
	
	}
	
	void Update () 
	{	
	}
}
