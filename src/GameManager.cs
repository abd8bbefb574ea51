using UnityEngine;

/// <summary>
/// Spawns waves. Once no infected remain, it waits waitToWave seconds and then spawns totalInfected
/// at random tagged spawn points.
/// </summary>
public class GameManager : MonoBehaviour {

	#region Instance
	public static GameManager instance;
	#endregion

	private GameObject[] infectedSpawnpoints;
	public GameObject[] infectedPrefabs;

	public int totalInfected = 4;
	/// <summary>
	/// Other scripts must lower this as infected die. The next wave only starts after it reaches 0.
	/// </summary>
	public int currentInfected;

	public float waitToWave = 5;
	public float waveTime;

	void Start(){
		// Spawn points are gathered once here, so points tagged later are never used.
		instance = this;

		//Finds all gameObjects that have the tag "InfectedSpawn" and places them into an array
		infectedSpawnpoints = GameObject.FindGameObjectsWithTag("InfectedSpawn");	
	}

	void Update(){

		InfectedSpawn();
	}

	//Function to spawn enemies
	public void InfectedSpawn(){
		//If current infected count is lower than or equal to 0
		//proceed
		if(currentInfected <= 0){
			//Set current infected count to 0
			//so that it doesn't count negatively
			currentInfected = 0;

			//If the elapsed wave time has reached the amount set
			//in the variable area
			//Start up a new wave
			if(waitToWave <= waveTime){
				
				//Reset wave timer
				waveTime = 0;

				//Current infected is set to the total amount
				//because no infected's spawned before it pushes
				//it higher
				currentInfected = totalInfected;
				// Integer Random.Range excludes its maximum, so indexes stay in range. With 4
				// infected and 3 points, several infected can share one point.
				for(int i = 0; i < totalInfected; i++){
					//Creates two variables that are set to a random int based on
					//the amount of spawn points and how many prefabs there are

					int currentSpawnpoint = Random.Range (0, infectedSpawnpoints.Length);
					int currentObject = Random.Range (0, infectedPrefabs.Length);

					//Instantiates those in the game
					Instantiate (infectedPrefabs[currentObject], 
					             infectedSpawnpoints[currentSpawnpoint].transform.position, 
					             infectedSpawnpoints[currentSpawnpoint].transform.rotation);
				}

			}

			else{
				//Begin time count to see if wave should be spawned
				waveTime += Time.deltaTime;
			}
		}

	}
}
