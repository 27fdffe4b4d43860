using UnityEngine;

public class NighoggFire : MonoBehaviour
{
    /// <summary>
    /// The fire explodes on the character it touches and is gone.
    /// </summary>
    public void Explode()
    {
        Destroy(this.gameObject);
    }
}
