/*
 * Keyboard toggles for moving a character freely: keypad 8 disables gravity, the collider and
 * movement speed and hands motion to the input axes, keypad 7 restores them, keypad 9 re-enables
 * only the collider.
 */
using UnityEngine;

public class CheatLornemex : MonoBehaviour
{
    public bool manualControl = false;

    [ContextMenu("NoCLip")]
    public void Noclip()
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 0;
        this.GetComponent<CapsuleCollider2D>().enabled = false;
        this.GetComponent<CharacterMovement>().movementSpeed = 0;
        manualControl = true;
    }

    [ContextMenu("Normal Control")]
    public void Normal()
    {
        this.GetComponent<Rigidbody2D>().gravityScale = 1;
        this.GetComponent<CapsuleCollider2D>().enabled = true;
        // Speed is reset to a fixed 5, not to the value it had before Noclip.
        this.GetComponent<CharacterMovement>().movementSpeed = 5;
        manualControl = false;
    }

    public void EnableCollisions()
    {
        this.GetComponent<CapsuleCollider2D>().enabled = true;
    }

	public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Keypad8))
            Noclip();

        if (Input.GetKeyDown(KeyCode.Keypad7))
            Normal();

        if (Input.GetKeyDown(KeyCode.Keypad9))
            EnableCollisions();

        // Manual movement runs only after Noclip and stops after Normal.
        if (!manualControl) return;

        var movementY = Input.GetAxis("Vertical") * 0.5f;
        var movementX = Input.GetAxis("Horizontal") * 0.5f;

        // Moves half an axis unit per frame, so speed depends on frame rate.
        transform.Translate(movementX, movementY, 0);
    }
}
