using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Main player script
public class SurvivorController : MonoBehaviour
{
	//adding instance for singleton
	public static SurvivorController instance;
	
	#region Variables
	/// <summary>
	/// Cached in Awake; FixedUpdate reads its velocity every physics step, so the component must be
	/// on the same object.
	/// </summary>
	private CharacterController characterController;
	private CharacterMotor characterMotor;
	public int killCount;
	public int headshotCount;
	public int roundCount;
	private bool standing;
	private bool reloading;
	private bool alive;
	public bool autoReload = true;
	public bool autoFire;
	public bool aiming;
	public bool reload;
	public bool shooting;
	private bool displayHitmarker;
	public bool holding;
	public bool spawnZombie;
	public bool primaryWeapon;
	public float survivorHealth = 100.0f;
	private float survivorRunSpeed = 7.5f;
	private float survivorWalkSpeed = 3.5f;
	/// <summary>
	/// Only 0 and 1 select a weapon; any other value leaves currentWeapon unchanged in FixedUpdate.
	/// </summary>
	public float activeWeapon = 0;
	/// <summary>
	/// Needs at least two entries: Awake reads index 0 and WeaponSwitchController reads both 0 and
	/// 1 every step.
	/// </summary>
	public List<WeaponInfo> WeaponList = new List<WeaponInfo>();
	private float velocityMagnitude;
	private float shootTime;
	private float spawnTime;
	private float audioTimer;
	private float gruntRandom;
	/// <summary>
	/// Points added per body hit; headshotHitPoints is added instead for a hit on an
	/// InfectedCritical collider.
	/// </summary>
	public int defaultHitPoints = 10;
	public int headshotHitPoints = 20;
	
	private WalkingState walkingState;

	public Texture hudBullet;
	public Texture vingetteTexture;
	public Texture hitMarker;
	public Texture crosshair; 
	public Texture damageTexture;
	public Transform playerCamera;
	public Transform weaponWalkHolder;
	public Transform weaponJumpHolder;
	public Transform weaponSwayHolder;
	public Transform weaponRecoilHolder;
	public Transform cameraRecoilHolder;
	public Transform weaponADSHolder;
	public Transform defaultDecal;
	public Transform hitPartical;
	public Transform hitBloodPartical;
	public AudioSource footstepSource;
	public AudioClip defaultFootstep;
	public AudioClip grunt00;
	public AudioClip grunt01;
	public AudioClip pickup00;
	
	public WeaponInfo currentWeapon;
	public LayerMask weaponLayerMask;
	/// <summary>
	/// Pushes the decal 0.01 units off the surface along the normal so it draws in front of the
	/// wall.
	/// </summary>
	float floatInFrontOfWall = 0.01F; 
	/// <summary>
	/// Recoil 1 and 3 take each shot's impulse; 2 and 4 chase them, giving a smoothed rise and
	/// return.
	/// </summary>
	Vector3 currentRecoil1;
	Vector3 currentRecoil2;
	Vector3 currentRecoil3;
	Vector3 currentRecoil4;

	public Rect ammoCountRect = new Rect(25, 25, 50, 25);
	public Vector2 ammoSize = new Vector2(5, 14);
	public int ammoStartX = 100;
	public int ammoStartY = 27;
	public int ammoSpacing = 2;
	#endregion

	#region Unity Methods
	private void Awake()
	{
	
	// Other scripts read instance in their own Start and Update, so this is set in Awake, before
	// any Start runs.
	instance = this;
		//update survivor alive status
		alive = true;
		//reset player health
		survivorHealth = 100.0f;
		//set the currentWeapon to the WeaponList[0]
		currentWeapon = WeaponList[0];
		//create character controller object
		characterController = GetComponent<CharacterController>();
		//create character motor object
		characterMotor = GetComponent<CharacterMotor>();
	}

	//if the weapon is a full auto weapon, hold the fire button to shoot constantly.
	private void Update()
	{
		// Shooting runs per frame in Update so the fire-rate timer is checked at frame rate, not
		// only at physics steps.
		ShootController();
	}

	//add fixed update controller
	private void FixedUpdate()
	{
		// The float is compared exactly, so it must be set to exactly 0 or 1. A switch cancels a
		// reload in progress.
		if (activeWeapon == 0) 
		{
			if (currentWeapon != WeaponList[0]) reloading = false;
			currentWeapon = WeaponList[0];
		}
		else if (activeWeapon == 1)
		{
			if (currentWeapon != WeaponList[1]) reloading = false;
			currentWeapon = WeaponList[1];
		}

		velocityMagnitude = characterController.velocity.magnitude;
		AnimationController();
		FootstepController();
		ReloadController();
		RecoilController();
		// Runs after ReloadController so that any ammo count a reload produced is clamped in the
		// same step.
		LogicController();
		SpeedController();
		ADSController();
		WeaponSwitchController();
	
		// Clamped after the controllers so damage can't leave health below 0 or above 100 for the
		// HUD.
		survivorHealth = Mathf.Clamp(survivorHealth, 0, 100);
	}
	#endregion
	
	#region GUI
	private void OnGUI()
	{
		if (aiming)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), vingetteTexture);

		// Centres the crosshair: a 32-pixel texture on a 1280-wide screen starts at x = 640 - 16 =
		// 624.
		GUI.DrawTexture(new Rect( Screen.width / 2 - crosshair.width / 2, Screen.height / 2 - crosshair.height / 2, crosshair.width, crosshair.height), crosshair);

		//if player has hit something
		if (displayHitmarker)
		{
			//start the hitmarker timer
			StartCoroutine(HitMarkerTimer());
			//draw the hitmarker graphic
			GUI.DrawTexture(new Rect(Screen.width / 2 - hitMarker.width / 2, Screen.height / 2 - hitMarker.height / 2, hitMarker.width, hitMarker.height), hitMarker);
		}
		
		//if the player is under 25 percent health, draw the damage texture three times
		if (survivorHealth <= 25)
		{
			// Each extra full-screen pass stacks the texture's alpha, so lower health gives a
			// stronger tint.
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
		}
		//if the player is under 50 percent health, draw the damage texture twice
		else if (survivorHealth <= 50)
		{
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
		}
		//if the player is under 75 percent health, start drawing the damage texture
		else if (survivorHealth <= 75)
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), damageTexture);
	}
	#endregion

	//checks current logic and clamps values if necessary
	public void LogicController()
	{
		// Keeps both ammo pools inside 0 and their maximum no matter which code changed them.
		if (currentWeapon.currentMagazine > currentWeapon.magazineSize)
		{
			currentWeapon.currentMagazine = currentWeapon.magazineSize;
		}

		if (currentWeapon.currentExtraAmmo > currentWeapon.maxExtraAmmo)
		{
			currentWeapon.currentExtraAmmo = currentWeapon.maxExtraAmmo;
		}

		if (currentWeapon.currentMagazine < 0)
		{
			currentWeapon.currentMagazine = 0;
		}

		if (currentWeapon.currentExtraAmmo < 0)
		{
			currentWeapon.currentExtraAmmo = 0;
		}

		// audioTimer counts down the current footstep clip; FootstepController plays the next step
		// only once it is exactly 0.
		if (audioTimer > 0)
			audioTimer -= Time.deltaTime;

		if (audioTimer < 0)
			audioTimer = 0;
	}

	public void WeaponSwitchController()
	{
		// Compares references, so currentWeapon must be one of the list's own objects, not a copy.
		if (currentWeapon == WeaponList[0])
		{
			WeaponList[0].weaponTransform.transform.gameObject.SetActive(true);
			WeaponList[1].weaponTransform.transform.gameObject.SetActive(false);
		}
		if (currentWeapon == WeaponList[1])
		{
			WeaponList[1].weaponTransform.transform.gameObject.SetActive(true);
			WeaponList[0].weaponTransform.transform.gameObject.SetActive(false);
		}
	}

	//controls hit warnings on screen.
	IEnumerator HitMarkerTimer()
	{
		// OnGUI can start this coroutine several times while the marker shows; the first to finish
		// hides it.
		yield return new WaitForSeconds(0.2f);
		displayHitmarker = false;
	}

	//controls footstep audio
	public void FootstepController()
	{
		// velocityMagnitude > 2 keeps slow drift from playing steps; the clip's length sets the
		// spacing.
		if (standing && audioTimer == 0 && walkingState == WalkingState.Walking && velocityMagnitude > 2)
		{
			footstepSource.audio.PlayOneShot(defaultFootstep);
			audioTimer = defaultFootstep.length;
		}
	}

	//changes the player motion speed
	public void SpeedController()
	{
		if (velocityMagnitude > 0)
		{
			walkingState = WalkingState.Walking;
		}
		else
		{
			walkingState = WalkingState.Idle;
		}
	}
	
	//controls player animations
	public void AnimationController()
	{
		//if player is not on the ground, play jump animation
		if (standing && !characterController.isGrounded)
		{
			standing = false;
			weaponJumpHolder.animation.Play("DebugJump");
		}
		//if player is on the ground, play land animation
		else if (!standing && characterController.isGrounded)
		{
			standing = true;
			weaponJumpHolder.animation.Play("DebugLand");
		}

		//if player is walking and standing still, play corresponding animations
		if (walkingState == WalkingState.Walking && standing)
		{
			// Scales walk bob with speed: at the run speed of 7.5 the rate is 2.2, at 3.5 it is
			// about 1.03.
			weaponWalkHolder.animation["DebugWalk"].speed = (velocityMagnitude/survivorRunSpeed)*2.2f;
			weaponWalkHolder.animation.CrossFade("DebugWalk", 0.2f);
		}
		else
		{
			weaponWalkHolder.animation.CrossFade("DebugIdle", 0.2f);
		}
	}
	
	//if player is aiming then zoom into the fieldOfView
	public void ADSController()
	{
		// Each step moves 25% of the remaining distance toward the scope pose, so the zoom eases
		// in and out.
		if (aiming && !reloading && alive)
		{
			//transition to ads position
			weaponADSHolder.localPosition = (Vector3.Lerp(weaponADSHolder.localPosition, currentWeapon.Scopes[currentWeapon.currentScope].adsPosition, 0.25f));
			playerCamera.camera.fieldOfView = (Mathf.Lerp(playerCamera.camera.fieldOfView, currentWeapon.Scopes[currentWeapon.currentScope].fov, 0.25f));
		}
		else
		{
			weaponADSHolder.localPosition = (Vector3.Lerp(weaponADSHolder.localPosition, Vector3.zero, 0.25f));
			// 60 is the field of view restored when not aiming.
			playerCamera.camera.fieldOfView = (Mathf.Lerp(playerCamera.camera.fieldOfView, 60, 0.25f));
		}
	}
	
	//fires a raycast, creates a bullethole, reduces player ammo count
	public void ShootController()
	{
		//disable the flash every frame
		currentWeapon.muzzleFlash.gameObject.SetActive(false);

		//if player is able to shoot........
		if (holding && shooting && !reloading && alive && currentWeapon.currentMagazine > 0 && shootTime < Time.time)
		{
			//set the shoottime to the current time plus the fire rate
			shootTime = Time.time + currentWeapon.fireRate;
			
			//subtract some rounds from the players current magazine
			currentWeapon.currentMagazine--;
			
			//activate the flash every shot fired
			currentWeapon.muzzleFlash.gameObject.SetActive(true);
			
			//play gunfire sound
			currentWeapon.spawnPoint.audio.PlayOneShot(currentWeapon.fireSound);
			
			//generate recoil that matches the x and y rotations of the players
			currentRecoil1 += new Vector3(currentWeapon.recoilRotation.x, Random.Range(-currentWeapon.recoilRotation.y, currentWeapon.recoilRotation.y));
			// Kickback z always adds the same push; x and y are random within the weapon's
			// kickback range.
			currentRecoil3 += new Vector3(Random.Range(-currentWeapon.recoilKickback.x, currentWeapon.recoilKickback.x), Random.Range(-currentWeapon.recoilKickback.y, currentWeapon.recoilKickback.y), currentWeapon.recoilKickback.z);

			#region Raycast
			//shoot the fire ray in a straight line
			Debug.DrawRay(playerCamera.transform.position, playerCamera.transform.TransformDirection(Vector3.forward) * currentWeapon.range, Color.yellow);

			//create raycast hit information var
			RaycastHit hit;

			//if the ray hits something with the weaponLayerMask, run the code inside the loop
			if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.TransformDirection(Vector3.forward), out hit, currentWeapon.range, weaponLayerMask))
			{
				//check if enemy was NOT hit
				if (hit.transform.tag != "Infected" && hit.transform.tag != "InfectedCritical")
				{
					//spawn the bullethole where hit, with an offset in the direction of the normal
					Instantiate(defaultDecal, hit.point + hit.normal * floatInFrontOfWall, Quaternion.FromToRotation(Vector3.up, hit.normal * floatInFrontOfWall));
					
					//spawn the hit particle using the normals to determine the rotational forces
					Instantiate(hitPartical, hit.point, Quaternion.LookRotation(hit.normal));
				}
				else
				{
					// if the thing hit is tagged with Infected
					if (hit.transform.tag == "Infected")
					{
						// broadcast a message upwards to apply damage through the hierarchy of game objects
						hit.transform.SendMessageUpwards("ApplyDamage", currentWeapon.damage, SendMessageOptions.DontRequireReceiver);
						// apply positional force to the rigidbody attached	
						hit.rigidbody.AddForceAtPosition(currentWeapon.force * transform.forward, hit.point);
						// create a bood splatter where the bullet impacted
						displayHitmarker = true;
						Instantiate(hitBloodPartical, hit.point, Quaternion.LookRotation(hit.normal));
						// adding player points to the PlayerPointsController
	          PlayerPointsController.instance.AddPlayerPoints(defaultHitPoints);
					}
					else if (hit.transform.tag == "InfectedCritical")
					{
						// debug that a headshot has been landed......... to the console
						Debug.Log("Headshot 360 No Scope MOFO!!!!");
						// broadcast a message upwards to apply damage through the hierarchy of game objects
						hit.transform.SendMessageUpwards("ApplyDamage", 100, SendMessageOptions.DontRequireReceiver);
						// apply positional force to the rigidbody attached
						hit.rigidbody.AddForceAtPosition(currentWeapon.force * transform.forward, hit.point);
						displayHitmarker = true;
						// create a bood splatter where the bullet impacted
						Instantiate(hitBloodPartical, hit.point, Quaternion.LookRotation(hit.normal));
						// adding player points to the PlayerPointsController
						PlayerPointsController.instance.AddPlayerPoints(headshotHitPoints);
					}
				}          
			}
			#endregion
		}
	}
	
	/// <summary>
	/// Starts a reload (auto on empty, or on request), then refills the magazine once the reload
	/// animation stops.
	/// </summary>
	public void ReloadController()
	{
		//if automatic reloading is enabled, the gun is not reloading, and ran out of ammos
		if (autoReload && !reloading && currentWeapon.currentMagazine == 0 && currentWeapon.currentExtraAmmo > 0 && standing)
		{
			reloading = true;
			currentWeapon.weaponTransform.animation.CrossFade(currentWeapon.reloadAnimString, 0.2f);
			currentWeapon.spawnPoint.audio.PlayOneShot(currentWeapon.reloadSound);
		}

		//if not reloading, magazine is not full, and touched the reload button
		if (!reloading && reload && currentWeapon.currentMagazine < currentWeapon.magazineSize && currentWeapon.currentExtraAmmo > 0 && standing)
		{
			reloading = true;
			currentWeapon.weaponTransform.animation.CrossFade(currentWeapon.reloadAnimString, 0.2f);
			currentWeapon.spawnPoint.audio.PlayOneShot(currentWeapon.reloadSound);
		}

		//if not reloading, magazine is empty, and reload button touched
		if (!reloading && reload && currentWeapon.currentMagazine == 0 && currentWeapon.currentExtraAmmo > 0 && standing)
		{
			reloading = true;
			currentWeapon.weaponTransform.animation.CrossFade(currentWeapon.reloadAnimString, 0.2f);
			currentWeapon.spawnPoint.audio.PlayOneShot(currentWeapon.reloadSound);
		}

		//if trying to reload, but extra ammo is empty
		if (!reloading && reload && currentWeapon.currentExtraAmmo <= 0 && currentWeapon.currentMagazine <= 0 || !reloading && shooting && currentWeapon.currentMagazine <= 0 && currentWeapon.currentExtraAmmo <= 0)
		{
			currentWeapon.spawnPoint.audio.PlayOneShot(currentWeapon.dryFireSound);
		}
		
		//if the gun is reloading and its reload animation is done running its course
		if (reloading && !currentWeapon.weaponTransform.animation.IsPlaying(currentWeapon.reloadAnimString))
		{
			//if the extraAmmo is greater than or equal to what we can stuff in the magazine
			if (currentWeapon.currentExtraAmmo >= currentWeapon.magazineSize - currentWeapon.currentMagazine)
			{
				//take something out from the magazineSize minus the current amount of bullets left in the magazine
				currentWeapon.currentExtraAmmo -= currentWeapon.magazineSize - currentWeapon.currentMagazine;
				//make the currentMag total the full magazineSize
				currentWeapon.currentMagazine = currentWeapon.magazineSize;
			} 
			
			//if extra ammo is less than what we can stuff in the magazine
			if (currentWeapon.currentExtraAmmo < currentWeapon.magazineSize - currentWeapon.currentMagazine)
			{
				//put whatever is remaining in the extra Ammo pool into the current Magazine pool
				currentWeapon.currentMagazine += currentWeapon.currentExtraAmmo;
				//take out remaining bullets out of the extra ammo pool and stuff them into the currentMag pool
				currentWeapon.currentExtraAmmo = 0;
			}
			reloading = false;
		}
	}
	
	//player will get recoil movement based on the weapon being used
	public void RecoilController()
	{
		// With factor 0.30 the impulse keeps 70% per step, so 10 degrees becomes 7 then 4.9.
		currentRecoil1 = Vector3.Lerp(currentRecoil1, Vector3.zero, 0.30f);
		currentRecoil2 = Vector3.Lerp(currentRecoil2, currentRecoil1, 0.30f);
		currentRecoil3 = Vector3.Lerp(currentRecoil3, Vector3.zero, 0.30f);
		currentRecoil4 = Vector3.Lerp(currentRecoil4, currentRecoil3, 0.30f);
		
		weaponRecoilHolder.localEulerAngles = currentRecoil2;
		weaponRecoilHolder.localPosition = currentRecoil4;
		// The camera takes the weapon's rotation divided by 1.2, so view kick is smaller than gun
		// kick.
		cameraRecoilHolder.localEulerAngles = currentRecoil2 / 1.20f;
	}

	public void ApplySurvivorDamage(float attackDamage)
	{
		survivorHealth -= attackDamage;

		// Every call at or below zero runs PlayerDeath again; nothing stops repeat calls.
		if (survivorHealth <= 0)
		{
			alive = false;
			PlayerDeath();
			Debug.Log("Player is dead.");
		}
	}

	public void PlayerDeath()
	{
		characterController.enabled = false;
		characterMotor.enabled = false;
		walkingState = WalkingState.Idle;
	
		// PauseMenuManager freezes time and shows the death menu from these two flags.
		PauseMenuManager.instance.gamePaused = true;
		PauseMenuManager.instance.deathScreen = true;
	}

	public void GruntController()
	{
		// The int overload of Random.Range returns 0 to 9, so each grunt has even odds.
		gruntRandom = Random.Range(0, 10);

		if (gruntRandom >= 5)
			footstepSource.audio.PlayOneShot(grunt00);
		else
			footstepSource.audio.PlayOneShot(grunt01);
	}
}

[System.Serializable]
public class WeaponInfo
{
	public string name = "weaponName";
	public float fireRate = 0.1f;
	public float range = 1000;
	public float force = 5000;
	public float damage = 10;
	public int magazineSize = 25;
	public int currentMagazine = 25;
	public int currentExtraAmmo = 100;
	public int maxExtraAmmo = 100;
	public int currentScope = 0;
	public string reloadAnimString;
	public string reloadEmptyString;
	
	public AudioClip fireSound;
	public AudioClip dryFireSound;
	public AudioClip reloadSound;
	public Transform weaponTransform;
	public Transform spawnPoint;
	public GameObject muzzleFlash;
	public Vector3 recoilRotation;
	public Vector3 recoilKickback;
	public List<WeaponScope> Scopes = new List<WeaponScope>();
}

[System.Serializable]
public class WeaponScope
{
	public string name = "scopeName";
	public float fov;
	public Vector3 adsPosition;
}

public enum WalkingState
{
	Idle,
	Walking,
}
