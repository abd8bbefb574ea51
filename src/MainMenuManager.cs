/*
 * Drives a touch-based main menu whose state is the currentMenu enum. Each frame it refreshes
 * level unlock flags from PlayerPrefs, handles taps that move between menus or buy and select
 * levels, shows the balance held by PlayerPointsController, then activates the holder that matches
 * currentMenu. Purchases spend points through PlayerPointsController and are saved back to
 * PlayerPrefs by LevelUnlocking while the level menu is open. The chosen scene name is kept in
 * currentMap and loaded when the begin button is tapped.
 */
using UnityEngine;

public class MainMenuManager : MonoBehaviour {

	/// <summary>
	/// Level-select page index: 0 shows levelSet01 with the first three level buttons, 1 shows
	/// levelSet02 with the fourth.
	/// </summary>
	public int currentPage;
	public AudioSource menuAudioSource;
	public AudioClip menuInteractionAudio;

	public Transform MainMenuHolder;
	public Transform ExitMenuHolder;
	public Transform LevelMenuHolder;
	public Transform CreditMenuHolder;
	public Transform OptionsMenuHolder;
	public Transform SplashScreenHolder;

	/// <summary>
	/// Decides which holder Update activates; it starts on the splash screen and ResetVariables
	/// puts it back there.
	/// </summary>
	public CurrentMenu currentMenu = CurrentMenu.SplashScreen;

	public GUITexture startBttn;
	public GUITexture optionsBttn;
	public GUITexture creditsBttn;
	public GUITexture exitBttn;
	public GUITexture confirmQuitBttn;
	public GUITexture declineQuitBttn;
	public GUITexture beginBttn;
	public GUITexture backBttn;
	public GUITexture forwardBttn;
	public GUITexture backwardBttn;
	public GUITexture levelHighlight01;
	public GUITexture levelHighlight02;
	public GUITexture levelHighlight03;

	public Transform levelSet01;
	public Transform levelSet02;

	public GUITexture level01Bttn;
	public GUITexture level02Bttn;
	public GUITexture level03Bttn;
	public GUITexture level04Bttn;
	public Texture level01Txt;
	public Texture level02Txt;
	public Texture level03Txt;
	public Texture level04Txt;

	//These INTS are used to check whether or not the said level is unlocked
	private int levelUnlocked02;
	private int levelUnlocked03;
	private int levelUnlocked04;

	//Map names
	//00 is a dummy file
	private string map00Name = "PH_";
	/// <summary>
	/// Scene names handed to Application.LoadLevel through currentMap; the first and fourth entries
	/// name the same scene.
	/// </summary>
	private string map01Name = "PH_ATRIUM";
	private string map02Name = "PH_hallway";
	private string map03Name = "PH_4";
	private string map04Name = "PH_ATRIUM";


	//Level 01 is unlocked by default
	private int levelUnlocked01 = 1;
	/// <summary>
	/// Scene loaded by the begin button; ResetVariables sets it to the first map so begin works
	/// before any level is tapped.
	/// </summary>
	public string currentMap = string.Empty;

	public GUIText currentBalance;
	public GUITexture creditsBack;
	public GUITexture optionsBackBttn;

	public int gameVolume = 100;
	public float sensitivity = 50.0f;

	public bool particlesEnabled = true;
	
	void Start () {
		// Each time this component starts, the menu opens on the splash screen with the first map
		// selected.
		ResetVariables();
	}

	void Update(){
		
		//PlayerPrefs for Unlocking Levels
		LevelUnlocking();

		//Input
		MenuInputControls();

		//Player Balance
		currentBalance.guiText.text = ("Current Balance: $" + PlayerPointsController.instance.playerPoints);

		// Escape is polled as held, so every frame it is down forces the exit menu, overriding any
		// menu change a tap made earlier in the frame.
		if(Input.GetKey(KeyCode.Escape)){currentMenu = CurrentMenu.ExitMenu;}


		//CURRENT MENU CONTROLS VISIBILITY
		if(currentMenu == CurrentMenu.MainMenu)
		{
			// Each branch activates one holder and deactivates the other five, so a new menu needs
			// an enum value, a holder field and a branch that switches off all the rest.
			MainMenuHolder.transform.gameObject.SetActive(true);
			ExitMenuHolder.transform.gameObject.SetActive(false);
			LevelMenuHolder.transform.gameObject.SetActive(false);
			CreditMenuHolder.transform.gameObject.SetActive(false);
			OptionsMenuHolder.transform.gameObject.SetActive(false);
			SplashScreenHolder.transform.gameObject.SetActive(false);
		}

		else if(currentMenu == CurrentMenu.ExitMenu)
		{
			MainMenuHolder.transform.gameObject.SetActive(false);
			ExitMenuHolder.transform.gameObject.SetActive(true);
			LevelMenuHolder.transform.gameObject.SetActive(false);
			CreditMenuHolder.transform.gameObject.SetActive(false);
			OptionsMenuHolder.transform.gameObject.SetActive(false);
			SplashScreenHolder.transform.gameObject.SetActive(false);
		}

		else if(currentMenu == CurrentMenu.LevelMenu)
		{
			MainMenuHolder.transform.gameObject.SetActive(false);
			ExitMenuHolder.transform.gameObject.SetActive(false);
			LevelMenuHolder.transform.gameObject.SetActive(true);
			CreditMenuHolder.transform.gameObject.SetActive(false);
			OptionsMenuHolder.transform.gameObject.SetActive(false);
			SplashScreenHolder.transform.gameObject.SetActive(false);
		}

		else if(currentMenu == CurrentMenu.OptionsMenu)
		{
			MainMenuHolder.transform.gameObject.SetActive(false);
			ExitMenuHolder.transform.gameObject.SetActive(false);
			LevelMenuHolder.transform.gameObject.SetActive(false);
			CreditMenuHolder.transform.gameObject.SetActive(false);
			OptionsMenuHolder.transform.gameObject.SetActive(true);
			SplashScreenHolder.transform.gameObject.SetActive(false);
		}

		else if(currentMenu == CurrentMenu.CreditsMenu)
		{
			MainMenuHolder.transform.gameObject.SetActive(false);
			ExitMenuHolder.transform.gameObject.SetActive(false);
			LevelMenuHolder.transform.gameObject.SetActive(false);
			CreditMenuHolder.transform.gameObject.SetActive(true);
			OptionsMenuHolder.transform.gameObject.SetActive(false);
			SplashScreenHolder.transform.gameObject.SetActive(false);
		}

		else if(currentMenu == CurrentMenu.SplashScreen)
		{
			MainMenuHolder.transform.gameObject.SetActive(false);
			ExitMenuHolder.transform.gameObject.SetActive(false);
			LevelMenuHolder.transform.gameObject.SetActive(false);
			CreditMenuHolder.transform.gameObject.SetActive(false);
			OptionsMenuHolder.transform.gameObject.SetActive(false);
			SplashScreenHolder.transform.gameObject.SetActive(true);
		}
	}//End of Update()

	/// <summary>
	/// Copies each levelNNUnlocked PlayerPrefs flag into its field; a field already at 1 is never
	/// cleared here, so a level bought this session stays unlocked before it is saved.
	/// </summary>
	void LevelUnlocking(){

		//CHECKING IF LEVELS ARE UNLOCKED USING INT
		if(PlayerPrefs.GetInt("level01Unlocked") == 1)
		{
			levelUnlocked01 = 1;
		}
		if(PlayerPrefs.GetInt("level02Unlocked") == 1)
		{
			levelUnlocked02 = 1;
		}
		if(PlayerPrefs.GetInt("level03Unlocked") == 1)
		{
			levelUnlocked03 = 1;
		}
		if(PlayerPrefs.GetInt("level04Unlocked") == 1)
		{
			levelUnlocked04 = 1;
		}

		// Only while the level menu is shown are unlocked buttons given their unlocked textures
		// and their flags saved; a level bought by a tap is therefore saved by the next frame's
		// call.
		if(currentMenu == CurrentMenu.LevelMenu){
			if(levelUnlocked01 == 1)
			{
				level01Bttn.guiTexture.texture = level01Txt;
				PlayerPrefs.SetInt("level01Unlocked", 1);
			}
			if(levelUnlocked02 == 1)
			{
				level02Bttn.guiTexture.texture = level02Txt;
				PlayerPrefs.SetInt("level02Unlocked", 1);
			}
			if(levelUnlocked03 == 1)
			{
				level03Bttn.guiTexture.texture = level03Txt;
				PlayerPrefs.SetInt("level03Unlocked", 1);
			}
			if(levelUnlocked04 == 1)
			{
				level04Bttn.guiTexture.texture = level04Txt;
				PlayerPrefs.SetInt("level04Unlocked", 1);
			}
		}
	}

	//BUTTON CLICK EVENTS
	void MenuInputControls(){
		// Only touches in the Began phase count, so a held finger presses a button once.
		foreach(Touch i in Input.touches)
		{
			if(i.phase == TouchPhase.Began)
			{
				// These menu blocks are separate ifs, so a touch that switches currentMenu in one
				// block is also tested against the newly selected menu's buttons further down in
				// the same pass.
				if(currentMenu == CurrentMenu.MainMenu)
				{
					if(startBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.LevelMenu;
					}
					if(exitBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.ExitMenu;
					}
					if(optionsBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.OptionsMenu;
					}
					if(creditsBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.CreditsMenu;
					}
				}

				if(currentMenu == CurrentMenu.ExitMenu){
					if(confirmQuitBttn.HitTest(i.position)){
						MenuInputSound();
						Application.Quit();
					}
					if(declineQuitBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.MainMenu;
					}
				}

				// Every new touch on the level menu first hides all three highlights; a successful
				// level tap below turns one back on.
				if(currentMenu == CurrentMenu.LevelMenu){
					levelHighlight01.transform.gameObject.SetActive(false);
					levelHighlight02.transform.gameObject.SetActive(false);
					levelHighlight03.transform.gameObject.SetActive(false);

					if(beginBttn.HitTest(i.position)){
						MenuInputSound();
						// Loads whatever scene name currentMap holds, which is the first map until
						// another unlocked level is tapped.
						Application.LoadLevel(currentMap);
					}

					if(backBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.MainMenu;
					}

					// Each touch re-applies the visibility of levelSet01 and levelSet02, because
					// the holder switching in Update leaves them alone.
					if(currentPage == 0)
					{
						levelSet01.transform.gameObject.SetActive(true);
						levelSet02.transform.gameObject.SetActive(false);

						// If the tapped level is still locked and the balance is at least its
						// price, the price is subtracted and it unlocks; once unlocked it becomes
						// currentMap and only its highlight shows. The sound plays whether or not
						// anything changed.
						if(level01Bttn.HitTest(i.position)){
							if(levelUnlocked01 == 0)
							{
								if(PlayerPointsController.instance.playerPoints >= 5000)
								{
									PlayerPointsController.instance.SubtractPlayerPoints (5000);
									levelUnlocked01 = 1;
								}
							}
							if(levelUnlocked01 == 1)
							{
							currentMap = map01Name;
							levelHighlight01.transform.gameObject.SetActive(true);
							levelHighlight02.transform.gameObject.SetActive(false);
							levelHighlight03.transform.gameObject.SetActive(false);
							}
							MenuInputSound();
						}
						// Example: with 3000 points, tapping level02 (price 2500) leaves 500 and
						// selects PH_hallway; with 2000 points nothing unlocks and only the sound
						// plays.
						if(level02Bttn.HitTest(i.position)){
							if(levelUnlocked02 == 0)
							{
								if(PlayerPointsController.instance.playerPoints >= 2500)
								{
									PlayerPointsController.instance.SubtractPlayerPoints(2500);
									levelUnlocked02 = 1;
								}
							}
							if(levelUnlocked02 == 1)
							{
							currentMap = map02Name;
							levelHighlight01.transform.gameObject.SetActive(false);
							levelHighlight02.transform.gameObject.SetActive(true);
							levelHighlight03.transform.gameObject.SetActive(false);
							}
							MenuInputSound();
						}
						if(level03Bttn.HitTest(i.position)){
							if(levelUnlocked03 == 0)
							{
								if(PlayerPointsController.instance.playerPoints >= 5000)
								{
									PlayerPointsController.instance.SubtractPlayerPoints(5000);
									levelUnlocked03 = 1;
								}
							}
							if(levelUnlocked03 == 1)
							{
							currentMap = map03Name;
							levelHighlight01.transform.gameObject.SetActive(false);
							levelHighlight02.transform.gameObject.SetActive(false);
							levelHighlight03.transform.gameObject.SetActive(true);
							}
							MenuInputSound();
						}

						if(forwardBttn.HitTest(i.position)){
							MenuInputSound();
							currentPage = 1;
							levelSet01.transform.gameObject.SetActive(false);
							levelSet02.transform.gameObject.SetActive(true);
						}

						if(backwardBttn.HitTest(i.position)){
							MenuInputSound();
							currentPage = 0;
						}
					}
					

					else if(currentPage == 1)
					{
						levelSet01.transform.gameObject.SetActive(false);
						levelSet02.transform.gameObject.SetActive(true);

						// On page 1 the fourth level unlocks on tap without a points check and,
						// once selected, lights levelHighlight01.
						if(level04Bttn.HitTest(i.position)){
							if(levelUnlocked04 == 0)
							{
								levelUnlocked04 = 1;
							}
							if(levelUnlocked04 == 1)
							{
								currentMap = map04Name;
								levelHighlight01.transform.gameObject.SetActive(true);
								levelHighlight02.transform.gameObject.SetActive(false);
								levelHighlight03.transform.gameObject.SetActive(false);
							}
							MenuInputSound();
						}
						if(forwardBttn.HitTest(i.position)){
							MenuInputSound();
							currentPage = 1;
						}
						
						// Back returns to page 0 and brings the first level set back into view.
						if(backwardBttn.HitTest(i.position)){
							MenuInputSound();
							currentPage = 0;
							levelSet01.transform.gameObject.SetActive(true);
							levelSet02.transform.gameObject.SetActive(false);
						}
					}
				}
				//Options Menu
				if(currentMenu == CurrentMenu.OptionsMenu){
					if(optionsBackBttn.HitTest(i.position)){
						MenuInputSound();
						currentMenu = CurrentMenu.MainMenu;
					}
					
				}
				//Credits Menu
				if(currentMenu == CurrentMenu.CreditsMenu){
					if(creditsBack.HitTest(i.position))
					{
						MenuInputSound();
						currentMenu = CurrentMenu.MainMenu;
					}
				}
				// On the splash screen any tap anywhere, not a particular button, goes to the main
				// menu.
				if(currentMenu == CurrentMenu.SplashScreen){
					MenuInputSound();
					currentMenu = CurrentMenu.MainMenu;
				}
			}
		}
	}
	void MenuInputSound(){
		// PlayOneShot lets the clips of quick successive taps overlap rather than restart one
		// another.
		menuAudioSource.audio.PlayOneShot(menuInteractionAudio);
	}

	public void ResetVariables(){
		// Public so other code can return the menu to its starting state; unlock flags and the
		// balance are left unchanged.
		currentMap = map01Name;
		currentPage = 0;
		currentMenu = CurrentMenu.SplashScreen;
		particlesEnabled = true;
	}
}
