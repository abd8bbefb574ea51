/*
 * Drives one infected enemy: it chases the player through distance-based movement states, takes
 * damage, and hurts the player on contact. Start caches the player from
 * SurvivorController.instance and loads stats from DifficultyManager.instance. Each Update first
 * picks the movement state, then measures distance and activation, and then moves and turns the
 * enemy if it is activated. Because of this order, the state is chosen from the previous frame's
 * distance. ShootController reaches ApplyDamage through SendMessageUpwards, and OnCollisionEnter
 * hurts the player the same way.
 */
using UnityEngine;

public enum InfectedMovementState
{
	Idle,
	Limping,
	Walking,
	Running,
	Attacking,
}

public class ZombieController : MonoBehaviour
{
	private Transform playerTransform;

//adding health to the enemies
	public float zombieHealth = 100.0f;
	
	public float infectedLimpSpeed;
  /// <summary>
  /// LoadInfectedSettings leaves this walk speed as set here; the other speeds and damage come from
  /// DifficultyManager.
  /// </summary>
  public float infecteWalkdSpeed = 0.5f;
	public float infectedRunSpeed = 10f;
	public float pounceSpeed = 15f;
	/// <summary>
	/// The bands use strict comparisons: 7.5 to 10 limps, 5 to 7.5 walks, 2.5 to 5 runs and under
	/// 2.5 pounces. A distance exactly on a boundary falls to Idle.
	/// </summary>
	public float distanceLimp = 10;
	public float distanceWalk = 7.5f;
	public float distanceRun = 5;
	public float distancePounce = 2.5f;
	
	//what is the distance between infected and the player
	public float distanceToPlayer;

	//what is the AI activation distance
	public float aiActivationDistance;
	
	public bool aiActivated;

	public float enemySightDistance = 15;
	public float spottedTime;

	public float nextAttack = 0;
	public float pounceEndTime;

	public int damage;
	
	//enum of our movement states
	private InfectedMovementState infectedMovementState;
	//enemy movement speed
	private float infectedMovementSpeed;
	
	//adding headshot hit points
	public int criticalHitPoints = 20;
	
	public void ApplyDamage(float attackDamage)
	{
		// With 100 health and a weapon damage of 10, the tenth body hit kills. A headshot sends
		// 100 and kills at full health.
		zombieHealth -= attackDamage;
		if (zombieHealth <= 0)
		{
			zombieHealth = 0;
			Debug.Log("PlayerPoints: " + PlayerPointsController.instance.playerPoints.ToString());
			InfectedKillController.instance.SpawnMoney(this.transform.position);
			Destroy(this.gameObject);
		}

	}
	
	//search sphere
	void OnDrawGizmosSelected() 
	{
		Gizmos.color = new Color(1.0f, 0.0f, 0.0f, 0.5f);
		Gizmos.DrawSphere(transform.position, enemySightDistance);
	}
	
	void Start () 
	{	
		
		// Needs SurvivorController.instance, which the survivor sets in Awake.
		playerTransform = SurvivorController.instance.transform;
		// Must follow the line above, because LoadInfectedSettings reads the player's rigidbody
		// from playerTransform.
		LoadInfectedSettings();
		targetDestination();
	}
	
	void LoadInfectedSettings()
	{
		zombieHealth = DifficultyManager.instance.defaultZombieHealth;
		infectedLimpSpeed = DifficultyManager.instance.defaultZombieLimpSpeed;
		infectedRunSpeed = DifficultyManager.instance.defaultZombieRunSpeed;
		pounceSpeed = DifficultyManager.instance.defaultZombiePounceSpeed;
		damage = DifficultyManager.instance.defaultZombieDamage;
		playerRigidbody = playerTransform.rigidbody;
	}
		
	void Update () 
	{
		UpdateMovementSpeedController();
		DistanceCheckController();
		AiController();
	}

	void DistanceCheckController()
	{

		//create a vector to calculate the distance from the player
		Vector3 distance = playerTransform.position - transform.position;
		distanceToPlayer = distance.magnitude;

		// The activation radius grows by one unit per second of game time until it reaches
		// ZombieDistanceLimit. A new enemy wakes only once the player is inside that growing
		// range.
		if (aiActivationDistance < DifficultyManager.instance.ZombieDistanceLimit)
		{
			aiActivationDistance += Time.deltaTime;
		}
		else
		{
			aiActivationDistance = DifficultyManager.instance.ZombieDistanceLimit;
		}
		


		// Only tagged Infected or InfectedCritical objects can activate.
		if ((gameObject.tag != "Infected") && (gameObject.tag != "InfectedCritical"))
		{
			aiActivated = false;
		}
		else 
		{
		//if the player is outside the activation distance, the enemy is inactive
			if (distanceToPlayer < aiActivationDistance)
				aiActivated = true;
		else 
			aiActivated = false;
		}
		
		

	}
	
	void AiController()
	{
		if (aiActivated == true)
		{
			Locomotion();
			LookingAtPlayer();
			enemySightDistance = SurvivorController.instance.currentWeapon.range;
			
			if(gameObject.tag != "InfectedCritical")
				gameObject.tag = "Infected";
		}
	}

	public  Rigidbody playerRigidbody;

	void Locomotion()
	{
		Vector3 newPosition = playerTransform.position;
		
		switch(infectedMovementState)
		{
			
			case InfectedMovementState.Idle:
				rigidbody.velocity = Vector3.zero;
				infectedMovementSpeed = infectedLimpSpeed;
				break;
			
			//idle case, limping
  			case InfectedMovementState.Limping:
				// Each moving state steps with the speed left from the previous frame and then
				// sets its own. As a result, the first Walking frame after Limping still moves at
				// limp speed.
				transform.position = Vector3.MoveTowards(transform.position, newPosition, infectedMovementSpeed * Time.deltaTime);
				infectedMovementSpeed = infectedLimpSpeed;
				
				break;
			
			//walking case, slowest movement speed
			case InfectedMovementState.Walking:		
				transform.position = Vector3.MoveTowards(transform.position, newPosition, infectedMovementSpeed * Time.deltaTime);
				infectedMovementSpeed = infecteWalkdSpeed;
				break;
			
			case InfectedMovementState.Running:
				transform.position = Vector3.MoveTowards(transform.position, newPosition, infectedMovementSpeed * Time.deltaTime);
				infectedMovementSpeed = infectedRunSpeed;
				break;
			
			case InfectedMovementState.Attacking:
				// Attacking moves the player's rigidbody, not this one. Each frame it sets the
				// player's velocity to pounceSpeed along the player's own forward axis.
				PounceMoveForward(playerRigidbody);
				break;
		}
		
		
	}
	
	
	
	void PounceMoveForward (Rigidbody body) 
	{
		body.velocity = body.transform.TransformDirection (new Vector3 (0, 0, pounceSpeed));
	}

	void OnCollisionEnter(Collision collision)
	{
        if (collision.gameObject.tag == "Hitbox" && nextAttack < Time.time)
        {
            nextAttack = Time.time + 1f;

						collision.transform.SendMessageUpwards("ApplySurvivorDamage", damage, SendMessageOptions.DontRequireReceiver);
						// The impulse points from the enemy to the player and scales with their
						// separation; one unit apart gives a push of 50000.
						playerRigidbody.AddForce((SurvivorController.instance.transform.position - transform.position) * 50000, ForceMode.Impulse);
        }
	}

	void targetDestination()
	{
		// Requires an object tagged Survivor. FindGameObjectWithTag returns null when none exists,
		// and the next line would then throw.
		GameObject survivorModel = GameObject.FindGameObjectWithTag("Survivor");
		Vector3 targetDestination = survivorModel.transform.position;
	}

	void UpdateMovementSpeedController()
	{
		// Enemies beyond ZombieDistanceLimit are removed. Destroy takes effect after this frame,
		// so the rest of Update still runs.
		if (distanceToPlayer > DifficultyManager.instance.ZombieDistanceLimit)
		{
			Destroy(this.gameObject);
		}
	
		// A moving state is kept while the distance stays in its band; otherwise IdleController
		// picks again from all bands.
		switch(infectedMovementState)
		{
			case InfectedMovementState.Idle:
				IdleController();
				break;
			
			case InfectedMovementState.Limping:
				
				if (distanceToPlayer < distanceLimp && distanceToPlayer > distanceWalk)
					infectedMovementState = InfectedMovementState.Limping;
				else 
					IdleController();
				
				break;
			
			case InfectedMovementState.Walking:
			
				if (distanceToPlayer < distanceWalk && distanceToPlayer > distanceRun)
					infectedMovementState = InfectedMovementState.Walking;
				else 
					IdleController();
					
				break;
			
			case InfectedMovementState.Running:
			
				// The pounce that follows the run lasts one second.
				if (distanceToPlayer < distanceRun && distanceToPlayer > distancePounce)
				{
					infectedMovementState = InfectedMovementState.Running;
					// Refreshed on every Running frame, so the pounce window lasts one second from
					// the last frame spent running.
					pounceEndTime = Time.time + 1;
				}
				
				else
					IdleController();
					
				break;
				
			case InfectedMovementState.Attacking:
							
				// Attacking ignores distance and ends only once the pounce window has passed. If
				// it was entered without a recent run, it returns to Idle on the next frame.
				if (pounceEndTime < Time.time)
				{
					infectedMovementState = InfectedMovementState.Idle;
				}
					
				break;
			
		}
	}

	/// <summary>
	/// For example, 8 units gives Limping, 3 gives Running, and 1 or 12 gives Idle. Closer than
	/// distancePounce, LookingAtPlayer may then switch to Attacking.
	/// </summary>
	void IdleController()
	{
		//checks how close the enemy is and then sets the enemy to a movement state
		if (distanceToPlayer < distanceLimp && distanceToPlayer > distanceWalk)
		{
			infectedMovementState = InfectedMovementState.Limping;
		}
		else if(distanceToPlayer < distanceWalk && distanceToPlayer > distanceRun)
		{
			infectedMovementState = InfectedMovementState.Walking;
		}
		else if(distanceToPlayer < distanceRun && distanceToPlayer > distancePounce)
		{
			//change to running state
			infectedMovementState = InfectedMovementState.Running;
		}
		else 
		{
			//set the movement state back to idle
			infectedMovementState = InfectedMovementState.Idle;
		}
	}

	void LookingAtPlayer() 
	{
	
		if (aiActivated == true)
		{
			rigidbody.velocity = Vector3.zero;
		
			Vector3 enemyEyes = transform.position;
			enemyEyes.y += 0.5f;
		
			//forward vector for enemy towards player - distance between the infected and the player
			Vector3 direction = playerTransform.position - transform.position;
			direction.y = 0;
		
			Vector3 playerColorDirection = playerTransform.position;
			playerColorDirection.y += 1.0f;
		
			Debug.DrawRay(transform.position, direction, Color.blue);
			Debug.DrawLine(enemyEyes, playerColorDirection, Color.blue);
		
			//what is the formation of the game object
			transform.rotation = Quaternion.LookRotation(direction);
		
			if(distanceToPlayer < distancePounce)
				infectedMovementState = InfectedMovementState.Attacking;
		}
			
	}
}
