// The start: does the host's part that Unity does for the game's scripts. It builds the two scenes
// in code with the values the inspector would hold, loads "MainMenu" and runs the frame loop
// from commands typed one a line on standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Every button the press command can reach, with its handler. Names repeat: Restart and Menu
    /// sit on both the pause and game-over panels. The list is static and only grows, so rebuilt
    /// scenes add more entries. The press lookup skips entries whose object is null or not active
    /// in the hierarchy, so only a button now on screen answers.
    /// </summary>
    static readonly List<(string name, GameObject button, Action click)> buttons = new List<(string, GameObject, Action)>();
    /// <summary>
    /// The volume sliders under the names the slide command uses. Rebuilding the menu overwrites
    /// both keys, so they always point at the latest menu's sliders.
    /// </summary>
    static readonly Dictionary<string, Slider> sliders = new Dictionary<string, Slider>();

    /// <summary>
    /// Runs the start-up, then one command per input line until quit is set or ReadLine returns
    /// null at the end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null) Do(line);
    }

    /// <summary>
    /// The builders are registered before the first scene starts, under the names the scenes are
    /// loaded by. The extra frame runs the menu once before any command arrives.
    /// </summary>
    public static void Start()
    {
        Host.Register("MainMenu", BuildMainMenu);
        Host.Register("MainScene", BuildMainScene);
        Host.Start("MainMenu");
        Host.Frame();
    }

    public static void Do(string line)
    {
        // Dropping empty entries means a blank line does nothing and extra spaces between words
        // don't count.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "wait":
                    // Seconds become frames: divide by Host.step and round, with ties going to the
                    // even number. If the step were 0.02, "wait 0.25" gives 12.5 and runs 12
                    // frames. Very small or negative waits run none, and the loop stops early once
                    // quit is set.
                    for (var frames = Math.Round(Number(words[1]) / Host.step); frames > 0 && !Host.quit; frames--) Host.Frame();
                    break;
                case "press":
                    // A name with no active match gives the default tuple, whose click is null.
                    // The handler is called at once, with no frame run.
                    var (_, _, click) = buttons.FirstOrDefault(b => b.name == words[1] && b.button != null && b.button.activeInHierarchy);
                    if (click == null) Console.WriteLine($"no button {words[1]} on screen");
                    else click();
                    break;
                case "click":
                    // The world point (z = 0) goes through the main camera to screen space. Then
                    // the mouse is marked down and one frame runs.
                    Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(Number(words[1]), Number(words[2])));
                    Input.mouseButton = true;
                    Host.Frame();
                    break;
                // Only escape is handled, so any other key fails the guard and reaches the default
                // message. A bare "key" throws on words[1] and is caught below.
                case "key" when words[1] == "escape":
                    Input.key = KeyCode.Escape;
                    Host.Frame();
                    break;
                // The guard both finds the slider and checks it against null, so an unknown name
                // falls to the default message. No frame runs after the value is set.
                case "slide" when sliders.TryGetValue(words[1], out var slider) && slider != null:
                    slider.value = Number(words[2]);
                    break;
                case "look":
                    Look();
                    break;
                default:
                    Console.WriteLine($"wrong command: {line}");
                    break;
            }
        }
        catch (Exception e)
        {
            // Any failure in a command is printed with its message, so one bad line never stops
            // the loop. Examples are a missing word (index out of range) and text that isn't a
            // number.
            Console.WriteLine($"wrong command: {line} ({e.Message})");
        }
    }

    /// <summary>
    /// Invariant culture makes "0.25" parse with a dot on any machine locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>
    /// At most two decimals, with trailing zeros dropped: 5.833 prints "5.83", 10 prints "10" and
    /// 0.5 prints "0.5". The tests match against exactly this text.
    /// </summary>
    static string Text(float number) => number.ToString("0.##", CultureInfo.InvariantCulture);

    // What the screen shows: each active object with its labels, sliders, images and playing sounds.
    static void Look()
    {
        Console.WriteLine($"scene: {Host.scene}");
        // Children of an inactive panel count as inactive in the hierarchy, so they are left out.
        // Components print in the order GetComponents returns them. An image with no sprite prints
        // "[]", sounds print only while playing, and any other component adds nothing. A typical
        // line is "MusicSlider (6, 1) 0.5/1".
        foreach (var o in Host.objects.Where(o => o.activeInHierarchy))
            Console.WriteLine($"{o.name} ({Text(o.transform.position.x)}, {Text(o.transform.position.y)})" + string.Concat(o.GetComponents<Component>().Select(c => c switch
            {
                TextMeshProUGUI label => $" \"{label.text}\"",
                Slider bar => $" {Text(bar.value)}/{Text(bar.maxValue)}",
                Image image => $" [{image.sprite?.name}]",
                AudioSource source when source.isPlaying => $" ♪{source.clip.name} {Text(source.volume)}",
                _ => ""
            })));
    }

    static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null, bool active = true)
    {
        var o = new GameObject(name);
        // Only x and y are given, so every object built here sits at z = 0.
        o.transform.position = new Vector3(x, y);
        o.transform.parent = parent?.transform;
        // Objects built with active false start hidden; the panels use this.
        o.SetActive(active);
        return o;
    }

    // Sets serialized fields by name, as the inspector does.
    public static T Set<T>(T target, params object[] namesAndValues)
    {
        // Pairs are read two at a time: a field name, then its value. The lookup covers public and
        // private instance fields of the runtime type. Private fields declared on a base class are
        // not found. An unknown name makes GetField return null, so SetValue throws. An odd count
        // throws at the last name, and a value of the wrong type also throws.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        return target;
    }

    static T Add<T>(GameObject o, params object[] namesAndValues) where T : Component, new() => Set(o.AddComponent<T>(), namesAndValues);

    /// <summary>
    /// The button is a child of its panel, so it is active only while the panel is. The object
    /// carries no components; press calls the handler directly.
    /// </summary>
    static void Button(string name, GameObject panel, Action click) => buttons.Add((name, Obj(name, parent: panel), click));

    static Camera MainCamera()
    {
        var o = Obj("Main Camera");
        // Camera.main finds the camera by this tag, and the click command relies on it.
        o.tag = "MainCamera";
        // z = -10 puts the camera in front of the z = 0 plane where everything else sits.
        o.transform.position = new Vector3(0, 0, -10);
        return o.AddComponent<Camera>();
    }

    /// <summary>
    /// The clip takes the sound's name, so Look shows it after ♪.
    /// </summary>
    static SoundData Sound(string name, float length, float volume) => new SoundData { soundName = name, audioClip = new AudioClip { name = name, length = length }, volume = volume };

    /// <summary>
    /// Each group holds one sound, 1 s long at full volume.
    /// </summary>
    static SoundGroup Group(string name) => new SoundGroup { groupName = name, sounds = new List<SoundData> { Sound(name, 1, 1) } };

    static DialogueLine Line(string speaker, string text) => new DialogueLine { speaker = speaker, text = text };

    static void BuildMainMenu()
    {
        MainCamera();
        var audioObject = Obj("AudioManager");
        var audio = audioObject.AddComponent<AudioManager>();
        audio.musicSource = audioObject.AddComponent<AudioSource>();
        // The array's length comes from AudioManager itself; each slot gets its own source here.
        for (int i = 0; i < audio.sfxSources.Length; i++) audio.sfxSources[i] = audioObject.AddComponent<AudioSource>();
        audio.dataLeakSource = audioObject.AddComponent<AudioSource>();
        audio.menuMusic = Sound("Menu", 60, 0.7f);
        audio.gameMusic1 = Sound("Game1", 90, 0.7f);
        audio.gameMusic2 = Sound("Game2", 90, 0.7f);
        audio.hit = Group("Hit");
        audio.dataLeakSpawn = Group("Leak");
        audio.shot = Group("Shot");
        audio.playerDamaged = Group("Damage");
        audio.uiPress = Group("Click");

        var menuObject = Obj("MainMenu");
        var menu = menuObject.AddComponent<MainMenu>();
        var panel = Obj("TutorialPanel", 0, -3, active: false);
        // The texts and the continue indicator are children of the inactive panel, so none of them
        // shows until the panel does. In the tests, 0.2 s at this typing speed shows the first six
        // characters of a line.
        Add<DialogueManager>(menuObject, "typingSpeed", 0.03f, "tutorialUI", panel,
            "bossText", Add<TextMeshProUGUI>(Obj("BossText", -4, -3, panel)),
            "nerdosaurText", Add<TextMeshProUGUI>(Obj("NerdosaurText", 4, -3, panel)),
            "continueIndicator", Obj("ContinueIndicator", 7, -4, panel),
            "dialogueData", new DialogueData
            {
                dialogueName = "Tutorial",
                lines = new List<DialogueLine>
                {
                    Line("Boss", "Нердозавр, нерды идут на нашу базу!"),
                    Line("Player", "Что мне делать, босс?"),
                    Line("Boss", "Башня сама стреляет по нердам. Кликай по утечкам данных: каждая даёт залп."),
                    Line("Boss", "После каждой волны выбирай улучшение. Дойдут нерды до базы, и она падёт."),
                    Line("Player", "Понял. Esc ставит игру на паузу.")
                }
            });
        // The handlers are bound to this scene's MainMenu instance.
        Button("Play", menuObject, menu.OnPlayButtonClick);
        Button("Tutorial", menuObject, menu.OnTutorialButtonClick);
        Button("Quit", menuObject, menu.OnQuitButtonClick);

        var settingsObject = Obj("Settings", 6);
        var music = Add<Slider>(Obj("MusicSlider", 6, 1, settingsObject));
        var sfx = Add<Slider>(Obj("SfxSlider", 6, -1, settingsObject));
        var settings = Add<SettingsManager>(settingsObject, "musicSlider", music, "sfxSlider", sfx);
        // The listeners discard the new value, so SettingsManager must read its sliders itself.
        music.onValueChanged.AddListener(_ => settings.OnMusicVolumeChanged());
        sfx.onValueChanged.AddListener(_ => settings.OnSFXVolumeChanged());
        sliders["music"] = music;
        sliders["sfx"] = sfx;
    }

    static GameObject Nerd(string name, float maxHealth, float damage, float armorCoef, float moveSpeed)
    {
        // The template is made once through Host.Prefab, and the wave manager receives it. The
        // nerds that appear in the tests are named with "(Clone)". Stats here: health, damage,
        // armor coefficient and move speed. The health bar slider sits on the nerd itself, which
        // is why Look shows "10/10" beside a base nerd.
        var nerd = Host.Prefab(Obj(name));
        nerd.tag = "Enemy";
        Add<Enemy>(nerd, "maxHealth", maxHealth, "damage", damage, "armorCoef", armorCoef, "moveSpeed", moveSpeed);
        Add<EnemyHealth>(nerd, "healthBar", Add<HealthBar>(nerd, "slider", Add<Slider>(nerd)), "animator", Add<Animator>(nerd));
        Add<PathFollower>(nerd);
        Add<BaseReachDetector>(nerd);
        Add<CircleCollider2D>(nerd, "radius", 0.4f);
        return nerd;
    }

    /// <summary>
    /// The arguments are flat time/value pairs. Curve(1, 4, 5, 10) gives keys (1, 4) and (5, 10).
    /// An odd trailing number is dropped by the integer division.
    /// </summary>
    static AnimationCurve Curve(params float[] timesAndValues) =>
        new AnimationCurve(Enumerable.Range(0, timesAndValues.Length / 2).Select(i => new Keyframe(timesAndValues[2 * i], timesAndValues[2 * i + 1])).ToArray());

    /// <summary>
    /// The icon sprite takes the stat type's name, so slots and bar items print as "[Damage]" and
    /// the like; the tests read offers from those names.
    /// </summary>
    static UpgradeData Upgrade(string name, string description, string statType, float value, int maxStacks) =>
        new UpgradeData { upgradeName = name, upgradeDescription = description, upgradeIcon = new Sprite { name = statType }, statType = statType, value = value, maxStacks = maxStacks };

    static void BuildMainScene()
    {
        var camera = MainCamera();
        var waveText = Obj("WaveText", 0, 4.5f);
        Add<WaveText>(waveText, "text", Add<TextMeshProUGUI>(waveText));

        var projectile = Host.Prefab(Obj("Projectile"));
        Add<Projectile>(projectile);
        Add<CircleCollider2D>(projectile, "radius", 0.2f);
        // The range circle is centred on the base at x = -7. Its list starts empty and is shared
        // by the wave manager and the leak manager.
        var range = Obj("Range", -7);
        var enemies = Add<EnemiesInRange>(range, "enemiesInRange", new List<GameObject>());
        Add<CircleCollider2D>(range, "radius", 20f);
        var tower = Obj("Base", -7);
        tower.tag = "Player";
        Add<CircleCollider2D>(tower);
        var stats = tower.AddComponent<PlayerStats>();
        // The health bar is its own object at (-6, 4.5), not a child of the base; the tests parse
        // its "value/max" text.
        var healthBar = Obj("HealthBar", -6, 4.5f);
        Add<PlayerHealth>(tower, "playerStats", stats, "healthBar", Add<HealthBar>(healthBar, "slider", Add<Slider>(healthBar)));
        Add<AttackComponent>(tower, "attackRangeObject", range, "projectilePrefab", projectile, "playerStats", stats);

        // The curves are read by wave number. At the keys, wave 1 gives 4 enemies with health and
        // damage ×1, and wave 5 gives 10 enemies, health ×4 and damage ×3. The armor curve has one
        // key, so it reads 1. Enemies spawn 1.5 s apart.
        var waveData = new WaveData
        {
            EnemyCountCurve = Curve(1, 4, 5, 10, 30, 40, 100, 100),
            HealthMultiplierCurve = Curve(1, 1, 5, 4, 100, 80),
            DamageMultiplierCurve = Curve(1, 1, 5, 3, 100, 30),
            ArmorCoefMultiplierCurve = Curve(1, 1),
            spawnInterval = 1.5f
        };
        var waves = Obj("WaveManager");
        // Both paths end at the base, (-7, 0). Wave 6 in the tests uses the bottom portal, and its
        // nerd appears near (0, -6).
        var waveManager = Add<WaveManager>(waves, "enemiesInRange", enemies, "bottomSpawnPoint", new Vector2(0, -6),
            "waveGeneratorComponent", Add<WaveGenerator>(waves, "waveData", waveData),
            "topPathData", new PathData { pathName = "Top", wayPoints = new[] { new Vector3(0, 3), new Vector3(-4, 3), new Vector3(-7, 0) } },
            "bottomPathData", new PathData { pathName = "Bottom", wayPoints = new[] { new Vector3(0, -3), new Vector3(-4, -3), new Vector3(-7, 0) } },
            "baseNerdPrefab", Nerd("BaseNerd", 10, 10, 0.8f, 2),
            "bigNerdPrefab", Nerd("BigNerd", 30, 25, 0.5f, 1.2f));

        var leak = Host.Prefab(Obj("DataLeak"));
        leak.tag = "DataLeak";
        leak.layer = LayerMask.NameToLayer("DataLeak");
        Add<DataLeakComponent>(leak);
        Add<CircleCollider2D>(leak);
        var leaks = Obj("DataLeaks");
        // The leak volley fires 3 projectiles of 5 damage, with a 4 s spawn interval. The click
        // test expects exactly 3 new projectiles.
        var leakStats = Add<DataLeakStats>(leaks, "projectilePrefab", projectile, "baseSpawnInterval", 4f, "baseProjectileCount", 3, "baseProjectileDamage", 5f);
        Add<DataLeakManager>(leaks, "dataLeakStats", leakStats, "enemiesInRange", enemies);
        var spawner = Add<DataLeakSpawner>(leaks, "mainCamera", camera, "dataLeakStats", leakStats, "dataLeakPrefab", leak);

        var upgrades = Obj("UpgradeManager");
        var panel = Obj("UpgradePanel", active: false);
        var slots = new UpgradeSlot[3];
        for (int i = 0; i < slots.Length; i++)
        {
            // The slots sit at x = -4, 0 and 4, and each one is its own icon.
            var slot = Obj($"Upgrade{i + 1}", 4 * i - 4, 0, panel);
            slot.AddComponent<Image>();
            slots[i] = Add<UpgradeSlot>(slot, "icon", slot, "nameText", Add<TextMeshProUGUI>(slot), "descriptionText", Add<TextMeshProUGUI>(slot));
            // The slots are registered under their object names, Upgrade1 to Upgrade3. They skip
            // Button() because they have their own object, so a press works only while the upgrade
            // panel is active.
            buttons.Add((slot.name, slot, slots[i].OnButtonClick));
        }
        var bar = Obj("UpgradesBar", 0, -4.5f);
        var items = new List<GameObject>();
        for (int i = 0; i < 7; i++)
        {
            // Seven hidden bar items, at x = -3 to 3. After the first choice the tests see Item1
            // showing the icon and the stack count.
            var item = Obj($"Item{i + 1}", i - 3, -4.5f, bar, false);
            item.AddComponent<Image>();
            Add<UpgradeItem>(item, "icon", item, "count", Add<TextMeshProUGUI>(item));
            items.Add(item);
        }
        var upgradeUI = Add<UpgradeUI>(upgrades, "upgradePanel", panel, "upgradeSlots", slots);
        var upgradeManager = Add<UpgradeManager>(upgrades, "playerStats", stats, "dataLeakStats", leakStats,
            "playerUpgradesUI", Add<PlayerUpgradesUI>(bar, "upgradeItems", items));
        // The stat names must be the strings PlayerStats.ApplyUpgrade and
        // DataLeakStats.UpgradeStats accept; RuleTests checks all seven.
        upgradeManager.allUpgrades = new List<UpgradeData>
        {
            Upgrade("Броня", "+20% здоровья базы", "Health", 0.2f, 0),
            Upgrade("Урон", "+25% урона башни", "Damage", 0.25f, 5),
            Upgrade("Скорострельность", "Башня стреляет на 10% чаще", "FireRate", 0.1f, 4),
            Upgrade("Быстрые снаряды", "+20% скорости снарядов", "ProjectileSpeed", 0.2f, 3),
            Upgrade("Мощная утечка", "+50% урона залпа утечки", "DataLeakProjectileDamage", 0.5f, 3),
            Upgrade("Частые утечки", "Утечки на 10% чаще", "DataLeakSpawnInterval", 0.1f, 3),
            Upgrade("Большой залп", "+1 снаряд в залпе утечки", "DataLeakProjectileCount", 1, 3)
        };

        var pause = Obj("PausePanel", active: false);
        Add<TextMeshProUGUI>(pause, "text", "Пауза");
        var pauseUI = pause.AddComponent<PauseUI>();
        Button("Continue", pause, pauseUI.OnContinueButtonClick);
        Button("Restart", pause, pauseUI.OnRestartButtonClick);
        Button("Menu", pause, pauseUI.OnQuitButtonClick);
        var gameOver = Obj("GameOverPanel", active: false);
        Add<TextMeshProUGUI>(gameOver, "text", "Игра окончена");
        var gameOverUI = gameOver.AddComponent<GameOverUI>();
        Button("Restart", gameOver, gameOverUI.OnRestartButtonClick);
        Button("Menu", gameOver, gameOverUI.OnBackToMenuButtonClick);

        // GameManager is built last because it takes the wave, upgrade, game-over and pause parts.
        // The pause UI and the leak spawner receive it afterwards through Set.
        var gameManager = Add<GameManager>(Obj("GameManager"), "waveManager", waveManager, "upgradeManager", upgradeManager,
            "upgradeUI", upgradeUI, "gameOverUI", gameOverUI, "pauseUI", pauseUI);
        Set(pauseUI, "gameManager", gameManager);
        Set(spawner, "gameManager", gameManager);
    }
}
