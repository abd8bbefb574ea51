/*
 * Shows a pause or death window and freezes play while it is open. UpdateWindowScripts turns the
 * player's look, motor and input scripts on or off and sets Time.timeScale from gamePaused. OnGUI
 * draws window 3 whenever gamePaused or deathScreen is set, and WindowFunction3 picks the button
 * set by deathScreen. SurvivorController.PlayerDeath sets both flags, so the death buttons replace
 * the resume button.
 */
using UnityEngine;

public partial class PauseMenuManager : MonoBehaviour {

	private const string GameOverTitle = "FAILURE:\nWe have failed to defend Mars Base 002"; //<-- This is the title for our menu, this is also the default title
	private const string PauseTitle = "Game Paused";

	string gamePausedTitle;

	public MouseLook primaryMouseLook;
	public MouseLook secondaryMouseLook;
	public CharacterMotor primaryCharacterMotor;
	public FPSInputController primaryFPSInputController;
	
	public GUIStyle menuSkin;
	
	public GUIStyle gameOverMenuLabelSkin;
	
	void UpdateWindowScripts ()
	{
		InitializeValues();
		
		if (gamePaused == true)
		{
			primaryMouseLook.enabled = false;
			secondaryMouseLook.enabled = false;
			primaryCharacterMotor.enabled = false;
			primaryFPSInputController.enabled = false;
			gamePausedTitle = PauseTitle;
			Time.timeScale = 0.0f;
		}
		else if(gamePaused == false)
		{
			primaryMouseLook.enabled = true;
			secondaryMouseLook.enabled = true;
			primaryCharacterMotor.enabled = true;
			primaryFPSInputController.enabled = true;
			// Time scale goes back to 1 only while the death screen is off, so clearing the pause
			// after death leaves the game frozen.
			if(deathScreen == false)
				Time.timeScale = 1;
		}

	}

	void OnGUI()
	{
		
		if (deathScreen == true)
		{
			Time.timeScale = 0.0f;
			// Tints everything drawn after it in this GUI pass black at 0.01 alpha.
			GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.01f);
			// The window's position and size are fixed pixels and are not scaled to the screen.
			GUI.Window(3, new Rect(426, 124, 400, 400), WindowFunction3, "", menuSkin);
		}
		
		//if game is paused try to call up the window
		if (gamePaused == true)
		{
			GUI.color = new Color(0.0f, 0.0f, 0.0f, 0.01f);
			GUI.Window(3, new Rect(426, 124, 400, 400), WindowFunction3, "", menuSkin);
		}
	}
	
	void WindowFunction3(int windowID)
	{	
		
		if (deathScreen == true)
		{
			Time.timeScale = 0.0f;

			//create resume button
			if (GUI.Button(new Rect(46, 250, 300, 40), new GUIContent("Awaken to the Hologram World", "Relaunch the training sequence"), menuSkin))
			{
				Application.LoadLevel("DebugMainScene");
			}
			
			if (GUI.Button(new Rect(46, 300, 300, 40), new GUIContent("Go to the Main Menu", "return to the main menu"), menuSkin))
			{
				Application.LoadLevel("MainMenuScene");
			}
			
			if (GUI.Button(new Rect(46, 350, 300, 40), new GUIContent("Exit to Desktop", "return to the game"), menuSkin))
			{
				Application.Quit();
			}
		}

		// The resume button appears only with the death screen off. It clears gamePaused, which
		// UpdateWindowScripts reads on its next call.
		if (gamePaused == true && deathScreen == false)
		{
		
			//create resume button
			if (GUI.Button(new Rect(46, 250, 300, 40), new GUIContent("Awaken to the Real World", "Return back to this area"), menuSkin))
			{
				gamePaused = false;

			}

			if (GUI.Button(new Rect(46, 300, 300, 40), new GUIContent("Go to the Main Menu", "return to the main menu"), menuSkin))
			{
				Application.LoadLevel("MainMenuScene");
			
			}
			
			if (GUI.Button(new Rect(46, 350, 300, 40), new GUIContent("Exit to Desktop", "return to the game"), menuSkin))
			{
				Application.Quit();
			
			}
		}
	}

	void InitializeValues()
	{
	}
}
