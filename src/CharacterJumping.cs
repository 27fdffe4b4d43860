/*
 * Turns Jump commands from the dispatcher into impulse jumps, allowing one extra jump in the air
 * when enabled. The air-jump flag is cleared whenever GroundCheck reports ground, either on a
 * ground jump or in FixedUpdate. Each jump raises CharacterJumped with the air-jump flag, plus
 * CharacterDoubleJumped for air jumps.
 */
using UnityEngine;

public class CharacterJumping : CharacterBehaviour
{
    public BoolEvent CharacterJumped;
    public VoidEvent CharacterDoubleJumped;

    [SerializeField]
    private Vector2 jumpForce = Vector2.up;

    [SerializeField]
    private Vector2 doubleJumpForce = Vector2.up;

	[SerializeField]
	private bool canDoubleJump = false;
	/// <summary>
	/// True from an air jump until the character is next grounded; it blocks a second air jump.
	/// </summary>
	bool isDoubleJumping = false;

    // Components
    private Rigidbody2D rigidBody;
    private GroundCheck groundCheck;

    private void Awake()
    {
        this.rigidBody = GetComponent<Rigidbody2D>();
        this.groundCheck = GetComponent<GroundCheck>();

        // The public properties start from the serialized forces and can be changed at runtime;
        // Jump reads only the properties.
        this.JumpForce = this.jumpForce;
        this.DoubleJumpForce = this.doubleJumpForce;

		// Requires a CharacterDispatcher to be reachable here in Awake.
		this.Dispatcher.CommandRequested.AddListener(this.OnCommandRequested);
    }

	private void FixedUpdate()
	{
        this.PerformGroundCheck();
	}

    public Vector2 JumpForce { get; set; }
    public Vector2 DoubleJumpForce { get; set; }

    /// <summary>
    /// A grounded jump uses JumpForce; in the air, exactly one jump with DoubleJumpForce is allowed
    /// if canDoubleJump is set.
    /// </summary>
    private void TryJumping()
    {
		if (this.groundCheck.IsGrounded)
        {
            this.isDoubleJumping = false;
            this.Jump();
        }
        else if (!this.isDoubleJumping && this.canDoubleJump)
        {
            this.isDoubleJumping = true;
            this.Jump();
        }
    }

    private void Jump()
    {
        Vector2 force = this.isDoubleJumping ? this.DoubleJumpForce : this.JumpForce;
        // An impulse adds to the current velocity, so downward speed at the moment of an air jump
        // reduces its height.
        this.rigidBody.AddForce(force, ForceMode2D.Impulse);

		// Event invocation
		this.CharacterJumped.Invoke(this.isDoubleJumping);
        if (this.isDoubleJumping)
        {
            this.CharacterDoubleJumped.Invoke();
        }
    }

    private void PerformGroundCheck()
    {
        // The double jump is restored by being grounded during a physics step or by a ground jump.
        if (this.groundCheck.IsGrounded)
            this.isDoubleJumping = false;
    }


    private void OnCommandRequested(Command command)
    {
		// All commands other than Jump are ignored.
		if (command != Command.Jump) return;

		this.TryJumping();
	}
}
