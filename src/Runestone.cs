using UnityEngine;

/// <summary>
/// A checkpoint. The Default one, where the level starts, is active from the start; the player
/// activates another by touching it.
/// </summary>
public class Runestone : MonoBehaviour
{
    public static Runestone ActiveRunestone;

    public bool Default;

    private void Awake()
    {
        if (this.Default)
            Runestone.ActiveRunestone = this;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<PlayerScore>() == null || Runestone.ActiveRunestone == this)
            return;

        Runestone.ActiveRunestone = this;
        Player.HowManyCheckpointsReached++;
    }
}
