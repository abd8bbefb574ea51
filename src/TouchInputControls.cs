/*
 * Turns screen touches into player input and movement each frame and refreshes the HUD texts from
 * SurvivorController.instance and PlayerPointsController.instance. Taps write SurvivorController's
 * activeWeapon, shooting, holding, aiming and reload flags, which that script acts on in its own
 * Update and FixedUpdate. While PauseMenuManager.instance reports the game unpaused, the left half
 * of the screen acts as a virtual stick that moves the CharacterController, and the right half
 * acts as a drag that turns the body and the camera pivot.
 */
using UnityEngine;


public class TouchInputControls : MonoBehaviour {


//touch controls

	float movementOriginX;
	float movementOriginY;
	
	public Transform cameraPivot;
	private Transform thisTransform;
	private CharacterController character;
	private Vector3 cameraVelocity;
	private Vector3 velocity;

	/// <summary>
	/// -1 means no finger is tracked; the float is compared directly with each touch's integer
	/// fingerId.
	/// </summary>
	float rightFingerID = -1;           // Finger IDs
	float leftFingerID = -1;
	
	Vector2 leftFingerCenter;       // Position of fingers on screen
									// m means mouse
	private Vector2 mDiff;

	Vector2 leftFingerInput;            // Input as direction from center of control
	Vector2 rightFingerInput;           // Input of finger on half of screen

	public GUITexture moveOutline;
	public GUITexture movePad;
	
	
	public GUITexture shootButton;
	public GUITexture aimButton;
	public GUITexture reloadButton;
	public GUIText weaponNameHUD;
	public GUIText weaponAmmoHUD;
	public GUIText playerPoints;
	public GUIText playerHealth;
	public GUIText timer;
	
	public int gameScore;
	
	public static TouchInputControls instance;

	private float rotationX;
	private float rotationY;
	/// <summary>
	/// Holds the body yaw at Start. rotationX is added to it, so drag turns are relative to the
	/// starting heading.
	/// </summary>
	private float originalRotation;

	private Vector3 moveDirection;
	private Vector3 velocityJ;

	private float speed = 3.5f;
	private float sensitivity = 50.0f;
	private float minimumY = -45;
	private float maximumY = 45;
	private bool doubleJumpingEnabled = true;
	private bool jumpingEnabled= true;
	private float jumpSpeed = 25;
	private bool canJump = true;
	private float moveStickDiff = 100;
	private bool jump;
	private bool doubleJump;
	

	// Use this for initialization
	void Start () 
	{
		thisTransform = GetComponent<Transform>();
		character = GetComponent<CharacterController>();
		originalRotation = transform.rotation.eulerAngles.y;



		
		// GUITexture positions are in viewport units from 0 to 1, so -1 keeps the stick hidden
		// until a left touch starts.
		movePad.transform.position = new Vector2(-1, -1);           // Putting the controls offscreen
		moveOutline.transform.position = new Vector2(-1, -1);
		doubleJump = false;
		jump = false;
	}
	
	// Update is called once per frame. The bulk of the input code is here.
	void Update () 
	{
		
		timer.text = gameScore.ToString();

		weaponAmmoHUD.text = SurvivorController.instance.currentWeapon.currentMagazine.ToString() + " / " + SurvivorController.instance.currentWeapon.currentExtraAmmo.ToString();
		weaponNameHUD.text = SurvivorController.instance.currentWeapon.name;
		playerHealth.text = SurvivorController.instance.survivorHealth.ToString() + "+";
		playerPoints.text = "$" + PlayerPointsController.instance.playerPoints.ToString();
		
		//update the controls if the pause menu is not active
		if (PauseMenuManager.instance.gamePaused == false)
		{

		
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Began)
			{
				// A tap on the weapon name flips activeWeapon between 0 and 1, and
				// SurvivorController swaps currentWeapon on its next FixedUpdate.
				if (weaponNameHUD.HitTest(touch.position))
				{
					if (SurvivorController.instance.activeWeapon == 0)
					{
						SurvivorController.instance.activeWeapon = 1;
					}
					else if (SurvivorController.instance.activeWeapon == 1)
					{
						SurvivorController.instance.activeWeapon = 0;
					}
				}

				if(shootButton.HitTest(touch.position))
				{
					SurvivorController.instance.shooting = true;
					SurvivorController.instance.holding = true;
				}
				if (aimButton.HitTest(touch.position))
				{
		
					if (SurvivorController.instance.aiming == true)
					{
						SurvivorController.instance.aiming = false;
					}
					else
					{
						SurvivorController.instance.aiming = true;
					}

				}
				// The else pairs only with the reload check, so a touch on the shoot, aim or
				// weapon-name control also becomes a stick or look finger.
				if (reloadButton.HitTest(touch.position))
				{
					SurvivorController.instance.reload = true;

				}
				else
				{
					if (touch.position.x < Screen.width / 2) 
					{
					leftFingerID = touch.fingerId;
					leftFingerCenter = touch.position;

						// Touch pixels are divided by the screen size to give viewport units,
						// which centres the stick under the finger.
						moveOutline.transform.position = new Vector3(touch.position.x / Screen.width, touch.position.y / Screen.height);
						movePad.transform.position = new Vector3(touch.position.x / Screen.width, touch.position.y / Screen.height);
					}
					else 
					{
						rightFingerID = touch.fingerId;

					}
				}
			}
			
		if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
			{
				// Moves are routed by the finger's current half, so a left finger dragged past the
				// middle stops updating and leftFingerInput keeps its last value.
				if (touch.position.x < Screen.width / 2) // dragging left finger so left movement
				{
					if(leftFingerID == touch.fingerId) 
					{
						mDiff = touch.position - leftFingerCenter;
						// Drag length is scaled to 0–100 of moveStickDiff. With the value 100, a
						// 50-pixel drag gives 50 and an input of 0.5, while a 150-pixel drag
						// clamps to 100 and an input of 1.
						float mDist = mDiff.magnitude * 100 / moveStickDiff;
						if (mDist > 100)
						{
							mDist = 100;
						}

					leftFingerInput =  mDiff.normalized * mDist / 100;
						movePad.transform.position = new Vector3( leftFingerCenter.x / Screen.width + mDiff.normalized.x * mDist / 100 * moveStickDiff / Screen.width, leftFingerCenter.y / Screen.height + mDiff.normalized.y * mDist /100 * moveStickDiff / Screen.height);

					}
				}
				else
				{
					if(rightFingerID == touch.fingerId) 
					{
						// Look input is this frame's pixel delta times smoothDeltaTime. For
						// example, a 10-pixel move at 0.016 s gives 0.16, which sensitivity 50
						// turns into 8 degrees.
						rightFingerInput = touch.deltaPosition * Time.smoothDeltaTime;
						
					}
				}
			}
			
		if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
			{
			
			// Any finger that lifts clears the shoot, hold and reload flags, whichever control it
			// was on.
			SurvivorController.instance.holding = false;
			SurvivorController.instance.shooting = false;
			SurvivorController.instance.reload = false;

	
				
				if (touch.fingerId == leftFingerID) 
				{
				
					movePad.transform.position = new Vector2(-1, -1); 
					moveOutline.transform.position = new Vector2(-1, -1); 
					leftFingerID = -1; 
					leftFingerInput = new Vector2(0,0);
				}
				if (touch.fingerId == rightFingerID)
				{
					
					rightFingerID = -1;
					rightFingerInput = new Vector2(0,0);
				}
			}
		}
		
		rotationX += rightFingerInput.x * sensitivity;
		rotationY += rightFingerInput.y * sensitivity;
		// Pitch is clamped to plus or minus 45 degrees; yaw is not clamped.
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		// Each frame closes a tenth of the gap to the target rotation, so turns ease in and their
		// rate depends on frame rate.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(0, originalRotation + rotationX, 0), 0.1f);
		cameraPivot.localRotation = Quaternion.Slerp(cameraPivot.localRotation, Quaternion.Euler(-rotationY, 0, 0), 0.1f);
		
		
		moveDirection = thisTransform.TransformDirection(new Vector3(leftFingerInput.x, 0, leftFingerInput.y));
		moveDirection *= speed;
		moveDirection += Physics.gravity;
		
		if(character.isGrounded) 
		{
			doubleJump = false;
			
			if (jump && jumpingEnabled == true)
			{
				// A ground jump keeps a third of the current velocity and sets the upward speed to
				// jumpSpeed.
				velocityJ = character.velocity / 3;
				velocityJ.y = jumpSpeed;
				
				
			}
			
			else 
			{
				velocityJ = new Vector3(0, 0, 0);
				
			}
		}
		
		else {
			
			
			
			// In the air, one more jump is allowed until the character lands again.
			if (!doubleJump && jump == true && doubleJumpingEnabled == true) 
			{
				velocityJ = character.velocity / 3;
				velocityJ.y = jumpSpeed;
				doubleJump = true;
				
			}
			
			
			// While airborne, the jump's upward speed drops by gravity each frame, on top of the
			// constant gravity term added above.
			velocityJ.y += Physics.gravity.y * Time.smoothDeltaTime;
			
			
		}
					moveDirection += velocityJ;
					// Move takes a displacement, so the summed velocity is scaled by the frame
					// time.
					character.Move(moveDirection * Time.smoothDeltaTime);
					jump = false;
		
}
	
	}

}
