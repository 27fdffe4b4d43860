using UnityEngine;

/// <summary>
/// Hurts a character whose trigger it touches, once on entry or each physics step while inside.
/// </summary>
public class DamageSource : MonoBehaviour
{
    public int Damage = 1;
    public bool IsEnabled = true;
    public bool IsDamageOverTime;
    public bool CausesExplosion;
}
