using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does the host's part: builds the game's level in code, as the engine would load it from a
/// scene, and plays it from the lines of standard input.
/// </summary>
public static class Program
{
    const string Usage = "Lines: '<seconds> <horizontal> <vertical> [button]' plays, '<object> <method>' taps (e.g. 'Continue Revive').";

    public static void Main()
    {
        Engine.Reset();
        Engine.LevelBuilder = BuildLevel;
        BuildLevel(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Play(line);
            Console.WriteLine(Engine.Find("Score").GetComponent<TextMesh>().text);
            Console.WriteLine(Engine.Find("Coins").GetComponent<TextMesh>().text);
            Console.WriteLine(Engine.Find("GUI").GetComponent<TextMesh>().text);
        }
    }

    /// <summary>Plays a line of input: seconds of flight with the axes and a button held, or a tap on an object.</summary>
    public static void Play(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float seconds = 0, horizontal = 0, vertical = 0;
        if ((words.Length == 3 || words.Length == 4) && Number(words[0], ref seconds) && Number(words[1], ref horizontal) && Number(words[2], ref vertical))
        {
            Engine.Axes["Horizontal"] = horizontal;
            Engine.Axes["Vertical"] = vertical;
            Engine.Buttons.Clear();
            if (words.Length == 4) Engine.Buttons.Add(words[3]);
            Frames(seconds);
            Engine.Buttons.Clear();
        }
        else if (words.Length == 2 && Engine.Find(words[0]) is GameObject target)
            target.SendMessage(words[1]);
        else
            Console.WriteLine(Usage);
    }

    /// <summary>Plays that many seconds in frames of 0.02 s.</summary>
    public static void Frames(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / 0.02f); frame > 0; frame--) Engine.Step(0.02f);
    }

    static bool Number(string word, ref float value) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value);

    /// <summary>Builds the level: camera, background, player, score, GUI, sound, pattern spawner, continue window and lost screen.</summary>
    public static void BuildLevel(int level)
    {
        var camera = new GameObject("Camera") { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 3.75f, 10);
        var cam = camera.AddComponent<Camera>();
        camera.AddComponent<UniversalSettings>().cam = cam;
        camera.AddComponent<SmoothFollow2D>();
        camera.AddComponent<TakeScreenshot>();
        camera.AddComponent<GUIText>();
        camera.AddComponent<FramesPerSecond>();

        var background = new GameObject("Background");
        background.AddComponent<Renderer>();
        background.AddComponent<Animated_uvs>();

        var gui = new GameObject("GUI");
        var guiScript = gui.AddComponent<GUIScript>();
        guiScript.numbersText = gui.AddComponent<TextMesh>();
        guiScript.inGameGUI = Child(gui, "InGameGUI", Vector3.zero);
        guiScript.lostGUI = Child(gui, "LostGUI", Vector3.zero);
        guiScript.lostGUI.SetActive(false);
        guiScript.No_Of_Lives = 1;
        gui.AddComponent<Multiplatform>().cam = cam;

        var sound = new GameObject("Sound");
        sound.AddComponent<AudioSource>();
        var soundScript = sound.AddComponent<SoundScript>();
        soundScript.coinsCollected = new AudioClip();
        soundScript.UdaakuCollision = new AudioClip();
        soundScript.gameOver = new AudioClip();
        sound.AddComponent<DoNotDestroy>();

        var player = new GameObject("Player");
        player.transform.position = new Vector3(-4, 2, 40);
        player.AddComponent<Constraints>().bubbles = Prefab("Bubbles");
        player.AddComponent<Rigidbody>().useGravity = false;
        player.AddComponent<Collider>();
        var control = player.AddComponent<ControlPlayer>();
        control.ouchToBeGenerated = Prefab("Ouch");
        control.FeatherParticles = Prefab("Feathers");
        Serialized(control, "explosion", Prefab("Explosion"));
        control.powerIcons = new[] { Icon("BulletsIcon"), Icon("LifeIcon"), Icon("MagnetIcon"), Icon("ShieldIcon") };

        var score = new GameObject("Score");
        score.AddComponent<TextMesh>();
        var scoreKeeper = score.AddComponent<ScoreKeeper>();
        scoreKeeper.coinTxtMesh = new GameObject("Coins").AddComponent<TextMesh>();
        var levelUp = new GameObject("LevelUp");
        Serialized(scoreKeeper, "levelUp", levelUp.AddComponent<PackedSprite>());
        levelUp.SetActive(false);

        var spawner = new GameObject("Spawner").AddComponent<GeneratePatterns>();
        spawner.transform.position = new Vector3(5, 0, 40);
        spawner.EasyPatternNumbers = new[] { Pattern("EasyA", 0, -0.5f, 6), Pattern("EasyB", -1, -1.5f, -0.5f) };
        spawner.ModeratePatternNumbers = new[] { Pattern("ModerateA", 2, 3, 7) };
        spawner.DifficultPatternNumbers = new[] { Pattern("DifficultA", 5, 1, 0) };

        var continueWindow = new GameObject("Continue");
        continueWindow.AddComponent<ContinueScript>().player = player;
        continueWindow.SetActive(false);
        control.ContinuePrefab = continueWindow;

        var lost = new GameObject("Lost");
        lost.AddComponent<Animation>();
        var social = lost.AddComponent<SocialNetwork>();
        social.thankYou = Child(lost, "ThankYou", Vector3.zero);
        foreach (var field in typeof(SocialNetwork).GetFields())
            if (field.FieldType == typeof(UIButton))
                field.SetValue(social, Child(lost, field.Name, Vector3.zero).AddComponent<UIButton>());
        lost.SetActive(false);
        control.LostPrefab = lost;
    }

    /// <summary>A pattern prefab at the right of the view and the player's depth: three coins, a mystery box and a bird.</summary>
    static GameObject Pattern(string name, float coinY, float boxY, float birdY)
    {
        var pattern = Prefab(name);
        pattern.transform.position = new Vector3(20, 0, 40);
        pattern.AddComponent<PatternGroup>();
        for (int i = 0; i < 3; i++) Child(pattern, "Coin" + i, new Vector3(i * 1.5f, coinY, 0)).AddComponent<Collider>();
        var box = Child(pattern, "MysteryBox", new Vector3(5, boxY, 0));
        box.tag = "mystery";
        box.AddComponent<Collider>();
        var bird = Child(pattern, "Bird", new Vector3(8, birdY, 0));
        bird.AddComponent<Animation>();
        var body = Child(bird, "BirdBody", Vector3.zero);
        body.tag = "bird";
        body.AddComponent<Collider>();
        return pattern;
    }

    static GameObject Icon(string name)
    {
        var icon = Prefab(name);
        icon.AddComponent<PackedSprite>();
        return icon;
    }

    /// <summary>An inactive object that the scripts copy with Instantiate; an empty object stands in for its art.</summary>
    static GameObject Prefab(string name)
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab;
    }

    static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.transform.localPosition = localPosition;
        return child;
    }

    /// <summary>Sets a private field that the engine's scene would fill.</summary>
    static void Serialized(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
