/*
 * Holds a character's power value clamped between 0 and maxPower, and shows power gain as
 * particles. AddPower starts a coroutine that emits one particle at a time from a given position,
 * spaced so a full batch takes about one second. Emitting particles does not change CurrentPower.
 */
using UnityEngine;

public class CharacterPower : MonoBehaviour
{
    [SerializeField]
    private int maxPower;

    [SerializeField]
    private int startPower; 

    [SerializeField]
    private int powerPerEnemy;

    private int currentPower;

    public ParticleSystem PowerRegen;

    void Awake()
    {
        this.currentPower = startPower;

    }

    public int CurrentPower
    {
        get { return currentPower; }
        // Any assignment is clamped: with maxPower 10, setting 14 stores 10 and setting -3 stores
        // 0.
        set { currentPower = Mathf.Clamp(value, 0, maxPower); }
    }

    public int MaxPower { get { return maxPower; } }


    /// <summary>
    /// Emits Power onto Player from position
    /// </summary>
    /// <param name="position">Position the power particles are emitted from</param>
    public void AddPower(Vector3 position)
    {
        StartCoroutine(this.Emit(powerPerEnemy, position));
    }

    private System.Collections.IEnumerator Emit(int amountToEmit, Vector3 position) // Spawns a particle flying to Nighogg's center
    {
        // The count is capped by remaining headroom: max 10, current 8 and powerPerEnemy 5 emit
        // only 2 particles.
        for (int d = Mathf.Min(this.MaxPower - this.CurrentPower,amountToEmit); d > 0; d--)
        {
            ParticleSystem.EmitParams EmitParam = new ParticleSystem.EmitParams();

            EmitParam.position = position;
            // Horizontal component is random in -1..2 and vertical is 1, normalised, so particles
            // always rise at the system's start speed.
            EmitParam.velocity = new Vector3(Random.Range(-1f, 2.0f), 1f, 0f).normalized * PowerRegen.main.startSpeedMultiplier;

            EmitParam.startLifetime = PowerRegen.main.startLifetimeMultiplier;
            EmitParam.randomSeed = this.PowerRegen.randomSeed;
            // Particle size is drawn between the system's constant size bounds.
            EmitParam.startSize = Random.Range(PowerRegen.main.startSize.constantMin, this.PowerRegen.main.startSize.constantMax);

            this.PowerRegen.Emit(EmitParam, 1);

            // Delay is based on the uncapped amount, so 5 requested gives 0.2 s gaps even when
            // fewer particles are emitted.
            yield return new WaitForSeconds(1.0f / amountToEmit);
        }
    }
}
