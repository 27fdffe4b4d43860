/*
 * Drives jump animation parameters from the character's actual movement and ground state. Each
 * visible frame it derives vertical speed from the position change since the last frame, sends it
 * with a dead zone, and updates the grounded flag and sprite sorting layer. The jump trigger fires
 * only from ground jumps, via the parent CharacterJumping's event.
 */
using UnityEngine;

public class CharacterJumpingAnimations : MonoBehaviour
{
    private const string verticalVelocityParameterKey = "VerticalVelocity";
    private const string jumpParameterKey = "Jump";
    private const string isGroundedParameterKey = "IsGrounded";

    private SpriteRenderer renderer;
    private Animator animator;
    private GroundCheck groundCheck;
    private CharacterJumping characterJumping;

    private Vector2 previousPosition;

    void Awake()
    {
        this.animator = GetComponent<Animator>();
        this.renderer = GetComponent<SpriteRenderer>();
        this.groundCheck = GetComponentInParent<GroundCheck>();

        this.characterJumping = GetComponentInParent<CharacterJumping>();
        this.characterJumping.CharacterJumped.AddListener(this.OnCharacterJumped);

        // Seeds the previous position so the first velocity sample is not measured from the
        // origin.
        this.previousPosition = transform.position;
    }

    /// <summary>
    /// Starts false and becomes true only when a camera renders the sprite, so updates run only
    /// while on screen.
    /// </summary>
    private bool visible;

    private void OnBecameInvisible()
    {
        this.visible = false;
    }

    private void OnBecameVisible()
    {
        this.visible = true;
    }

    private void Update()
    {
        // While hidden, neither parameters nor previousPosition are updated.
        if (!this.visible)
            return;

        this.UpdateVelocity();
        this.UpdateIsGrounded();
    }


    // Methods
    private void UpdateVelocity()
    {
        Vector2 currentPosition = this.transform.position;

        float yRaw = (currentPosition - this.previousPosition).y;
        // Converts displacement per frame into units per second; rising 0.02 in a 0.016 s frame
        // gives 1.25.
        float velocity = yRaw / Time.deltaTime;

        // Values within ±0.7 are sent as 0, so 1.25 passes through but 0.5 becomes 0.
        this.animator.SetFloat(verticalVelocityParameterKey, Mathf.Abs(velocity) > 0.7f ? velocity : 0f);

        this.previousPosition = this.transform.position;
    }

    private void UpdateIsGrounded()
    {
        bool isGrounded = this.groundCheck.IsGrounded;

        // Airborne sprites move to another sorting layer and return to "Player" on landing.
        this.renderer.sortingLayerName = isGrounded ? "Player" : "Front Front Deco";
        this.animator.SetBool(isGroundedParameterKey, isGrounded);
    }

    private void OnCharacterJumped(bool isDoubleJumping)
    {
        // Air jumps fire no trigger here.
        if (!isDoubleJumping)
            this.animator.SetTrigger(jumpParameterKey);
    }
}
