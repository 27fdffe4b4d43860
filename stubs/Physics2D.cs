// Stand-in for the Unity engine: 2D physics. Bodies fall and move; there is no collision detection:
// the host delivers contacts with SendMessage.
namespace UnityEngine;

public enum ForceMode2D
{
    Impulse
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public float drag;

    public void AddForce(Vector2 force, ForceMode2D mode)
    {
        // The mass is 1, so an impulse adds the force to the velocity.
        if (mode == ForceMode2D.Impulse)
            this.velocity += force;
    }

    internal void Step()
    {
        if (!this.gameObject.activeInHierarchy)
            return;
        this.velocity.y -= 9.81f * this.gravityScale * Time.deltaTime;
        this.velocity *= 1 - this.drag * Time.deltaTime;
        this.transform.position += (Vector3)(this.velocity * Time.deltaTime);
    }
}

public class Collider2D : Behaviour
{
}

public class CapsuleCollider2D : Collider2D
{
}

public class Collision2D
{
}
