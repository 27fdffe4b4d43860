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

    private readonly bool[] inside = new bool[3];
    private Collider2D[] hazards;
    private GameObject player;
    private bool onFloor;
    private ChapterSelectUI chapterSelect;
    private DebugEnabler debugEnabler;
    private GameObject debugPanel;

    public static void Main()
    {
        Program program = new Program();
        program.BuildMenu();
        program.BuildLevel();
        Engine.Frame();
        program.Run();
    }

    private static GameObject Make(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        if (parent != null)
            obj.transform.SetParent(parent.transform, false);
        else
            obj.SetActive(false);
        return obj;
    }

    private void BuildMenu()
    {
        GameObject menu = Program.Make("Menu");
        menu.AddComponent<AudioSource>();
        AudioController audio = menu.AddComponent<AudioController>();
        audio.GameAudioMixer = new AudioMixer();
        audio.Songs.Add(new Song { Name = "Menu", Clip = new AudioClip { name = "menu theme" } });
        audio.Songs.Add(new Song { Name = "Forest", Clip = new AudioClip { name = "forest theme" } });
        audio.MenuSong = "Menu";

        this.chapterSelect = menu.AddComponent<ChapterSelectUI>();
        this.chapterSelect.Chapters = new ChapterData[2];
        for (int c = 0; c < 2; c++)
        {
            ChapterData chapter = ScriptableObject.CreateInstance<ChapterData>();
            chapter.name = "Chapter " + (c + 1);
            chapter.Levels = new Level[3];
            for (int l = 0; l < 3; l++)
                chapter.Levels[l] = new Level { LevelName = (c + 1) + "-" + (l + 1) };
            this.chapterSelect.Chapters[c] = chapter;
        }
        // Saved progress: the first level is completed.
        PlayerPrefs.SetInt("1-1", 1);

        GameObject prefab = Program.Make("Chapter");
        ChapterUIElement element = prefab.AddComponent<ChapterUIElement>();
        element.Button = prefab.AddComponent<Button>();
        element.ChapterImage = prefab.AddComponent<Image>();
        element.Medals = new Image[3];
        for (int i = 0; i < 3; i++)
            element.Medals[i] = Program.Make("Medal", prefab).AddComponent<Image>();
        this.chapterSelect.ChapterPrefab = prefab;
        this.chapterSelect.ChapterList = Program.Make("Chapter list", menu).transform;
        this.chapterSelect.LevelSelect = Program.Make("Level select").AddComponent<LevelSelectUI>();
        this.chapterSelect.GoldMedal = new Sprite { name = "gold" };
        this.chapterSelect.GrayMedal = new Sprite { name = "gray" };

        this.debugEnabler = menu.AddComponent<DebugEnabler>();
        this.debugPanel = Program.Make("Debug panel");
        this.debugPanel.AddComponent<GameObjectEnableOnDebug>();
        menu.SetActive(true);
        this.debugPanel.SetActive(true);
    }

    private void BuildLevel()
    {
        GameObject level = Program.Make("Level");
        level.AddComponent<LevelManager>().LevelID = 1;
        level.AddComponent<Runestone>().Default = true;
        GameObject soul = Program.Make("Soul");
        Engine.SetField(soul.AddComponent<SelfDestruct>(), "delay", 1f);

        GameObject player = this.player = Program.Make("Player");
        player.AddComponent<CharacterDispatcher>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<GroundCheck>();
        CharacterHP hp = player.AddComponent<CharacterHP>();
        Engine.SetField(hp, "maxHP", 100);
        Engine.SetField(hp, "blockControlDuration", 0.3f);
        player.AddComponent<CharacterMovement>().movementSpeed = 5;
        CharacterJumping jumping = player.AddComponent<CharacterJumping>();
        Engine.SetField(jumping, "canDoubleJump", true);
        Engine.SetField(jumping, "jumpForce", new Vector2(0, 5));
        Engine.SetField(jumping, "doubleJumpForce", new Vector2(0, 4));
        CharacterPower power = player.AddComponent<CharacterPower>();
        Engine.SetField(power, "maxPower", 10);
        power.PowerRegen = player.AddComponent<ParticleSystem>();
        player.AddComponent<PlayerScore>();
        player.AddComponent<PlayerLightning>();
        player.AddComponent<PlayerInput>();
        player.AddComponent<CheatLornemex>();
        player.AddComponent<AudioSource>();
        AudioClipGroup hurtSounds = player.AddComponent<AudioClipGroup>();
        hurtSounds.clips = new[] { new AudioClip { name = "ouch" }, new AudioClip { name = "argh" } };
        hp.CharacterTookDamage.AddListener(hurtSounds.PlayRandom);

        GameObject sprite = Program.Make("Sprite", player);
        sprite.AddComponent<SpriteRenderer>();
        sprite.AddComponent<Animator>();
        sprite.AddComponent<CharacterDamageAnimations>();
        Engine.SetField(sprite.AddComponent<CharacterDeathAnimations>(), "characterSoulPrefab", soul.transform);
        sprite.AddComponent<CharacterJumpingAnimations>();
        sprite.AddComponent<CharacterMovementAnimations>().ChangeZRotationOnTurn = true;

        GameObject hazards = Program.Make("Hazards");
        this.hazards = new Collider2D[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject hazard = Program.Make(new[] { "Spike", "Fire", "Shock field" }[i], hazards);
            this.hazards[i] = hazard.AddComponent<Collider2D>();
            DamageSource damage = hazard.AddComponent<DamageSource>();
            damage.Damage = new[] { 5, 20, 1 }[i];
            damage.IsDamageOverTime = i == 2;
        }
        this.hazards[1].gameObject.AddComponent<NighoggFire>();

        level.SetActive(true);
        player.SetActive(true);
        hazards.SetActive(true);
    }

    /// <summary>
    /// Each line of input is one frame of what the player does; a number alone runs that many
    /// frames with no input.
    /// </summary>
    private void Run()
    {
        foreach (Transform chapter in new[] { this.chapterSelect.ChapterList.GetChild(0), this.chapterSelect.ChapterList.GetChild(1) })
        {
            ChapterUIElement element = chapter.GetComponent<ChapterUIElement>();
            Console.WriteLine(element.CurrentChapter.name + ": " + (element.Button.interactable ? "clickable" : "locked") + ", medals "
                + string.Join(" ", Array.ConvertAll(element.Medals, m => m.sprite.name)));
        }
        Console.WriteLine("Song: " + AudioController.GetSongName(AudioController.Instance.Source.clip));

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            int frames = words.Length == 1 && int.TryParse(words[0], out int n) ? n : 1;
            foreach (string word in frames == 1 ? words : new string[0])
            {
                string[] axis = word.Split('=');
                if (Enum.TryParse(word, out KeyCode key))
                    Input.Press(key);
                else if (axis.Length == 2)
                    Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
                else if (word == "tap")
                    this.debugEnabler.Tap();
                else if (word.StartsWith("chapter"))
                    this.chapterSelect.ChapterList.GetChild(int.Parse(word.Substring(7)) - 1).GetComponent<Button>().Click();
            }
            for (int i = 0; i < frames; i++)
                this.Step();
        }
    }

    private void Step()
    {
        Engine.Frame();
        this.SendContacts();

        Animator animator = this.player.transform.GetComponentInChildren<Animator>();
        SpriteRenderer sprite = animator.GetComponent<SpriteRenderer>();
        string flags = "";
        foreach (string name in new[] { "IsGrounded", "Jump", "TookDamage", "IsDead" })
            flags += animator.GetBool(name) ? " " + name : "";
        LevelSelectUI levelSelect = this.chapterSelect.LevelSelect;
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
            "t={0:0.00} pos {1} vel {2} HP {3} power {4} {5} {6} | anim x {7:0.00} y {8:0.00}{9} tilt {10} alpha {11:0.00}{12}{13} | debug {14}{15} | chapter {16}",
            Time.time, (Vector2)this.player.transform.position, this.player.GetComponent<Rigidbody2D>().velocity,
            this.player.GetComponent<CharacterHP>().CurrentHP, this.player.GetComponent<CharacterPower>().CurrentPower,
            this.onFloor ? "grounded" : "in the air", sprite.flipX ? "left" : "right", animator.GetFloat("HorizontalVelocity"),
            animator.GetFloat("VerticalVelocity"), flags, sprite.transform.rotation.eulerAngles.z, sprite.color.a,
            sprite.enabled ? "" : " hidden", UnityEngine.Object.FindObjectOfType<SelfDestruct>() ? ", soul" : "",
            DebugEnabler.DebugMode ? "on" : "off", this.debugPanel.activeSelf ? ", panel shown" : "",
            levelSelect.gameObject.activeSelf ? levelSelect.Chapter.name : "-"));
    }

    /// <summary>
    /// The level's physics: a floor at y = 0 and the hazards' triggers.
    /// </summary>
    private void SendContacts()
    {
        if (!this.player.GetComponent<CapsuleCollider2D>().enabled)
            return;

        Rigidbody2D body = this.player.GetComponent<Rigidbody2D>();
        Vector3 position = this.player.transform.position;
        bool touching = position.y <= 0;
        if (touching)
        {
            this.player.transform.position = new Vector3(position.x, 0, 0);
            body.velocity.y = Math.Max(body.velocity.y, 0);
        }
        if (touching != this.onFloor)
            this.player.SendMessage(touching ? "OnCollisionEnter2D" : "OnCollisionExit2D", new Collision2D());
        this.onFloor = touching;

        for (int i = 0; i < 3; i++)
        {
            bool isInside = this.hazards[i] && position.x >= Program.HazardStarts[i] && position.x <= Program.HazardStarts[i] + 1;
            if (isInside)
                this.player.SendMessage(this.inside[i] ? "OnTriggerStay2D" : "OnTriggerEnter2D", this.hazards[i]);
            this.inside[i] = isInside;
        }
    }
}
