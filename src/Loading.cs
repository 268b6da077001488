using UnityEngine;

public class Loading : MonoBehaviour {
	// Use this for initialization
	
	void Start () {
		// Waits one second, then loads the main scene already set to the GAME state.
		Invoke ("LoadGame", 1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void LoadGame () {
		GlovalVar.levelstate = GUIManager_Main.MainStates.GAME;
		Application.LoadLevel("Main");
	}
}
