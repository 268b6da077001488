/*
 * Draws each game screen with immediate-mode GUI and moves between screens by changing mainstate.
 * Awake registers the static instance, sets bwidth and bheight to 640 by 960, runs Calcule over
 * the element definers, and takes the starting screen from GlovalVar.levelstate. Each OnGUI pass
 * draws the screen that mainstate names. On the GAME screen, LevelManager.Instance.levelstate
 * decides whether the play HUD, the pause screen or the game-over screen is drawn. Button presses
 * here call into LevelManager, Preferences, SoundManager and Chartboost.
 */
using UnityEngine;

public class GUIManager_Main : GUIManager
{	
	/// <summary>
	/// Set in Awake and read by other scripts through Instance; it stays null until an Awake has
	/// run, and a later instance overwrites it.
	/// </summary>
	static GUIManager_Main instance;
	
	public static GUIManager_Main Instance
	{
		get{return instance;}
	}
	
	public enum MainStates
	{
		MENU,
		GAME,
		SETTINGS,
		TUTORIAL,
		GAMEOVER,
		SCORE
	}
	
	/// <summary>
	/// Current screen; a draw method changes it on a button press and the next OnGUI pass draws the
	/// new screen.
	/// </summary>
	public MainStates mainstate = MainStates.MENU;
	MainStates laststate;
		
	/// <summary>
	/// Passed to every DrawTexture, DrawButton and DrawText call below.
	/// </summary>
	public GUIDefiner.GUIS GUISDefined = GUIDefiner.GUIS.DEFAULT;
	
	//MAIN MENUE
	public GUIDefiner MainMenu_Background;
	public GUIDefiner MainMenu_Title;
	public GUIDefiner MainMenu_Start;
	public GUIDefiner MainMenu_Settings;
	public GUIDefiner MainMenu_More;
	public GUIDefiner MainMenu_GameCenter;
	
	//SETTINGS
	public GUIDefiner Settings_Background;
	public GUIDefiner Settings_MusicON;
	public GUIDefiner Settings_MusicOFF;
	public GUIDefiner Settings_Tutorial;
	public GUIDefiner Settings_Rate;
	public GUIDefiner Settings_Back;
	
	//TUTORIAL
	public GUIDefiner Tutorial_Background;
	public GUIDefiner Tutorial_Back;
	
	//PAUSE
	public GUIDefiner Pause_Background;
	public GUIDefiner Pause_Menu;
	public GUIDefiner Pause_Play;
	public GUIDefiner Pause_More;
	
	//GAME BUTTONS
	public GUIDefiner Game_Score;
	public GUIDefiner Game_TXScore;
	public GUIDefiner Game_Time;
	public GUIDefiner Game_TXTime;
	public GUIDefiner Game_PauseButton;
	public GUIDefiner Game_Speed;
	public GUIDefiner Game_Distance;
	
	//GAME OVER
	public GUIDefiner GameOver_Background;
	public GUIDefiner GameOver_toScore;
	public GUIDefiner GameOver_YouScoreTX;
	public GUIDefiner GameOver_DistanceTX;
	
	//SCORE
	public GUIDefiner Score_Background;
	public GUIDefiner Score_toMenu;
	public GUIDefiner Score_Score1;
	public GUIDefiner Score_Score2;
	public GUIDefiner Score_Score3;

	void Awake()
	{
		instance = this;
		CalculeRects();
		// GlovalVar.levelstate is static, so it keeps the chosen screen across scene loads; an
		// interstitial ad is requested only when the scene opens on the menu.
		mainstate = GlovalVar.levelstate;
		
		if(mainstate == MainStates.MENU)
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}
	
	void CalculeRects()
	{		
		// bwidth and bheight are assigned before any Calcule call below runs, so every call sees
		// 640 and 960.
		bwidth = 640.0f;
		bheight = 960.0f;
		
		Calcule(ref MainMenu_Background);
		Calcule(ref MainMenu_Title);
		Calcule(ref MainMenu_Start);
		Calcule(ref MainMenu_Settings);
		Calcule(ref MainMenu_More);
		Calcule(ref MainMenu_GameCenter);
		
		Calcule(ref Settings_Background);
		Calcule(ref Settings_MusicON);
		Calcule(ref Settings_MusicOFF);
		Calcule(ref Settings_Tutorial);
		Calcule(ref Settings_Rate);
		
		Calcule(ref Settings_Back);

		Calcule(ref Tutorial_Background);
		Calcule(ref Tutorial_Back);
		
		Calcule(ref Game_Score);
		Calcule(ref Game_TXScore);
		Calcule(ref Game_Time);
		Calcule(ref Game_TXTime);
		Calcule(ref Game_PauseButton);
		Calcule(ref Game_Distance);
		
		Calcule(ref Pause_Background);
		Calcule(ref Pause_Menu);
		
		Calcule(ref Pause_More);
		Calcule(ref Pause_Play);
		
		Calcule(ref GameOver_Background);
		Calcule(ref GameOver_toScore);
		Calcule(ref GameOver_YouScoreTX);
		Calcule(ref GameOver_DistanceTX);
		
		Calcule(ref Score_Background);
		Calcule(ref Score_toMenu);
		Calcule(ref Score_Score1);
		Calcule(ref Score_Score2);
		Calcule(ref Score_Score3);
	}

	/// <summary>
	/// OnGUI can run more than once per frame, and every pass redraws only the screen mainstate
	/// names, so the sound and draw calls in the screen methods repeat on each pass.
	/// </summary>
	void OnGUI ()
	{
		if(mainstate == MainStates.MENU)
		    GMENU();
		else if(mainstate == MainStates.SETTINGS)
			GSETTINGS();
		else if(mainstate == MainStates.TUTORIAL)
			GTUTORIAL();
		else if(mainstate == MainStates.GAME)
		{
			// Inside GAME, LevelManager's own state picks the sub-screen; other level states draw
			// nothing here.
			if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAME)
			   GGAME_GAME();
			else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.PAUSE)
			   GGAME_PAUSE();
			else if(LevelManager.Instance.levelstate==LevelManager.LevelStates.GAMEOVER)
				GGAMEOVER();	
		}else if(mainstate == MainStates.SCORE)
			GSCORE();
				
		// On the menu, Escape first closes a visible Chartboost impression and loads the scene
		// named Quit only when none is shown; on other screens it only closes a visible
		// impression.
		if (Input.GetKeyDown (KeyCode.Escape))
		{  
			if(mainstate == MainStates.MENU)
			{
				if(ChartboostSDK.Chartboost.isImpressionVisible())
				{
					if(ChartboostSDK.CBExternal.onBackPressed())
					   Debug.Log("chartboost is closing the visible impression");
					else Debug.Log("Quit app - chartboost is closing the application");
				}else Application.LoadLevel("Quit");
			}else{
				if(ChartboostSDK.Chartboost.isImpressionVisible())
					ChartboostSDK.CBExternal.onBackPressed();	
			}
		}
		
		// This second check sees the same key press as the block above, so on the game screen one
		// Escape both offers the back press to Chartboost and pauses, except in SKID mode.
		if (Input.GetKeyDown (KeyCode.Escape))
		{
			if(mainstate == MainStates.GAME && LevelManager.Instance.levelmode != LevelManager.LevelMode.SKID)
			{
				LevelManager.Instance.Pause();
			}
		}
	}
	
	void GMENU()
	{
		// The menu music call runs on every GUI pass while this screen is up.
		SoundManager.Instance.PlayMenu();
		MainMenu_Background.DrawTexture(GUISDefined);
		MainMenu_Title.DrawTexture(GUISDefined);
		// Each else-if stops at the first button that reports a press, so the buttons after it are
		// not drawn in that pass.
		if(MainMenu_Start.DrawButton(GUISDefined))
		{ LevelManager.Instance.SelMotor(); }
		else
		if(MainMenu_Settings.DrawButton(GUISDefined))
		{mainstate = MainStates.SETTINGS;}
		else
		if(MainMenu_More.DrawButton(GUISDefined))
		{
			ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default);
		}
		else
		if(MainMenu_GameCenter.DrawButton(GUISDefined))
		{
			Social.ShowLeaderboardUI();
		}
	}
	
	void GSETTINGS()
	{
		SoundManager.Instance.PlayMenu();
		Settings_Background.DrawTexture(GUISDefined);
		// Only one of the two music buttons is drawn, chosen by the current setting; either press
		// flips the flag and saves it at once.
		if(Preferences.Instance.musicEnabled)
		{
			if(Settings_MusicON.DrawButton(GUISDefined))
			{
			   Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
			   Preferences.Instance.SaveConfigs();
			}
		}else if(Settings_MusicOFF.DrawButton(GUISDefined))
		{
			Preferences.Instance.musicEnabled = !Preferences.Instance.musicEnabled;
			Preferences.Instance.SaveConfigs();
		}
		
		// Same else-if chain as the menu: a press ends the chain, and the buttons after it are
		// skipped for that pass.
		if(Settings_Rate.DrawButton(GUISDefined))
		{	
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.games.traffic.moto.racer");
		}else if(Settings_Tutorial.DrawButton(GUISDefined))
		{	
			mainstate = MainStates.TUTORIAL;
		}else if(Settings_Back.DrawButton(GUISDefined))
		{	
			mainstate = MainStates.MENU;
		}
	}
	
	void GTUTORIAL()
	{
		SoundManager.Instance.PlayMenu();
		Tutorial_Background.DrawTexture(GUISDefined);
		if(Tutorial_Back.DrawButton(GUISDefined))
		{mainstate = MainStates.SETTINGS;}
	}
	
	void GGAMEOVER()
	{
		SoundManager.Instance.PlayMenu();
		GameOver_Background.DrawTexture(GUISDefined);
		GameOver_YouScoreTX.DrawText(GUISDefined, "Your Score was "+Preferences.Instance.lastScore.ToString());
		// The distance is divided by 1000 and shown with one decimal.
		GameOver_DistanceTX.DrawText(GUISDefined, "Your Distance was "+((LevelManager.Instance.distance)/1000).ToString("0.0")+"KM");
		if(GameOver_toScore.DrawButton(GUISDefined))
		mainstate = MainStates.SCORE;
	}
	
	void GSCORE()
	{
		SoundManager.Instance.PlayMenu();
		Score_Background.DrawTexture(GUISDefined);
		// Reads score entries 0 to 2, so Preferences.Instance.score must hold at least three
		// values.
		Score_Score1.DrawText(GUISDefined, "        ... "+Preferences.Instance.score[0].ToString());
		Score_Score2.DrawText(GUISDefined, "        ... "+Preferences.Instance.score[1].ToString());
		Score_Score3.DrawText(GUISDefined, "        ... "+Preferences.Instance.score[2].ToString());
		if(Score_toMenu.DrawButton(GUISDefined))
		mainstate = MainStates.MENU;
	}
	
	void GGAME_GAME()
	{		
		SoundManager.Instance.PlayLevel();
		Game_Score.DrawTexture(GUISDefined);
		// The play HUD shows coin_count as the score text.
		Game_TXScore.DrawText(GUISDefined, LevelManager.Instance.coin_count.ToString());
		Game_Time.DrawTexture(GUISDefined);
		// checktime is shown with two decimals and an S suffix.
		Game_TXTime.DrawText(GUISDefined, LevelManager.Instance.checktime.ToString("0.00")+"S");
		Game_Distance.DrawText(GUISDefined, ((LevelManager.Instance.distance)/1000).ToString("0")+"KM");
		if(Game_PauseButton.DrawButton(GUISDefined))
		{LevelManager.Instance.Pause();}
	}

	void GGAME_PAUSE()
	{
		SoundManager.Instance.PlayMenu();
		Pause_Background.DrawTexture(GUISDefined);
		if(Pause_Menu.DrawButton(GUISDefined))
		{
			// Restores normal time speed before switching to the menu; the Play button below
			// leaves that to LevelManager.Resume.
			Time.timeScale = 1.0f;
			mainstate = MainStates.MENU;
		}else	
		if(Pause_More.DrawButton(GUISDefined))
		{ ChartboostSDK.Chartboost.showMoreApps(ChartboostSDK.CBLocation.Default); }
		else
		if(Pause_Play.DrawButton(GUISDefined))
		{LevelManager.Instance.Resume();}
		
	}
}
