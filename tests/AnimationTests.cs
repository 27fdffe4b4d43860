/*
 * Checks the character's sprite animations. Each test builds a full character and drives it with
 * hits, jump and turn commands or ground contacts. It then steps 0.02-second frames and reads
 * Animator parameters, sprite alpha, sorting layer, tilt and body settings. Every test starts
 * after the one frame that Character already ran.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : SceneTest
{
    [Fact]
    public void HitTriggersTookDamageAndBlinks()
    {
        var character = Character();
        var sprite = character.transform.GetComponentInChildren<SpriteRenderer>();
        // One damage against the maxHP of 3 that Character sets, so the character survives and
        // only the damage reaction runs.
        Hit(character, 1);
        Assert.True(sprite.GetComponent<Animator>().GetBool("TookDamage"));
        // 25 frames are half a second at the fixed step: the alpha is expected between 0.4 and 0.6
        // mid-blink, and back at fully opaque 80 frames later.
        Frames(25);
        Assert.InRange(sprite.color.a, 0.4f, 0.6f);
        Frames(80);
        Assert.Equal(1, sprite.color.a);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void DeathSpawnsTheSoulAndEitherRagdollOrExplosion(bool explosion)
    {
        // The two prefabs are made but never activated here, and FindObjectsOfType skips objects
        // that are not active in the hierarchy, so the single Image counted below has to be a
        // spawned soul.
        var character = Character(c =>
        {
            var death = c.transform.GetComponentInChildren<CharacterDeathAnimations>();
            Engine.SetField(death, "characterSoulPrefab", Make("Soul").AddComponent<Image>().transform);
            Engine.SetField(death, "characterBodyPartsPrefab", Make("Parts").AddComponent<ParticleSystem>().transform);
        });
        // Three damage equals maxHP, so the hit is lethal; the explosion flag chooses which death
        // effect runs.
        Hit(character, 3, explosion);
        var body = character.GetComponent<Rigidbody2D>();
        Assert.Single(Object.FindObjectsOfType<Image>());
        Assert.Equal(explosion, Object.FindObjectOfType<ParticleSystem>() != null);
        // An explosion is expected to zero gravity and drag and hide the sprite; a ragdoll keeps
        // gravityScale 1, gets drag 2 and its sprite stays visible.
        Assert.Equal(explosion ? 0 : 1, body.gravityScale);
        Assert.Equal(explosion ? 0 : 2, body.drag);
        Assert.Equal(!explosion, character.transform.GetComponentInChildren<SpriteRenderer>().enabled);
    }

    [Fact]
    public void JumpAnimationFollowsJumpsAndGround()
    {
        // No ground contact is sent first, so the first jump request below is made in the air and
        // depends on the double jump being allowed.
        var character = Character(c => Engine.SetField(c.GetComponent<CharacterJumping>(), "canDoubleJump", true));
        var sprite = character.transform.GetComponentInChildren<SpriteRenderer>();
        var animator = sprite.GetComponent<Animator>();
        Request(character, Command.Jump);
        Frames(1);
        Assert.False(animator.GetBool("Jump"));
        Assert.Equal("Front Front Deco", sprite.sortingLayerName);
        // Gravity is off for this character, so the jump's vertical velocity of 1 is still there
        // one frame later.
        Assert.Equal(1, animator.GetFloat("VerticalVelocity"), 3);
        Ground(character, true);
        // A rising velocity while grounded is expected to read as a VerticalVelocity of 0.
        character.GetComponent<Rigidbody2D>().velocity.y = 0.5f;
        Frames(1);
        Assert.True(animator.GetBool("IsGrounded"));
        Assert.Equal("Player", sprite.sortingLayerName);
        Assert.Equal(0, animator.GetFloat("VerticalVelocity"));
        Request(character, Command.Jump);
        // On the ground the request itself sets the Jump parameter, with no frame stepped in
        // between.
        Assert.True(animator.GetBool("Jump"));
    }

    [Fact]
    public void RunningAnimationFollowsMovementAndTilts()
    {
        // The speed is set before activation, so the first frame already runs at 5.
        var character = Character(c => c.GetComponent<CharacterMovement>().movementSpeed = 5);
        var animator = character.transform.GetComponentInChildren<Animator>();
        Frames(1);
        Assert.Equal(5, animator.GetFloat("HorizontalVelocity"), 3);
        // Facing right tilts the sprite to -10 degrees; after a turn the tilt flips to 10, and at
        // speed 0.5 it is expected to go back to 0.
        Assert.Equal(-10, animator.transform.rotation.eulerAngles.z);
        Request(character, Command.Turn);
        Frames(1);
        Assert.Equal(10, animator.transform.rotation.eulerAngles.z);
        character.GetComponent<CharacterMovement>().movementSpeed = 0.5f;
        Frames(1);
        Assert.Equal(0, animator.transform.rotation.eulerAngles.z);
    }
}
