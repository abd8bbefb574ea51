/*
 * Keeps the point balance in PlayerPrefs under "Player Points", survives scene loads, and copies
 * the stored value into playerPoints each frame, so changes made through Add or Subtract appear in
 * the field a frame later.
 */
using UnityEngine;

public class PlayerPointsController : MonoBehaviour {

	public static PlayerPointsController instance;

	public int playerPoints;

	void Start () {
		instance = this;

		DontDestroyOnLoad(gameObject);

		if(!PlayerPrefs.HasKey("Player Points")){
			PlayerPrefs.SetInt("Player Points", 0);
		}
	
	}

	void Update () {

		playerPoints = PlayerPrefs.GetInt("Player Points");

		if(Input.GetKeyDown(KeyCode.Backspace)){
			AddPlayerPoints(5000);
		}
	}

	public void AddPlayerPoints(int addPoints){
		int newPoints = PlayerPrefs.GetInt("Player Points");
		PlayerPrefs.SetInt("Player Points", newPoints + addPoints);
	}

	public void SubtractPlayerPoints(int subtractPoints){
		int newPoints = PlayerPrefs.GetInt("Player Points");
		// Clamps at zero: with 3000 stored, subtracting 5000 saves 0.
		if(newPoints - subtractPoints < 0){
		PlayerPrefs.SetInt("Player Points", 0);
		}
		else{
		PlayerPrefs.SetInt("Player Points", newPoints - subtractPoints);
		}
	}

	public void CompareLevelTime(float newTime){

		float getTime = PlayerPrefs.GetFloat("Highest Time");

		if(newTime > getTime){
			PlayerPrefs.SetFloat("Highest Time", newTime);
		}

	}
}
