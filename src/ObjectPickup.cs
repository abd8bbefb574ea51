/*
 * Trigger pickup: when an object tagged Player enters, it adds either a random health amount (5 to
 * 19) or, when isHealth is false, random extra ammo (5 to 9) to the survivor, plays a pickup sound
 * and destroys itself.
 */
using UnityEngine;

public class ObjectPickup : MonoBehaviour {

	public bool isHealth;
	public bool isAmmo;

	private float health;
	private int ammo;

	void Start () {
		
		if(isHealth){
			health = Random.Range(5, 20);
		}

		else {
			ammo = Random.Range(5, 10);
		}
	}

	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player"){

			if(isHealth){
				SurvivorController.instance.survivorHealth += health;
				SurvivorController.instance.footstepSource.audio.PlayOneShot(SurvivorController.instance.pickup00);
				Destroy (gameObject);
			}

			else{
				SurvivorController.instance.currentWeapon.currentExtraAmmo += ammo;
				SurvivorController.instance.footstepSource.audio.PlayOneShot(SurvivorController.instance.pickup00);
				Destroy (gameObject);
			}

		}
	}
}
