// Plays Unity's part: builds the menu and the level in code as their scenes would hold them, runs
// frames, feeds the player's input from standard input and sends the level's contacts.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Program
{
    // The spike, the fire and the shock field, each over one unit of x from here.
    private static readonly float[] HazardStarts = { 3, 6, 9 };

    /// <summary>
    /// Records whether the player was in each hazard's x range at the last SendContacts, indexed
    /// like HazardStarts. It picks OnTriggerEnter2D for the first contact and OnTriggerStay2D after
    /// that.
    /// </summary>
    private readonly bool[] inside = new bool[3];
    /// <summary>
    /// Filled in BuildLevel in the order spike, fire, shock field, matching HazardStarts. Each
    /// collider is sent as its trigger message's argument.
    /// </summary>
    private Collider2D[] hazards;
    private GameObject player;
    /// <summary>
    /// Holds the floor contact from the previous SendContacts. Collision messages go only when it
    /// changes, so GroundCheck's contact count rises and falls once per landing.
    /// </summary>
    private bool onFloor;
    private ChapterSelectUI chapterSelect;

    public static void Main()
    {
        // The invariant culture makes float.Parse of axis values and the numbers in the output use
        // a dot on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        var program = new Program { chapterSelect = Program.BuildMenu() };
        program.BuildLevel();
        // One frame before any input runs the pending Start methods, then the first contacts are
        // reported, so the first input line meets a started level that already knows about the
        // floor.
        Engine.Frame();
        program.SendContacts();
        program.Run();
    }

    /// <summary>
    /// A parented object keeps its local transform. A root starts inactive, and each builder
    /// activates its root only after every component and field is set. The chapter prefab, the
    /// level select and the soul stay inactive.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null)
    {
        var obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        else
            obj.SetActive(false);
        return obj;
    }

    // The menu scene: music, the chapter select and the debug enabler. Tests build it too.
    public static ChapterSelectUI BuildMenu()
    {
        var menu = Make("Menu");
        menu.AddComponent<AudioSource>();
        var audio = menu.AddComponent<AudioController>();
        audio.GameAudioMixer = new AudioMixer();
        // MenuSong names one of these Songs by Name. Run prints the song name of the controller
        // source's clip.
        audio.Songs.Add(new Song { Name = "Menu", Clip = new AudioClip { name = "menu theme" } });
        audio.Songs.Add(new Song { Name = "Forest", Clip = new AudioClip { name = "forest theme" } });
        audio.MenuSong = "Menu";

        var chapterSelect = menu.AddComponent<ChapterSelectUI>();
        chapterSelect.Chapters = new ChapterData[2];
        for (int c = 0; c < 2; c++)
        {
            // Builds two chapters of three levels each. For c = 0 and l = 1 the name is "1-2",
            // which is also that level's medal key.
            var chapter = chapterSelect.Chapters[c] = ScriptableObject.CreateInstance<ChapterData>();
            chapter.name = "Chapter " + (c + 1);
            chapter.Levels = new Level[3];
            for (int l = 0; l < 3; l++)
                chapter.Levels[l] = new Level { LevelName = (c + 1) + "-" + (l + 1) };
        }
        // Saved progress: the first level is completed.
        PlayerPrefs.SetInt("1-1", 1);

        var prefab = Make("Chapter");
        var element = prefab.AddComponent<ChapterUIElement>();
        element.Button = prefab.AddComponent<Button>();
        element.ChapterImage = prefab.AddComponent<Image>();
        // One medal per level. SetCompleted reads completed[i] for each medal, so a completion
        // array needs at least three entries.
        element.Medals = new Image[3];
        for (int i = 0; i < 3; i++)
            element.Medals[i] = Make("Medal", prefab).AddComponent<Image>();
        chapterSelect.ChapterPrefab = prefab;
        // Run reads the first two children of this list, so the chapter select must have added one
        // element per chapter by then.
        chapterSelect.ChapterList = Make("Chapter list", menu).transform;
        chapterSelect.LevelSelect = Make("Level select").AddComponent<LevelSelectUI>();
        chapterSelect.GoldMedal = new Sprite { name = "gold" };
        chapterSelect.GrayMedal = new Sprite { name = "gray" };

        menu.AddComponent<DebugEnabler>();
        Make("Debug panel", menu).AddComponent<GameObjectEnableOnDebug>();
        menu.SetActive(true);
        return chapterSelect;
    }

    private void BuildLevel()
    {
        var level = Make("Level");
        level.AddComponent<LevelManager>().LevelID = 1;
        level.AddComponent<Runestone>().Default = true;
        var soul = Make("Soul");
        // The soul stays an inactive root and is passed below as characterSoulPrefab. SetField
        // writes its delay field by name.
        Engine.SetField(soul.AddComponent<SelfDestruct>(), "delay", 1f);

        var player = this.player = Make("Player", level);
        player.AddComponent<CharacterDispatcher>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<GroundCheck>();
        var hp = player.AddComponent<CharacterHP>();
        // SetField writes private serialized fields by name, as a scene's data would.
        Engine.SetField(hp, "maxHP", 100);
        Engine.SetField(hp, "blockControlDuration", 0.3f);
        player.AddComponent<CharacterMovement>().movementSpeed = 5;
        var jumping = player.AddComponent<CharacterJumping>();
        Engine.SetField(jumping, "canDoubleJump", true);
        Engine.SetField(jumping, "jumpForce", new Vector2(0, 5));
        Engine.SetField(jumping, "doubleJumpForce", new Vector2(0, 4));
        player.AddComponent<CharacterPower>().PowerRegen = player.AddComponent<ParticleSystem>();
        player.AddComponent<PlayerScore>();
        player.AddComponent<PlayerLightning>();
        player.AddComponent<PlayerInput>();
        player.AddComponent<CheatLornemex>();
        player.AddComponent<AudioSource>();
        var hurtSounds = player.AddComponent<AudioClipGroup>();
        hurtSounds.clips = new[] { new AudioClip { name = "ouch" }, new AudioClip { name = "argh" } };
        hp.CharacterTookDamage.AddListener(hurtSounds.PlayRandom);

        var sprite = Make("Sprite", player);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        sprite.AddComponent<CharacterDamageAnimations>();
        Engine.SetField(sprite.AddComponent<CharacterDeathAnimations>(), "characterSoulPrefab", soul.transform);
        sprite.AddComponent<CharacterJumpingAnimations>();
        sprite.AddComponent<CharacterMovementAnimations>().ChangeZRotationOnTurn = true;

        this.hazards = new Collider2D[3];
        for (int i = 0; i < 3; i++)
        {
            // Index i picks the name, the damage and the kind together: spike 5 once, fire 20
            // once, shock field 1 repeatedly while inside. Only i == 2 is damage over time.
            var hazard = Make(new[] { "Spike", "Fire", "Shock field" }[i], level);
            this.hazards[i] = hazard.AddComponent<Collider2D>();
            var damage = hazard.AddComponent<DamageSource>();
            damage.Damage = new[] { 5, 20, 1 }[i];
            damage.IsDamageOverTime = i == 2;
        }
        this.hazards[1].gameObject.AddComponent<NighoggFire>();
        level.SetActive(true);
    }

    // Each line of input is one frame of what the player does; a number alone runs that many frames.
    private void Run()
    {
        for (int i = 0; i < 2; i++)
        {
            var element = this.chapterSelect.ChapterList.GetChild(i).GetComponent<ChapterUIElement>();
            Console.WriteLine($"{element.CurrentChapter.name}: {(element.Button.interactable ? "clickable" : "locked")}, medals "
                + string.Join(" ", Array.ConvertAll(element.Medals, m => m.sprite.name)));
        }
        Console.WriteLine("Song: " + AudioController.GetSongName(AudioController.Instance.Source.clip));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // A lone integer runs that many frames and is not also applied as a word, since
            // Enum.TryParse would accept it as a KeyCode. "0" or a negative number runs nothing,
            // and any other line runs one frame.
            int frames = words.Length == 1 && int.TryParse(words[0], out int n) ? n : 1;
            foreach (string word in frames == 1 ? words : new string[0])
            {
                var axis = word.Split('=');
                // Words are checked in this order: a KeyCode name presses a key, name=value sets
                // an axis, tap taps the debug enabler, and chapterN clicks child N - 1 of the
                // list. Any other word is ignored.
                if (Enum.TryParse(word, out KeyCode key))
                    Input.Press(key);
                else if (axis.Length == 2)
                    Input.SetAxis(axis[0], float.Parse(axis[1]));
                else if (word == "tap")
                    UnityEngine.Object.FindObjectOfType<DebugEnabler>().Tap();
                else if (word.StartsWith("chapter"))
                    this.chapterSelect.ChapterList.GetChild(int.Parse(word.Substring(7)) - 1).GetComponent<Button>().Click();
            }
            // Engine.Frame clears pressed keys at its end, so a press lasts this one frame.
            for (int i = 0; i < frames; i++)
                this.Step();
        }
    }

    private void Step()
    {
        Engine.Frame();
        // Contacts are sent after the frame, so the printed position already has the floor snap
        // applied.
        this.SendContacts();

        var animator = this.player.transform.GetComponentInChildren<Animator>();
        var sprite = animator.GetComponent<SpriteRenderer>();
        string flags = "";
        foreach (string name in new[] { "IsGrounded", "Jump", "TookDamage", "IsDead" })
            flags += animator.GetBool(name) ? " " + name : "";
        var levelSelect = this.chapterSelect.LevelSelect;
        Console.WriteLine($"t={Time.time:0.00} pos {(Vector2)this.player.transform.position} vel {this.player.GetComponent<Rigidbody2D>().velocity}"
            + $" HP {this.player.GetComponent<CharacterHP>().CurrentHP} power {this.player.GetComponent<CharacterPower>().CurrentPower}"
            + $" {(this.onFloor ? "grounded" : "in the air")} {(sprite.flipX ? "left" : "right")} | anim x {animator.GetFloat("HorizontalVelocity"):0.00}"
            + $" y {animator.GetFloat("VerticalVelocity"):0.00}{flags} tilt {sprite.transform.rotation.eulerAngles.z} alpha {sprite.color.a:0.00}"
            + (sprite.enabled ? "" : " hidden") + (UnityEngine.Object.FindObjectOfType<SelfDestruct>() ? ", soul" : "")
            + $" | debug {(DebugEnabler.DebugMode ? "on" : "off")}{(UnityEngine.Object.FindObjectOfType<GameObjectEnableOnDebug>() ? ", panel shown" : "")}"
            + $" | chapter {(levelSelect.gameObject.activeSelf ? levelSelect.Chapter.name : "-")}");
    }

    // The level's physics: a floor at y = 0 and the hazards' triggers.
    private void SendContacts()
    {
        // While the player's collider is disabled nothing is reported, and onFloor and inside keep
        // their last values until it returns.
        if (!this.player.GetComponent<CapsuleCollider2D>().enabled)
            return;

        var body = this.player.GetComponent<Rigidbody2D>();
        var position = this.player.transform.position;
        var touching = position.y <= 0;
        if (touching)
        {
            // Snaps to the floor, resets z, and cancels only downward speed. A velocity.y of -2
            // becomes 0, while an upward 3 is kept so a jump can leave the floor.
            this.player.transform.position = new Vector3(position.x, 0, 0);
            body.velocity.y = Math.Max(body.velocity.y, 0);
        }
        if (touching != this.onFloor)
            this.player.SendMessage(touching ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D());
        this.onFloor = touching;

        for (int i = 0; i < 3; i++)
        {
            // Both ends count: with the spike starting at 3, x = 3 and x = 4 are both inside. A
            // hazard that tests false, as a destroyed Unity object does, is skipped.
            var isInside = this.hazards[i] && position.x >= Program.HazardStarts[i] && position.x <= Program.HazardStarts[i] + 1;
            if (isInside)
                this.player.SendMessage(this.inside[i] ? "OnTriggerStay2D" : "OnTriggerEnter2D", this.hazards[i]);
            this.inside[i] = isInside;
        }
    }
}
