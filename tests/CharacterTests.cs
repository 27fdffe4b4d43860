/*
 * Checks running, turning, jumping, tap input and the cheat keys on the character that SceneTest
 * builds, with instance parameters and private settings placed before activation. Commands go
 * through the dispatcher's events, ground contact goes through collision messages, and keys are
 * pressed for the next frame.
 */
using UnityEngine;
using Xunit;

public class CharacterTests : SceneTest
{
    [Fact]
    public void RunsAtBaseTimesInstanceSpeedTurnsKeepsItsVelocityInAirAndStopsWhenBlocked()
    {
        var character = Character(c =>
        {
            Ground(c, true);
            Engine.SetField(c.GetComponent<CharacterMovement>(), "canTurnInAir", false);
            // Speed is baseMovement times the instance movementSpeed, 1.5 × 2 = 3, and it points
            // left because isFacingRight is set to false, which gives -3.
            Engine.SetField(c.GetComponent<CharacterMovement>(), "baseMovement", 1.5f);
            var parameters = c.GetComponent<CharacterMovement>().InstanceParameters;
            parameters.Names.AddRange(new[] { "movementSpeed", "isFacingRight" });
            parameters.Values.AddRange(new[] { "2", "false" });
            // The instance maxHP of 7 is expected to replace the 3 that Character sets.
            c.GetComponent<CharacterHP>().InstanceParameters.Names.Add("maxHP");
            c.GetComponent<CharacterHP>().InstanceParameters.Values.Add("7");
        });
        var body = character.GetComponent<Rigidbody2D>();
        Assert.Equal(-3, body.velocity.x);
        Assert.Equal(7, character.GetComponent<CharacterHP>().CurrentHP);
        Request(character, Command.Turn);
        Frames(1);
        Assert.Equal(3, body.velocity.x);
        Ground(character, false);
        // In the air with canTurnInAir off, a velocity set by hand is expected to stay as it is.
        body.velocity.x = 7;
        Frames(1);
        Assert.Equal(7, body.velocity.x);
        // Raising the control block is expected to stop the run on the next frame.
        character.GetComponent<CharacterDispatcher>().ControlBlockToggled.Invoke(true);
        Frames(1);
        Assert.Equal(0, body.velocity.x);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void JumpsOnGroundAndDoubleJumpsInAirOnlyWhenAllowed(bool canDoubleJump)
    {
        var character = Character(c => Engine.SetField(c.GetComponent<CharacterJumping>(), "canDoubleJump", canDoubleJump));
        var body = character.GetComponent<Rigidbody2D>();
        Ground(character, true);
        Request(character, Command.Jump);
        // The ground jump gives velocity.y 1, and it stays there because gravity is off.
        Assert.Equal(1, body.velocity.y);
        Ground(character, false);
        Request(character, Command.Jump);
        // Two requests in the air: when allowed, one double jump brings velocity.y to 2 and the
        // second request adds nothing; otherwise both are ignored and it stays 1.
        Request(character, Command.Jump);
        Assert.Equal(canDoubleJump ? 2 : 1, body.velocity.y);
    }

    [Fact]
    public void TapJumpsAndRightButtonTurns()
    {
        var character = Character(c => c.AddComponent<PlayerInput>());
        Ground(character, true);
        // Mouse button 0 maps to KeyCode.Mouse0, so this press is a tap that jumps; button 1
        // turns.
        Input.Press(KeyCode.Mouse0);
        Frames(1);
        Assert.Equal(1, character.GetComponent<Rigidbody2D>().velocity.y);
        Input.Press(KeyCode.Mouse1);
        Frames(1);
        Assert.False(character.GetComponent<CharacterMovement>().isFacingRight);
    }

    [Fact]
    public void CheatKeysSwitchNoclipAndBack()
    {
        var character = Character(c => c.AddComponent<CheatLornemex>());
        var collider = character.GetComponent<CapsuleCollider2D>();
        // Keypad8 is expected to turn gravity and the collider off.
        Input.Press(KeyCode.Keypad8);
        Frames(1);
        Assert.Equal(0, character.GetComponent<Rigidbody2D>().gravityScale);
        Assert.False(collider.enabled);
        float x = character.transform.position.x;
        Input.SetAxis("Horizontal", 1);
        Frames(1);
        // With the Horizontal axis at 1, the character is expected to move 0.5 in one frame.
        Assert.Equal(x + 0.5f, character.transform.position.x, 3);
        Input.Press(KeyCode.Keypad7);
        Frames(1);
        // Keypad7 is expected to restore speed 5 and the collider.
        Assert.Equal(5, character.GetComponent<CharacterMovement>().movementSpeed);
        Assert.True(collider.enabled);
        Input.Press(KeyCode.Keypad8);
        Frames(1);
        Input.Press(KeyCode.Keypad9);
        Frames(1);
        // With noclip switched on again, Keypad9 is expected to leave the collider enabled.
        Assert.True(collider.enabled);
    }
}
