/*
 * Checks that AddPower emits particles for the power gained, capped by the room left below
 * maxPower.
 */
using UnityEngine;
using Xunit;

public class PowerTests : SceneTest
{
    [Theory]
    [InlineData(0, 5)]
    [InlineData(8, 2)]
    public void AddPowerEmitsAtMostTheRoomLeft(int startPower, int emitted)
    {
        var obj = Make("Player");
        var power = obj.AddComponent<CharacterPower>();
        Engine.SetField(power, "maxPower", 10);
        Engine.SetField(power, "startPower", startPower);
        Engine.SetField(power, "powerPerEnemy", 5);
        power.PowerRegen = obj.AddComponent<ParticleSystem>();
        obj.SetActive(true);
        power.AddPower(Vector3.zero);
        // Particles are counted after sixty frames.
        Frames(60);
        Assert.Equal(emitted, power.PowerRegen.particleCount);
    }
}
