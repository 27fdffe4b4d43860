/*
 * Moves a character horizontally at a constant speed in the direction it faces, writing velocity
 * directly in FixedUpdate. Turn commands from the dispatcher only flip the facing flag; the next
 * FixedUpdate applies the new direction and sprite flip. Control-block toggles enable or disable
 * the whole component, and disabling clears horizontal speed. A shocked state set by CharacterHP
 * zeroes horizontal speed, and a stationary flag leaves velocity untouched.
 */
using UnityEngine;

public class CharacterMovement : CharacterBehaviour
{
    [InstanceParameter, SerializeField]
    public bool isFacingRight = true;

    [InstanceParameter, SerializeField]
    public float movementSpeed = 1;

    [SerializeField]
    private float baseMovement = 1;

    [InstanceParameter, SerializeField]
    public bool isStationary = false;

    [SerializeField]
    private bool canTurnInAir = true;

    private Rigidbody2D rigidBody;
    private SpriteRenderer spriteRenderer;
    private GroundCheck groundCheck;

    private Vector2 currentDirection = Vector2.right;

    /// <summary>
    /// Set and cleared by CharacterHP's shock coroutine.
    /// </summary>
    public bool isShocked = false;

	void Awake()
	{
        this.rigidBody = GetComponent<Rigidbody2D>();
        this.spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        this.groundCheck = GetComponent<GroundCheck>();

		// Turn commands stay subscribed even while the component is disabled, so facing can still
		// flip during a block.
		this.Dispatcher.CommandRequested.AddListener(this.OnCommandRequested);
        this.Dispatcher.ControlBlockToggled.AddListener(this.OnControlBlockToggled);
	}

	void Start()
	{
        this.ReadInstanceParameters();
	}

	void FixedUpdate()
    {
        if (this.isShocked)
        {
            // Only x is zeroed, so a shocked character still falls or rises.
            var velocity = this.rigidBody.velocity;
            velocity.x = 0;
            this.rigidBody.velocity = velocity;
            return;
        }

        // A stationary character is not pushed at all; other forces keep acting on it.
        if (this.isStationary)
            return;

        // With canTurnInAir off, velocity is only written while grounded, so airborne characters
        // keep their last horizontal speed.
        if (this.canTurnInAir || this.groundCheck.IsGrounded)
            this.Move();
    }

	private void OnDisable()
	{
        // Stops horizontal drift when the component is switched off, for example by a control
        // block.
        var velocity = this.rigidBody.velocity;
        velocity.x = 0.0f;
        this.rigidBody.velocity = velocity;
    }

	private void ReadInstanceParameters()
    {
		this.isFacingRight = InstanceParameters.GetBool("isFacingRight", isFacingRight);
        // Applied immediately so the sprite faces correctly before the first FixedUpdate.
        this.spriteRenderer.flipX = !this.isFacingRight;

		// The parameter, defaulting to the serialized speed, is multiplied by baseMovement: base
		// 1.5 times parameter 2 gives 3.
		this.movementSpeed = this.baseMovement * InstanceParameters.GetFloat("movementSpeed", movementSpeed);

		this.isStationary = InstanceParameters.GetBool("isStationary", isStationary);
	}

    private void Move()
    {
        this.currentDirection = this.isFacingRight ? Vector2.right : Vector2.left;

        this.spriteRenderer.flipX = !this.isFacingRight;

        var velocity = this.rigidBody.velocity;
        // Facing right gives +movementSpeed, left gives -movementSpeed; vertical velocity is
        // preserved.
        velocity.x = this.currentDirection.x * this.movementSpeed;
        this.rigidBody.velocity = velocity;
    }

    private void Turn()
    {
        // Takes effect on the next Move call.
        this.isFacingRight = !this.isFacingRight;
    }

    private void OnControlBlockToggled(bool isControlBlocked)
    {
        // Blocking disables this component, stopping FixedUpdate and triggering OnDisable.
        this.enabled = !isControlBlocked;
    }


	private void OnCommandRequested(Command command)
	{
        if (command != Command.Turn) return;

        this.Turn();
	}

    public void AllowMovement()
    {
        isStationary = false;
        // Also resumes the global score timer, not only this character's movement.
        PlayerScore.TimerPaused = false;
    }
}
