/*
 * Drives the hero's physics. Each FixedUpdate pushes the hero right up to a top speed while it is
 * grounded and the game has started. Update probes for ground below the feet. Jump and Rush are
 * public actions called from elsewhere, and other scripts reach this component through the static
 * instance to read or teleport the body.
 */
using UnityEngine;

public class PlayerManage : MonoBehaviour 
{
	public static PlayerManage instance;
	/// <summary>
	/// These flags are public for other scripts. This class only sets grounded and doubleJump, and
	/// it clears doubleJump on landing.
	/// </summary>
	[HideInInspector] public bool jump;
	[HideInInspector] public bool rush;
	[HideInInspector] public bool grounded;
	[HideInInspector] public bool doubleJump;

	public AudioClip[] soundsJump;
	public AudioClip[] soundsRush;
	public ParticleSystem pRush;

	private Rigidbody2D myBody;
	private Transform myTransform;
	private Transform groundCheck;
	private AudioSource sfxSource;
	private Animator animHero;





	/// <summary>
	/// speedFactor is written every physics step, so any value set in the Inspector is overwritten.
	/// </summary>
	public float maxSpeed;
	public float moveForce;
	public float speedFactor;
	public float jumpForce;

	#region Awake	
	private void Awake ()
	{
		instance = this;

		myBody = rigidbody2D;
		myTransform = transform;
		groundCheck = myTransform.Find ("groundCheck");
		sfxSource = GetComponent<AudioSource>();
		animHero = GetComponent<Animator>();
	}
	#endregion


	#region Update
	private void Update()
	{
		// The animator receives the previous frame's grounded value, because the new linecast
		// result is computed only after this line.
		animHero.SetBool ("Grounded", grounded);
		// The line from the hero's position to the groundCheck child hits only colliders on the
		// "Ground" layer, selected by the single bit of that layer's index.
		grounded = Physics2D.Linecast (myTransform.position, groundCheck.position, 1 << LayerMask.NameToLayer ("Ground"));

		if (grounded)
		{
			doubleJump = false;
		}
	}
	#endregion

	// This function just includes Move. TO MAKE CLEANER CODE
	private void FixedUpdate()
	{
		Move();
	}

	#region Move
	private void Move()
	{


		// This is the fraction of top speed reached. For example, x velocity 5 with maxSpeed 10
		// gives 0.5.
		speedFactor = myBody.velocity.x / maxSpeed;


		// While airborne, no force is added and no speed cap is applied, so a rush or jump keeps
		// its horizontal speed until landing.
		if (myBody.velocity.x < maxSpeed && grounded && GameController.instance.GetGameStarted())
		{
			myBody.AddForce(Vector2.right * moveForce);
		}
		else if (myBody.velocity.x > maxSpeed && grounded && GameController.instance.GetGameStarted())
		{
			myBody.velocity = new Vector2 (maxSpeed, myBody.velocity.y);
		}
	}
	#endregion


	#region Jump
	public void Jump()
	{


		// Vertical velocity is zeroed before the impulse, so a jump made while falling reaches the
		// same height as one made from rest.
		myBody.velocity = new Vector2 (myBody.velocity.x, 0);
		myBody.AddForce (Vector2.up * jumpForce);
		AudioController.instance.RandomSFX (sfxSource, soundsJump);

		// Jump does not check doubleJump itself. It only records that an airborne jump was used,
		// and callers must decide whether a second jump is allowed.
		if (!grounded)
		{
			doubleJump = true;
		}
	}
	#endregion

	#region Rush
	public void Rush()
	{
		myBody.AddForce (Vector2.right * 600);
		animHero.SetTrigger ("Rush");
		AudioController.instance.RandomSFX (sfxSource, soundsRush);
		pRush.Play();
		// The -1 is passed in the fourth slot, the same slot PickUp fills with 1 when the hero
		// collects the rush artefact.
		GameController.instance.ArtefactManager (0, 0, 0, -1);
	}
	#endregion


	#region GettersSetters

	public Transform GetTransform ()
	{
		return myTransform;
	}

	public Rigidbody2D GetBody ()
	{
		return myBody;
	}

	public void SetRigidbodyPosition (float x, float y)
	{
		myBody.position = new Vector2 (x, y);
	}

	public void SetBodyVelocity (float x, float y)
	{
		myBody.velocity = new Vector2 (x, y);
	}
	#endregion
}
