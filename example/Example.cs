// The engine's data for the game, as ../shared/scenes.md lays it out: the prefabs, the scenes Start
// and Game, and what each button's click runs. Art and sound are blank placeholders. Run reads one
// command of the input, Status prints what the scene shows.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Example
{
    // The layer of the Controller2D collisionMask: the Ground and the wells.
    const int Solid = 8;

    static GameObject musicPrefab;

    // A click runs what the button's OnClick names, and only while the button is active.
    static readonly Dictionary<string, Action> onClick = new Dictionary<string, Action>
    {
        ["StartButton"] = () => GameObject.Find("StartButton").GetComponent<StartButtonC>().Click(),
        ["MusicButton"] = () => GameObject.Find("Music")?.GetComponent<BGMusic>().OnMusicBTClick(),
        ["EscButton"] = () => GameObject.Find("EscButton").GetComponent<Esc>().EscGame(),
        ["Restart"] = () => GameObject.Find("Restart").GetComponent<GameRestart>().Restart(),
    };

    /// <summary>Begins a new run: registers the prefabs and scenes, then loads Start.</summary>
    public static void Boot()
    {
        Engine.Reset();
        foreach (string clip in new[] { "Hit", "Fall", "Jump", "Fire", "PretectiveCover", "Sprint" })
            Resources.Register("Sound/" + clip, new AudioClip(clip));

        GameObject well = Make("Well", "Obstacle", Solid);
        well.AddComponent<WellController>();
        Box(well, .4f, 2.2f);
        Resources.Register("Well", well);

        GameObject bullet = Make("Bullet");
        bullet.AddComponent<Bullet>();
        Controller(bullet);
        Box(bullet, .1f, .1f, true);
        Resources.Register("Bullet", bullet);

        Resources.Register("Boom", Make("Boom"));

        GameObject enemy = Make("Enemy", "Enemy");
        enemy.AddComponent<Enemy>();
        Box(enemy, .3f, .3f, true);
        Make("EnemyImage", parent: enemy.transform);
        Resources.Register("Enemy", enemy);

        foreach (string name in new[] { "ATReward", "DFReward", "SPReward" })
        {
            GameObject reward = Make(name, "Reward");
            reward.AddComponent<Reward>();
            reward.AddComponent<AudioSource>();
            Box(reward, .3f, .3f, true);
            Resources.Register(name, reward);
        }
        for (int i = 1; i <= 5; i++)
        {
            GameObject cround = Make("Cround" + i);
            cround.AddComponent<CroundC>();
            Resources.Register("Cround/Cround" + i, cround);
        }
        Resources.Register("Player", Player());

        musicPrefab = new GameObject("Music") { tag = "Music" };
        musicPrefab.AddComponent<BGMusic>();
        musicPrefab.AddComponent<AudioSource>();
        Resources.Register("Music", musicPrefab);

        Engine.AddScene("Start", BuildStart);
        Engine.AddScene("Game", BuildGame);
        Engine.Load("Start");
    }

    static void BuildStart()
    {
        Text("StartScore", "").AddComponent<StartManager>();
        GameObject start = UiImage("StartButton");
        start.AddComponent<StartButtonC>();
        start.AddComponent<AudioSource>();
        UiImage("MusicButton").AddComponent<MusicText>().objPrefabInstantSource = musicPrefab;
        UiImage("EscButton").AddComponent<Esc>();
    }

    static void BuildGame()
    {
        Player();
        Box(Make("Ground", layer: Solid, y: -2), 8, .6f);
        new GameObject("BulletManager");
        new GameObject("ObstacleManager").AddComponent<ObstacleManager>();
        new GameObject("CroundManager").AddComponent<CroundManager>();
        new GameObject("EnemyManager").AddComponent<EnemyManager>();
        new GameObject("RewardManager").AddComponent<RewardManager>();
        new GameObject("SkillIcon").AddComponent<SkillIcon>();
        Text("Score", "分数:0").AddComponent<Score>();
        GameObject restart = UiImage("Restart");
        restart.AddComponent<GameRestart>();
        restart.AddComponent<AudioSource>();
        Text("AttackText", "D: attack").AddComponent<FunctionTextControl>();
        Text("DefenseText", "F: defense").AddComponent<FunctionTextControl>();
        Text("SprintText", "G: sprint").AddComponent<FunctionTextControl>();
        foreach (string icon in new[] { "AttackIcon", "DefenseIcon", "SprintIcon" })
            UiImage(icon);
    }

    static GameObject Player()
    {
        GameObject player = Make("Player", "Player", x: -1);
        Player script = player.AddComponent<Player>();
        script.jumpHeight = .25f;
        script.timeToJumpApex = .25f;
        // A serialized private field, set as the engine sets it.
        typeof(Player).GetField("rotateSpeed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, 5f);
        Controller(player);
        Box(player, .2f, .2f);
        player.AddComponent<AudioSource>();
        Make("PlayerImage", parent: player.transform);
        GameObject cover = Make("ProtectiveCover", parent: player.transform);
        cover.AddComponent<ProtectiveCoverC>();
        Box(cover, .5f, .5f, true);
        return player;
    }

    /// <summary>An object with a blank sprite.</summary>
    static GameObject Make(string name, string tag = "Untagged", int layer = 0, Transform parent = null, float x = 0, float y = 0)
    {
        GameObject go = new GameObject(name) { tag = tag, layer = layer };
        go.transform.SetParent(parent);
        go.transform.position = new Vector3(x, y, 0);
        go.AddComponent<SpriteRenderer>();
        return go;
    }

    static void Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static void Controller(GameObject go)
    {
        Controller2D controller = go.AddComponent<Controller2D>();
        controller.collisionMask = 1 << Solid;
        controller.horizontalRayCount = 4;
        controller.verticalRayCount = 4;
    }

    static GameObject Text(string name, string text)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Text>().text = text;
        return go;
    }

    static GameObject UiImage(string name)
    {
        GameObject go = new GameObject(name);
        go.AddComponent<Image>();
        return go;
    }

    /// <summary>
    /// One command: space, d, f, g or r (that key is down in the next frame, which then runs),
    /// wait N (N frames with no key) or click NAME (a frame in which that button is clicked).
    /// </summary>
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out int frames))
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }
        else if (words[0] == "click" && words.Length == 2)
        {
            Engine.Frame(() =>
            {
                if (GameObject.Find(words[1]) != null && onClick.TryGetValue(words[1], out Action click))
                {
                    try
                    {
                        click();
                    }
                    catch (Exception e)
                    {
                        // As in Unity, an exception in a click is logged and the game goes on.
                        Console.Error.WriteLine(e);
                    }
                }
            });
        }
        else if (words.Length == 1 && new[] { "space", "d", "f", "g", "r" }.Contains(words[0]))
        {
            Engine.Frame(Enum.Parse<KeyCode>(words[0], true));
        }
        else
        {
            Console.Error.WriteLine("unknown command: " + line);
        }
    }

    /// <summary>The scene, the game time, the Player's position, each active Text and each enabled Image.</summary>
    public static string Status()
    {
        List<string> parts = new List<string> { $"{Engine.Scene} t={Time.time:F2}" };
        GameObject player = GameObject.Find("Player");
        if (player != null) parts.Add("Player " + (Vector2)player.transform.position);
        parts.AddRange(Object.FindObjectsOfType<Text>().Where(t => t.enabled).Select(t => t.name + ": " + t.text));
        string images = string.Join(" ", Object.FindObjectsOfType<Image>().Where(i => i.enabled).Select(i => i.name));
        if (images != "") parts.Add("images: " + images);
        return string.Join(" | ", parts);
    }
}
