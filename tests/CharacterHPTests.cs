/*
 * Checks CharacterHP: damage, invulnerability, death with and without explosion, and the
 * checkpoint and death state kept in static Player fields. It also covers damage over time and how
 * long control stays blocked after a hit. Counters hooked to the three events record how often
 * each fired, and damage arrives as trigger contacts from the sources that Hit makes.
 */
using UnityEngine;
using Xunit;

public class CharacterHPTests : SceneTest
{
    /// <summary>
    /// Event counters; xUnit makes a new instance for each test, so they start at 0.
    /// </summary>
    private int tookDamage;
    private int died;
    private int exploded;

    // A player with a damage source of its own, who touched a checkpoint unless at the default one.
    private GameObject PlayerIn(bool defaultRunestone = true)
    {
        var level = Make("Level");
        level.AddComponent<LevelManager>();
        // The level root holds the default runestone and its child holds the checkpoint, which is
        // reached below as GetChild(0).
        level.AddComponent<Runestone>().Default = true;
        Make("Checkpoint", level).AddComponent<Runestone>();
        level.SetActive(true);
        var character = Character(c =>
        {
            c.AddComponent<PlayerScore>();
            c.AddComponent<DamageSource>();
            var hp = c.GetComponent<CharacterHP>();
            hp.CharacterTookDamage.AddListener(() => this.tookDamage++);
            hp.CharacterDied.AddListener(() => this.died++);
            hp.CharacterExploded.AddListener(() => this.exploded++);
        });
        if (!defaultRunestone)
            level.transform.GetChild(0).gameObject.SendMessage("OnTriggerEnter2D", character.GetComponent<Collider2D>());
        return character;
    }

    [Fact]
    public void HitsHurtUnlessInvulnerableAndTheLethalOneKills()
    {
        // Two checkpoints are reached before the death; the lethal hit is expected to drop this to
        // 1.
        Player.HowManyCheckpointsReached = 2;
        var character = this.PlayerIn();
        var hp = character.GetComponent<CharacterHP>();
        // While invulnerable the hit is ignored and HP stays at maxHP 3.
        hp.IsInvulnerable = true;
        Hit(character, 1);
        Assert.Equal(3, hp.CurrentHP);
        hp.IsInvulnerable = false;
        // A hit is expected to clear isStationary.
        character.GetComponent<CharacterMovement>().isStationary = true;
        Hit(character, 1);
        Assert.Equal(2, hp.CurrentHP);
        Assert.Equal(1, this.tookDamage);
        Assert.False(character.GetComponent<CharacterMovement>().isStationary);
        // Five damage on the 2 HP left is lethal, and the output is expected to contain
        // Player_Died.
        Assert.Contains("Player_Died", Output(() => Hit(character, 5, true)));
        Assert.True(hp.IsDead);
        Assert.Equal(1, this.died);
        Assert.Equal(1, this.exploded);
        Assert.False(character.GetComponent<CharacterMovement>().enabled);
        Assert.False(character.GetComponent<DamageSource>().IsEnabled);
        Assert.Equal(1, Player.HowManyCheckpointsReached);
        // Dying at the default runestone leaves HasDiedOnce false.
        Assert.False(Player.HasDiedOnce);
    }

    [Fact]
    public void OverTimeSourceShocksAndHurtsEachFrameInside()
    {
        var character = this.PlayerIn();
        // After the entering contact, one frame and two stays, HP is expected at 1 out of 3,
        // CharacterTookDamage is expected to have fired once, and the horizontal run is expected
        // to have stopped.
        var field = Hit(character, 1, false, true);
        Frames(1);
        character.SendMessage("OnTriggerStay2D", field);
        character.SendMessage("OnTriggerStay2D", field);
        Assert.Equal(1, this.tookDamage);
        Assert.Equal(1, character.GetComponent<CharacterHP>().CurrentHP);
        Assert.Equal(0, character.GetComponent<Rigidbody2D>().velocity.x);
    }

    [Fact]
    public void BossNeverExplodesAndDeathAwayFromTheDefaultRunestoneIsMarked()
    {
        var character = this.PlayerIn(false);
        // A boss hit by an exploding source is expected to die without raising CharacterExploded.
        character.GetComponent<CharacterHP>().isBoss = true;
        Hit(character, 5, true);
        Assert.Equal(1, this.died);
        Assert.Equal(0, this.exploded);
        // Because the checkpoint was touched, the death sets HasDiedOnce and the checkpoint
        // counter ends at 0.
        Assert.True(Player.HasDiedOnce);
        Assert.Equal(0, Player.HowManyCheckpointsReached);
    }

    [Theory]
    [InlineData(false, false, false)]
    [InlineData(true, false, true)]
    [InlineData(true, true, false)]
    public void HitBlocksControlAndGivesItBackOnlyWithLightningFree(bool lightning, bool usingLightning, bool givenBack)
    {
        var character = Character(c =>
        {
            // Half a second of blocked control is 25 frames at the fixed 0.02 step. Movement is
            // still off 24 frames after the hit. By frame 26 it is back only when PlayerLightning
            // is present and not in use.
            Engine.SetField(c.GetComponent<CharacterHP>(), "blockControlDuration", 0.5f);
            if (lightning)
                c.AddComponent<PlayerLightning>().UsingLightningNow = usingLightning;
        });
        Hit(character, 1);
        Frames(24);
        Assert.False(character.GetComponent<CharacterMovement>().enabled);
        Frames(2);
        Assert.Equal(givenBack, character.GetComponent<CharacterMovement>().enabled);
    }
}
