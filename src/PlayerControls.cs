/*
 * Drives the player's Rigidbody each physics step: forward speed that grows over time, sideways
 * speed from device tilt, a tap to jump, and clamping to a fixed x range. A warp state, entered
 * through the static isWarping, holds the player at height 7 and eases speed toward a target until
 * ground is found below and ahead. Dropping below -2.35 records the speed for that recovery and
 * halves speed. Triggers collect coins and items, and hitting an enemy outside a warp stops the
 * run through GameManager statics.
 */
using UnityEngine;

public class PlayerControls : MonoBehaviour 
{
	public float turnSpeed; 
	public float moveSpeed; 
	public float jumpStrength;
	public ParticleSystem sakuraParticles;
	public bool showScore;
	public ParticleSystem coinPickUpParticles;
	public float leftRightBoundsFromMiddle = 7.15f;

	public ParticleSystem warpParticles;
	public float functionStartTime;
	public float currentTime;
	public float currentSpeed;
	public static bool isWarping;
	public float startMoveSpeed;

	public float tempSpeed;
	private bool tempSpeedIsSet;

	private float raycastLength = 1.0f;
	private Vector3 tempPos;
	private Vector3 tempBoundsX;
	
	private bool playerHit;
	
	private bool hasJumped;
	private bool isGrounded;

	private bool testMode;

	private float moveSpeedIncreaseTimer;
	private float startTime;

	private AudioManager soundEffects;

	/// <summary>
	/// Adds the jump to tempPos.y, which takes effect only when FixedUpdate then assigns tempPos as
	/// the velocity. hasJumped is set only if the 1 unit downward ray hits Environment, and it
	/// blocks further jumps until the player has left the ground.
	/// </summary>
	void jump()
	{
		GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
		
		tempPos.y += jumpStrength * Time.deltaTime;

		RaycastHit tempRayHit;

		if (Physics.Raycast(transform.position, -Vector3.up, out tempRayHit, raycastLength))
		{
			if (tempRayHit.transform.tag == "Environment") 
			{
				GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, 0, GetComponent<Rigidbody>().velocity.z);
				
				hasJumped = true;
			}
		}
	}

	void Start()
	{
		startTime = Time.time;
		// Non-looping, so each pickup plays a single burst.
		coinPickUpParticles.loop = false;
		isWarping = false;
		startMoveSpeed = moveSpeed;
		testMode = false;

		soundEffects = GetComponent<AudioManager>();
	}

	void FixedUpdate()
	{
		if (isWarping)
		{
			currentTime = Time.time;

			transform.position = new Vector3(transform.position.x, 7f, transform.position.z);
			
			warpParticles.Play();

			turnSpeed = 50.0f;
			
			// Easing starts 1.5 seconds after functionStartTime.
			if (currentTime - functionStartTime > 1.5f)
			{
				if (tempSpeedIsSet == true)
				{
					// MoveTowards moves at most 150 times deltaTime per step: with a 0.02 s step
					// that is 3 units, so going from 40 to 20 takes 7 steps.
					moveSpeed = Mathf.MoveTowards(GetComponent<Rigidbody>().velocity.z, tempSpeed, Time.deltaTime*150.0f);

					Vector3 tempPos2 = new Vector3(transform.position.x, transform.position.y, transform.position.z + rigidbody.velocity.z/5.0f);
					Vector3 tempPos3 = new Vector3(transform.position.x, transform.position.y, transform.position.z + rigidbody.velocity.z/2.0f);

					// Ground must lie within 7.1 below here and at one fifth and one half of the z
					// velocity ahead, such as 4 and 10 units at a speed of 20, and the target
					// speed must be reached before the warp ends and gravity returns.
					if (Physics.Raycast(transform.position, Vector3.down, 7.1f) && Physics.Raycast(tempPos2, Vector3.down, 7.1f) && Physics.Raycast(tempPos3, Vector3.down, 7.1f) && moveSpeed == tempSpeed)
					{
						GetComponentInChildren<Renderer>().enabled = true;
						warpParticles.Stop();
						isWarping = false;
						tempSpeed = 0.0f;
						tempSpeedIsSet = false;
						GetComponent<Rigidbody>().useGravity = true;
						GameManager.stopMovement = false;
					}
				}
				else
				{
					moveSpeed = Mathf.MoveTowards(GetComponent<Rigidbody>().velocity.z, currentSpeed, Time.deltaTime*150.0f);

					Vector3 tempPos2 = new Vector3(transform.position.x, transform.position.y, transform.position.z + 3.0f);

					if (Physics.Raycast(transform.position, Vector3.down, 8f) && Physics.Raycast(tempPos2, Vector3.down, 8.0f) && moveSpeed == currentSpeed)
					{
						GetComponentInChildren<Renderer>().enabled = true;
						warpParticles.Stop();
						isWarping = false;
					}
				}
			}
		}
	
		if (!GameManager.stopMovement) 
		{
			RaycastHit tempRayHit;

			// A hit on something not tagged Environment leaves isGrounded unchanged.
			if (Physics.Raycast (transform.position, -Vector3.up, out tempRayHit, raycastLength)) 
			{
				if (tempRayHit.transform.gameObject.tag == "Environment") 
				{
					isGrounded = true;			
				}
			}
			else
			{
				isGrounded = false;
			}

			moveSpeedIncreaseTimer = Time.time - startTime;

			// Adds 0.45 each time more than 5 seconds have passed, so about 1.8 after 20 seconds.
			if (moveSpeedIncreaseTimer > 5) 
			{
				moveSpeed = moveSpeed + 0.45f;
				startTime = Time.time;
			}

			if (!playerHit) {

				// A tilt of 0.3 with a turnSpeed of 20 gives a sideways speed of 6.
				tempPos.x = Input.acceleration.x * turnSpeed;
				tempPos.y = GetComponent<Rigidbody> ().velocity.y;
				tempPos.z = moveSpeed;

				if (Input.GetMouseButton (0) && isGrounded && !hasJumped) 
				{
					jump ();
				}
			
				// Cleared only once the player is off the ground, so holding the button does not
				// jump again before landing.
				if (hasJumped && !isGrounded) 
				{
					hasJumped = false;
				}

				GetComponent<Rigidbody> ().velocity = tempPos;
			}

			// Keyboard controls run after the tilt block and overwrite the velocity it set;
			// testMode is false from Start.
			if (testMode && !playerHit) {

				tempPos.x = Input.GetAxis ("Horizontal") * turnSpeed/2;
				tempPos.y = GetComponent<Rigidbody>().velocity.y;
				tempPos.z = moveSpeed;
				
				if(Input.GetKey(KeyCode.Space) && isGrounded && !hasJumped)
				{
					jump();
				}
				
				if(hasJumped && !isGrounded)
				{
					hasJumped = false;
				}
				
				GetComponent<Rigidbody>().velocity = tempPos;
			}
		
			//Player Bounds
			
			if (transform.position.x <= -leftRightBoundsFromMiddle)
			{
				tempBoundsX = transform.position;
				tempBoundsX.x = -leftRightBoundsFromMiddle;
				transform.position = tempBoundsX;
			}
			
			if (transform.position.x >= leftRightBoundsFromMiddle)
			{
				tempBoundsX = transform.position;
				tempBoundsX.x = leftRightBoundsFromMiddle;
				transform.position = tempBoundsX;
			}
			
			// tempSpeed is recorded once, on the first step below -2.35, and becomes the target
			// the warp branch eases to; moveSpeed halves on every step down here, such as 20, 10,
			// 5.
			if (transform.position.y < -2.35f)
			{
				if (tempSpeedIsSet == false)
				{
					tempSpeed = GetComponent<Rigidbody>().velocity.z;
					tempSpeedIsSet = true;
				}

				moveSpeed = moveSpeed / 2;
				turnSpeed = 0.0f;
			}
		}
		else if (GameManager.stopMovement) 
		{
			// The player is frozen in place while movement is stopped.
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<Rigidbody>().velocity = Vector3.zero;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (col.transform.tag == "Coin")
		{
			// The Coin tag is on a child collider, so its parent goes back to the pool and is
			// deactivated.
			CoinSpawner.coinPool.Add(col.transform.parent.gameObject);
			col.transform.parent.gameObject.SetActive(false);

			soundEffects.PlayCoinSfx();

			coinPickUpParticles.Play();
			GameManager.coinsTotal++;
		}

		else if (col.transform.tag == "Item")
		{
			soundEffects.PlayItemGetSfx();

			coinPickUpParticles.Play();
			// Items also add to coinsTotal, the same as a coin.
			GameManager.coinsTotal++;
		}
	}
	
	void OnCollisionEnter(Collision other) //Hit Enemies
	{
		if (other.transform.tag == "Enemy" && !isWarping) 
		{
			EnvironmentSpawner.environmentObjectsTotalAmount = 0;

			GameManager.stopMovement = true;

			GameManager.showScore = true;
		}
	}
}
