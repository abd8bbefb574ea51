/*
 * Destroys its own GameObject after destroyAfter seconds, or after a delay picked once in Start
 * between randomMin and randomMax; Update requests the timed destroy every frame.
 */
using UnityEngine;

public class DestroyObjectTimer : MonoBehaviour {

	public bool destroyRandom;
	private float randomDestroy;
	public float destroyAfter = 5.0f;

	public float randomMin = 5.0f;
	public float randomMax = 10.0f;

	void Start () {
		if(destroyRandom){
			randomDestroy = Random.Range(randomMin, randomMax);
		}
	}

	void Update () {
		if(destroyRandom == false){
			Destroy (gameObject, destroyAfter);
		}

		else{
				Destroy (gameObject, randomDestroy);
			}
	}
}
