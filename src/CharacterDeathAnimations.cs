/*
 * Plays the death presentation when the parent CharacterHP raises its death event. It sets the
 * animator's death flag, spawns an optional soul prefab, then chooses between two outcomes from
 * CharacterHP.IsExploded: swapping the sprite for a body-parts prefab, or letting the body fall as
 * a ragdoll. Rigidbody and CharacterHP come from parents, so this component sits on a child sprite
 * object.
 */
using UnityEngine;

public class CharacterDeathAnimations : MonoBehaviour
{
    private const string isDeadParameterKey = "IsDead";

    [SerializeField]
    private Transform characterSoulPrefab;
    [SerializeField]
    private Transform  characterBodyPartsPrefab;

    private Animator animator;
    private CharacterHP characterHP;
    private Rigidbody2D rigidBody2D;
    private SpriteRenderer spriteRenderer;

    private void Awake()
    {
        this.animator = GetComponent<Animator>();
        this.characterHP = GetComponentInParent<CharacterHP>();
        this.characterHP.CharacterDied.AddListener(this.OnCharacterDied);
        this.rigidBody2D = GetComponentInParent<Rigidbody2D>();
        this.spriteRenderer = GetComponent<SpriteRenderer>();
    }

	private void OnCharacterDied()
	{
		this.animator.SetBool(isDeadParameterKey, true);

        this.SpawnSoul();

        // IsExploded reflects the last hit's CausesExplosion, so the killing blow decides which
        // outcome plays.
        if (this.characterHP.IsExploded)
        {
            this.ExplodeBody();
        }
        else
        {
            this.EnableRagDoll();
        }
	}

    private void SpawnSoul()
    {
        if (this.characterSoulPrefab != null)
        {
            Instantiate(characterSoulPrefab, transform.position, Quaternion.identity);
        }
    }

    private void ExplodeBody()
    {
        // Without a body-parts prefab nothing changes here: the sprite stays visible and gravity
        // keeps its current value.
        if (this.characterBodyPartsPrefab != null)
        {
            // Zero gravity keeps the hidden body from falling while the spawned parts take its
            // place.
            this.rigidBody2D.gravityScale = 0;
            this.spriteRenderer.enabled = false;

            Instantiate(characterBodyPartsPrefab, transform.position, Quaternion.identity);
        }
    }

    private void EnableRagDoll()
    {
        // Gravity 1 and drag 2 let the corpse fall and lose speed quickly.
        this.rigidBody2D.gravityScale = 1;
        this.rigidBody2D.drag = 2;
    }
}
