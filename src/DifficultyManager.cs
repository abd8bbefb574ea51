using UnityEngine;

/// <summary>
/// Holds the default zombie settings that ZombieController loads in its Start.
/// </summary>
public class DifficultyManager : MonoBehaviour {

	public static DifficultyManager instance;

	public float defaultZombieHealth = 100.0f;
	public float defaultZombieLimpSpeed = 0.3f;
	public float defaultZombieRunSpeed = 10.0f;
	public float defaultZombiePounceSpeed = 15.0f;
	public int defaultZombieDamage = 10;
	public float ZombieDistanceLimit = 50.0f;

	/// <summary>
	/// Set in OnEnable so it is ready before other scripts' Start runs.
	/// </summary>
	void OnEnable()
	{
		instance = this;
	}
}
