using UnityEngine;

public class PlayerPointsController : MonoBehaviour {

//set up the singleton
	public static PlayerPointsController instance;
	/// <summary>
	/// Stored as a float and shown on the HUD after a dollar sign.
	/// </summary>
	public float playerPoints;

	// Use this for initialization
	void Start () {
	instance = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Adds points with no cap; a negative value subtracts.
	/// </summary>
	public void AddPlayerPoints(float pointsToAdd)
	{
		playerPoints += pointsToAdd;
	}
}
