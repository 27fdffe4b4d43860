using System;
using System.IO;
using System.Reflection;
using UnityEngine;

// The engine and the game keep static state, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on an empty scene with the static state reset; objects are built as the
// example's scenes are: inactive while components are added, then activated.
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Clear();
        Input.SetAxis("Horizontal", 0);
        PlayerPrefs.DeleteAll();
        Player.HowManyCheckpointsReached = 0;
        Player.HasDiedOnce = PlayerScore.TimerPaused = false;
        Debug.isDebugBuild = DebugEnabler.DebugMode = GameConfig.IsFullVersion = false;
        typeof(DebugEnabler).GetField("initialized", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
    }

    protected static GameObject Make(string name, GameObject parent = null) => Program.Make(name, parent);

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            Engine.Frame();
    }

    protected static string Output(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        action();
        Console.SetOut(console);
        return output.ToString();
    }

    // A character without gravity, with its sprite and the four animations, set up by the test
    // before it is activated and runs its first frame.
    protected static GameObject Character(Action<GameObject> setUp = null)
    {
        var character = Make("Character");
        character.AddComponent<CharacterDispatcher>();
        character.AddComponent<Rigidbody2D>().gravityScale = 0;
        character.AddComponent<CapsuleCollider2D>();
        character.AddComponent<GroundCheck>();
        Engine.SetField(character.AddComponent<CharacterHP>(), "maxHP", 3);
        character.AddComponent<CharacterMovement>();
        character.AddComponent<CharacterJumping>();
        var sprite = Make("Sprite", character);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        sprite.AddComponent<CharacterDamageAnimations>();
        sprite.AddComponent<CharacterDeathAnimations>();
        sprite.AddComponent<CharacterJumpingAnimations>();
        sprite.AddComponent<CharacterMovementAnimations>().ChangeZRotationOnTurn = true;
        setUp?.Invoke(character);
        character.SetActive(true);
        Frames(1);
        return character;
    }

    protected static void Request(GameObject character, Command command) =>
        character.GetComponent<CharacterDispatcher>().CommandRequested.Invoke(command);

    protected static void Ground(GameObject character, bool grounded) =>
        character.SendMessage(grounded ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D());

    // Touches the character with a new damage source.
    protected static Collider2D Hit(GameObject character, int damage, bool explosion = false, bool overTime = false)
    {
        var obj = Make("Source");
        var source = obj.AddComponent<DamageSource>();
        source.Damage = damage;
        source.CausesExplosion = explosion;
        source.IsDamageOverTime = overTime;
        obj.SetActive(true);
        character.SendMessage("OnTriggerEnter2D", obj.AddComponent<Collider2D>());
        return obj.GetComponent<Collider2D>();
    }
}
