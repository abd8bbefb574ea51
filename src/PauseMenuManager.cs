/*
 * Runs the in-game pause and death screen by touch. Tapping the pause button sets gamePaused,
 * which freezes time and shows exit and retry, plus either resume or, when deathScreen is set, the
 * game-over image. Resume clears the flag, exit loads the first scene in the build, and retry
 * reloads the current one. While not paused, time runs at normal speed and these controls are
 * hidden.
 */
using UnityEngine;

public partial class PauseMenuManager : MonoBehaviour {

	public static PauseMenuManager instance;
	
	public bool gamePaused;
	public bool deathScreen;

	public GUITexture resumeButton;
	public GUITexture exitButton;
	public GUITexture pauseButton;
	public GUITexture retryButton;
	public GUITexture gameOver;
	

	void Start () {
		instance = this; 
	}

	void Update () {
		// Menu / Pause Function
		
		foreach(Touch i in Input.touches)
		{
			
			if(i.phase == TouchPhase.Began)
			{
				
				if(pauseButton.HitTest(i.position)){
					gamePaused = true;
				}
				
			}
		}

		// This runs every frame, so other code only has to set gamePaused and deathScreen; the
		// time scale and visible controls follow here.
		if(gamePaused){
			Time.timeScale = 0;
			exitButton.gameObject.SetActive(true);
			retryButton.gameObject.SetActive(true);
			
			exitButton.guiTexture.enabled = true;
			retryButton.guiTexture.enabled = true;

			if(deathScreen == true){
				resumeButton.gameObject.SetActive(false);
				resumeButton.guiTexture.enabled = false;
				gameOver.gameObject.SetActive(true);
			}

			else{
				resumeButton.guiTexture.enabled = true;
				resumeButton.gameObject.SetActive(true);
				gameOver.gameObject.SetActive(false);
			}

			//Resume game
			foreach(Touch i in Input.touches)
			{
				if(i.phase == TouchPhase.Began)
				{
					///MENU BUTTON PRESSES
					
					if(resumeButton.HitTest(i.position)){
						gamePaused = false;
					}
					
					if(exitButton.HitTest(i.position)){
						Application.LoadLevel(0);
					}
					
					if(retryButton.HitTest(i.position)){
						Application.LoadLevel(Application.loadedLevel);
					}
					
					
				}
			}

		}

		else{
			Time.timeScale = 1;
			exitButton.gameObject.SetActive(false);
			retryButton.gameObject.SetActive(false);

			exitButton.guiTexture.enabled = false;
			retryButton.guiTexture.enabled = false;

			if(deathScreen == true){
				resumeButton.gameObject.SetActive(false);
				resumeButton.guiTexture.enabled = false;
				gameOver.gameObject.SetActive(false);

			}

			else {
				resumeButton.guiTexture.enabled = false;
				resumeButton.gameObject.SetActive(false);
				gameOver.gameObject.SetActive(false);

			
				
			}

		}

		UpdateWindowScripts();
	}
}
