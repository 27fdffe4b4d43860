using UnityEngine;

/// <summary>
/// Grounded while the character touches something.
/// </summary>
public class GroundCheck : MonoBehaviour
{
    private int contacts;

    public bool IsGrounded { get { return this.contacts > 0; } }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        this.contacts++;
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        this.contacts--;
    }
}
