/*
 * Defines the menu identifiers and an empty timer component with no members.
 */
using UnityEngine;


public enum CurrentMenu
{
	MainMenu,
	ExitMenu,
	LevelMenu,
	CreditsMenu,
	OptionsMenu,
	SplashScreen,
}

public class GameTimer : MonoBehaviour {
	

}
