/*
 * Tracks a character's health and turns trigger contacts into damage. OnTriggerEnter2D applies
 * instant hits and starts a shock for damage-over-time sources, while OnTriggerStay2D keeps
 * applying damage-over-time on every physics step of contact. TakeDamage lowers HP, plays
 * particles, and either raises death events or briefly blocks control through the dispatcher. On
 * the player's death it also pauses the score timer, logs an analytics event and updates Player's
 * static counters. Start must run before damage arrives, because it sets CurrentHP from the
 * possibly overridden maxHP.
 */
using System.Collections;
using Firebase.Analytics;
using UnityEngine;

public class CharacterHP : CharacterBehaviour
{
    public VoidEvent CharacterTookDamage;
    public VoidEvent CharacterDied;
    public VoidEvent CharacterExploded;

    public int CurrentHP { get; set; }

    /// <summary>
    /// Bosses never get the explosion flag from hits, are never shocked and never have control
    /// blocked on non-lethal hits.
    /// </summary>
    public bool isBoss;

    [InstanceParameter, SerializeField]
    private int maxHP;

    [SerializeField]
    private float blockControlDuration;

    /// <summary>
    /// Only the trigger handlers check this flag; direct calls to TakeDamage still apply damage.
    /// </summary>
    public bool IsInvulnerable;

    //Partikelsysteme
    [SerializeField] ParticleSystem takeDamageParticle;
    [SerializeField] ParticleSystem DeathParticle;
    [SerializeField]
    private ParticleSystem loseHPParticle;

    public int MaxHP { get { return this.maxHP; } }
    public bool IsDead { get; private set; }
    public bool IsExploded { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        this.ReadInstanceParameters();
        // Must follow ReadInstanceParameters so the overridden maximum, not the serialized one,
        // fills HP.
        this.CurrentHP = maxHP;

        // Cached for BlockControlCoroutine, which reads it when deciding whether to hand control
        // back.
        this.power = GetComponent<PlayerLightning>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        DamageSource damageSource = other.GetComponent<DamageSource>();

        // Checked before any damage or fire handling, so an invulnerable character also leaves
        // touching fire intact.
        if (IsInvulnerable)
            return;

		// Damage-over-time sources are excluded here and handled in the branch below and in
		// OnTriggerStay2D.
		if (damageSource != null && damageSource.IsEnabled && !damageSource.IsDamageOverTime && !IsDead)
        {
			this.TakeDamage(damageSource);

            CharacterMovement movement = this.GetComponent<CharacterMovement>();
            CharacterMovement otherMovement = other.GetComponentInParent<CharacterMovement>();

			// A hit wakes both this character and the attacker's parent if either was parked as
			// stationary.
			if (movement != null && movement.isStationary)
            {
                movement.isStationary = false;
			}

			if (otherMovement != null && otherMovement.isStationary)
			{
				otherMovement.isStationary = false;
			}
		}
        // Take damage over time
		else if(damageSource != null && damageSource.IsDamageOverTime)
		{
			// Entering a damage-over-time source deals no damage itself; it shocks for 1.75
			// seconds and fires the damage event once, since the per-step damage from
			// OnTriggerStay2D suppresses that event.
			this.StartCoroutine(Shock(1.75f));
			this.CharacterTookDamage.Invoke();
		}

        NighoggFire fire = other.GetComponent<NighoggFire>();
        // Fire explodes on contact only when the same object also carries a DamageSource.
        if (fire != null && damageSource != null)
            fire.Explode();
	}

	private void OnTriggerStay2D(Collider2D other)
	{
		// Runs on every physics step while overlapping, so damage-over-time scales with contact
		// duration.
		DamageSource damageSource = other.GetComponent<DamageSource>();

        if (IsInvulnerable)
            return;

		if (damageSource != null && damageSource.IsEnabled && damageSource.IsDamageOverTime && !IsDead)
		{
			this.TakeDamage(damageSource, true);
		}
	}

    private void ReadInstanceParameters()
    {
		// Uses the "maxHP" instance parameter when present, with the serialized value as the
		// default.
		this.maxHP = InstanceParameters.GetInt("maxHP", maxHP);
    }

    public void TakeDamage(DamageSource damageSource, bool overTime = false)
    {
        // For non-boss characters each hit overwrites the flag, so only the latest hit counts.
        if (!isBoss)
		    this.IsExploded = damageSource.CausesExplosion;

		// Clamped at 0, so overkill still lands exactly on zero: 3 HP minus 5 damage gives 0,
		// which the death check below needs.
		CurrentHP = Mathf.Max(this.CurrentHP - damageSource.Damage, 0);

		if (this.takeDamageParticle) // If exists
		{
			if(CurrentHP>0)
				this.takeDamageParticle.Play();
		}

		if (this.DeathParticle) // If exists
		{
			if (CurrentHP <= 0)
				this.DeathParticle.Play();
		}

        if (this.loseHPParticle != null)
            this.loseHPParticle.Emit(damageSource.Damage);


        if (this.CurrentHP == 0)
        {
            this.IsDead = true;

            PlayerScore score = this.GetComponent<PlayerScore>();
            // Only an object with PlayerScore takes the player-specific path of timer, analytics
            // and counters.
            if (score != null)
            {
                PlayerScore.TimerPaused = true;

                Parameter[] parameters = {
                    new Parameter("Checkpoints_Reached", Player.HowManyCheckpointsReached),
                    new Parameter(FirebaseAnalytics.ParameterLocation, "x: " + this.transform.position.x + " y: " + this.transform.position.y),
                    new Parameter(FirebaseAnalytics.ParameterLevel, Singleton<LevelManager>.Instance.LevelID)
                };

                FirebaseAnalytics.LogEvent("Player_Died", parameters);

                // The once-died flag is set only when the active runestone is not the default one.
                if (!Runestone.ActiveRunestone.Default)
                    Player.HasDiedOnce = true;
                Player.HowManyCheckpointsReached--;
            }
            // Switches off every DamageSource on this object and its children, so the corpse no
            // longer registers as an enabled damage source.
            this.DisableDamageSources();

            // Control is blocked before CharacterDied fires, so listeners already see the
            // character locked; CharacterMovement disables itself on this toggle.
            this.Dispatcher.ControlBlockToggled.Invoke(true);
            this.CharacterDied.Invoke();

            if (this.IsExploded)
            {
                // Fires after CharacterDied, so death listeners run before explosion listeners.
                this.CharacterExploded.Invoke();
            }
        }
        else
        {
            if (blockControlDuration > 0)
            {
                // A surviving hit locks control for blockControlDuration; a zero or negative
                // duration skips it.
                this.StartCoroutine(this.BlockControlCoroutine());
            }

            // Per-step damage-over-time hits stay silent here; the single event came from
            // OnTriggerEnter2D.
            if(!overTime)
                this.CharacterTookDamage.Invoke();
        }
    }

    /// <summary>
    /// Sets CharacterMovement.isShocked for the given seconds, during which FixedUpdate holds
    /// horizontal speed at zero.
    /// </summary>
    IEnumerator Shock(float time)
    {
        if (!isBoss)
        {
            CharacterMovement thisMovement = this.GetComponent<CharacterMovement>();
            if (thisMovement != null)
            {
                thisMovement.isShocked = true;
            }

            yield return new WaitForSeconds(time);

            if (thisMovement != null)
            {
                thisMovement.isShocked = false;
            }
        }
    }

    PlayerLightning power;
    /// <summary>
    /// Blocks control, waits, then unblocks only when a PlayerLightning exists and is not in use;
    /// without one, control stays blocked after the wait.
    /// </summary>
    private IEnumerator BlockControlCoroutine()
    {
        if (!isBoss)
        {
            this.Dispatcher.ControlBlockToggled.Invoke(true);
            yield return new WaitForSeconds(blockControlDuration);

            if (this.power != null && !power.UsingLightningNow)
            {
                this.Dispatcher.ControlBlockToggled.Invoke(false);
            }
        }
    }

    private void DisableDamageSources()
    {
        // GetComponentsInChildren also returns components on this object itself.
        DamageSource[] damageSources = this.GetComponentsInChildren<DamageSource>();
        foreach (var ds in damageSources)
        {
            ds.IsEnabled = false;
        }
    }
}
