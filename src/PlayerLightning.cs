/*
 * Holds one public flag saying whether lightning is in use.
 */
using UnityEngine;

public class PlayerLightning : MonoBehaviour
{
    public bool UsingLightningNow;
}
