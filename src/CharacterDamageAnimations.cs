/*
 * Reacts to the parent CharacterHP's damage event by firing an animator trigger and making the
 * sprite blink. The listener is added in Awake, so a CharacterHP must exist on this object or a
 * parent by then.
 */
using UnityEngine;

public class CharacterDamageAnimations : MonoBehaviour
{
    private const string tookDamageKey = "TookDamage";

    private Animator animator;
    private CharacterHP characterHP;
    private SpriteRenderer spriteRenderer;

    [SerializeField]
    private float blinkDuration = 1;

    [SerializeField]
    private int blinkLoops = 1;

	private void Awake()
	{
        this.animator = GetComponent<Animator>();
        this.characterHP = GetComponentInParent<CharacterHP>();
        this.characterHP.CharacterTookDamage.AddListener(this.OnCharacterTookDamage);
        this.spriteRenderer = GetComponent<SpriteRenderer>();
	}

    private void Blink()
    {
        // Cancelling running tweens and resetting the colour first keeps rapid repeated hits from
        // stacking fades or leaving the sprite partly transparent.
        LeanTween.cancel(gameObject);
        spriteRenderer.color = Color.white;
        // Fades alpha to 0 over blinkDuration and back, repeated blinkLoops times.
        LeanTween.alpha(this.gameObject, 0, blinkDuration).setLoopPingPong(blinkLoops);
    }

	private void OnCharacterTookDamage()
	{
        this.animator.SetTrigger(tookDamageKey);
        this.Blink();
	}
}
