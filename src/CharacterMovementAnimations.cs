/*
 * Feeds an Animator the character's horizontal speed, measured from the position change between
 * visible frames rather than from physics. When ChangeZRotationOnTurn is set it also tilts the
 * object against the direction of travel.
 */
using UnityEngine;

public class CharacterMovementAnimations : MonoBehaviour
{
    private const string horizontalVelocityParameterKey = "HorizontalVelocity";

    private Animator animator;

    private Vector2 previousPosition;
    public bool ChangeZRotationOnTurn;

    void Awake()
    {
        this.animator = GetComponent<Animator>();
        this.previousPosition = this.transform.position;
    }

    /// <summary>
    /// False until a camera renders the object, so off-screen objects skip sampling.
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

    // Update is called once per frame
    void Update()
    {
        if (!this.visible)
            return;

        this.UpdateVelocity();
    }


    // Methods
    private void UpdateVelocity()
    {
        Vector2 currentPosition = this.transform.position;

        float xRaw = (currentPosition - this.previousPosition).x;
        // Units per second: moving 0.05 in a 0.02 s frame gives 2.5.
        float velocity = xRaw / Time.deltaTime;

        this.animator.SetFloat(horizontalVelocityParameterKey, velocity);

        if (ChangeZRotationOnTurn)
        {
            // Above speed 1 the object tilts 10 degrees opposite the sign: velocity 2.5 gives a z
            // rotation of -10, velocity -2.5 gives +10; slower motion resets the rotation.
            this.transform.rotation = Mathf.Abs(velocity) > 1 ? Quaternion.Euler(0, 0, 10 * -Mathf.Sign(velocity)) : Quaternion.Euler(Vector3.zero);
        }

        this.previousPosition = this.transform.position;
    }
}
