/*
 * Drives one infected enemy: it chases the object tagged Player with a NavMeshAgent, attacks once
 * within attackTreshold, and on death becomes a ragdoll that may drop loot. Update refreshes the
 * agent destination and targetDistance, then AttackController sets attacking and canMove from that
 * distance; FixedUpdate's InfectedStateController reads those flags and health to choose animation
 * and speed. ApplyDamage takes hits and routes them to Headshot or StandardDeath, which stop the
 * agent and animation, hand the body to physics, update GameManager and player ammo, and destroy
 * the object after five seconds.
 */
using UnityEngine;
using System.Collections;

public class InfectedController : MonoBehaviour
{
    //Easy call variables
    private Transform infectedTransform;
    private Transform targetTransform;
    public Transform infectedBloodSpout;
    public Transform infectedHeadTransform;
    public GameObject healthPickup;
    public GameObject ammoPickup;
    public AudioSource infectedAudioSource;
    public AudioClip infectedHeadshotAudio;
    public AudioClip infectedAttackAudio;

    //System controlled variables
    public bool attacking = false;
    public bool dead = false;

    //Design variables
    [HideInInspector]
    public float infectedHealth = 100.0f;

    //Animation variables
    public string walkAnimString;
    public string limpAnimString;
    public string runAnimString;
    public string attackAnimString;
    public string idleAnimString;

    //Movement variables
    private float footstepTimer;
    private float movementType;
    public float targetDistance;
    private float attackDamage;
    private float attackTime;
    public float attackTreshold = 1.0f;
    private float attackRepeatTime = 1.0f;
    
    //Components
    NavMeshAgent infectedNavAgent;

    //State controlled variables
    [HideInInspector]
    public bool canMove = true;
	public InfectedMovementState infectedMovementState;

    void Start()
    {     
        ResetInfected();
    }

    public void ResetInfected()
    {
        infectedHealth = 100.0f;
        canMove = true;
        attacking = false;
        dead = false;
        SetKinematic(true);
        // The int overload of Random.Range excludes its maximum, so this yields 1 to 10; values 1
        // and 2 walk at full health, giving a 20% chance of a walker.
        movementType = Random.Range(1, 11);
        this.GetComponent<Animation>().enabled = true;
        //References
        infectedTransform = transform.gameObject.transform;
        targetTransform = GameObject.FindGameObjectWithTag("Player").transform;
        infectedNavAgent = GetComponent<NavMeshAgent>();
        // Matching the stopping distance to the attack range makes the agent halt exactly where
        // AttackController starts attacking.
        infectedNavAgent.stoppingDistance = attackTreshold;
    }

    void Update()
    {
        // Once dead, targetDistance freezes and the agent, disabled in StandardDeath, gets no new
        // destination.
        if (!dead && infectedHealth > 0)
        {
            this.GetComponent<NavMeshAgent>().destination = targetTransform.position;
            targetDistance = Vector3.Distance(targetTransform.position, transform.position);
        }
        AttackController();
    }

    void FixedUpdate()
    {
        InfectedStateController();
    }

    public void InfectedStateController()
    {
        // Health between 0 and 25 with canMove true matches no branch, so the previous state,
        // animation and speed carry on.
        if (infectedHealth > 0 && canMove == true)
        {
            if (infectedHealth >= 75)
            {
                if (movementType < 3)
				{
					infectedMovementState = InfectedMovementState.Walking;
                    infectedTransform.animation.CrossFade(walkAnimString, 0.2f);
                    infectedNavAgent.speed = 0.5f;
                }
                else
				{
					infectedMovementState = InfectedMovementState.Running;
                    infectedTransform.animation.CrossFade(runAnimString, 0.2f);
                    infectedNavAgent.speed = 3.0f;
                }
			}
            else if (infectedHealth >= 40)
            {
				infectedMovementState = InfectedMovementState.Walking;
                infectedTransform.animation.CrossFade(walkAnimString, 0.2f);
                infectedNavAgent.speed = 0.6f;
            }
            else if (infectedHealth >= 25)
            {
				infectedMovementState = InfectedMovementState.Limping;
                infectedTransform.animation.CrossFade(limpAnimString, 0.2f);
                infectedNavAgent.speed = 0.6f;
            }
        }
        else if (infectedHealth > 0 && canMove == false && attacking == true)
        {
			infectedMovementState = InfectedMovementState.Attacking;
            infectedTransform.animation.CrossFade(attackAnimString, 0.2f);
            infectedNavAgent.speed = 0.0f;
        }
        else if (infectedHealth > 0 && canMove == false && attacking == false)
        {
			infectedMovementState = InfectedMovementState.Idle;
            infectedTransform.animation.CrossFade(idleAnimString, 0.2f);
            infectedNavAgent.speed = 0.0f;
        }
    }

    public void AttackController()
    {
        if (infectedHealth > 0)
        {
            // canMove and attacking set here decide which InfectedStateController branch runs on
            // the next FixedUpdate.
            if (targetDistance > attackTreshold)
            {
                attacking = false;
                canMove = true;
            }
            else if (targetDistance <= attackTreshold)
            {
				attacking = true;
                canMove = false;
				infectedMovementState = InfectedMovementState.Attacking;

                // attackTime starts at 0, so the first hit in range lands at once, then at most
                // one per attackRepeatTime; damage is an int from 10 to 24.
                if (attackTime < Time.time)
                {
                    attackTime = Time.time + attackRepeatTime;
                    SurvivorController.instance.ApplySurvivorDamage(Random.Range(10, 25));
                    SurvivorController.instance.GruntController();
                }
            }
        }
    }

    public void ApplyDamage(float damage)
    {
        infectedHealth -= damage;

        // A single hit of 100 or more counts as a headshot even with health left; Headshot sets
        // dead through StandardDeath, so the next check is skipped.
        if (damage >= 100.0f && dead == false)
        {
            Headshot();
        }
        if (infectedHealth <= 0.0f && dead == false)
        {
            StandardDeath();
        }
    }


    void StandardDeath()
    {
        dead = true;
        canMove = false;
        attacking = false;
        infectedHealth = 0.0f;
        GameManagerOutput();
        infectedNavAgent.enabled = false;
        SetKinematic(false);
        // Grants 1 to 9 extra ammo to the player's current weapon on every kill.
        SurvivorController.instance.currentWeapon.currentExtraAmmo += Random.Range(1, 10);
        this.GetComponent<Animation>().enabled = false;

        //Start a random loot drop
        int lootRand = Random.Range(0, 10);
        if (lootRand > 5)
        {
            int lootRand2 = Random.Range(0, 10);
            if (lootRand2 > 5)
            {
                Instantiate(healthPickup, transform.position, transform.rotation);
            }
            else
            {
                Instantiate(ammoPickup, transform.position, transform.rotation);
            }
        }
        StartCoroutine(DestroyAfterDeathTime());
    }

    void Headshot()
    {
        StandardDeath();
        infectedAudioSource.audio.PlayOneShot(infectedHeadshotAudio);
        // Scaling the head to zero hides it while the blood spout spawns at its position.
        infectedHeadTransform.localScale = Vector3.zero;
        Instantiate(infectedBloodSpout, infectedHeadTransform.position, infectedBloodSpout.localRotation);
    }

    void SetKinematic(bool newValue)
    {
        // True keeps every child body under animation control; false on death lets them fall as a
        // ragdoll.
        Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in bodies)
        {
            rb.isKinematic = newValue;
        }
    }

    void GameManagerOutput()
    {
        // Keeps the game manager's live infected count in step with kills.
        GameManager.instance.currentInfected--;
    }

    IEnumerator DestroyAfterDeathTime()
    {
        yield return new WaitForSeconds(5);
        Destroy(gameObject);
    }
}
