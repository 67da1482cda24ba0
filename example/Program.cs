// Plays Unity's part: builds the scene, runs the frames and turns typed lines into input.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.XR;

public static class Program
{
    /// <summary>
    /// Runs Start once so the scene exists and is awake. Then it applies each line from standard
    /// input and prints one status line, stopping when ReadLine gives null at end of input.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Input(line);
            Console.WriteLine(Status());
        }
    }

    /// <summary>
    /// Registers each scene's build function by key, so running Start again, as every test does,
    /// overwrites rather than throwing; the "menu" scene builds nothing, so Status shows only its
    /// name there.
    /// </summary>
    public static void Start()
    {
        SceneManager.builds["game"] = Game;
        SceneManager.builds["menu"] = () => { };
        SceneManager.LoadScene("game");
        // The load happens at the end of the first frame; the scene wakes in the second.
        PlayerLoop.RunFrame(0.1f);
        PlayerLoop.RunFrame(0.1f);
    }

    /// <summary>
    /// The first word picks a command; any other first word names an object, and the second word is
    /// the message sent to it. The line needs at least one word. Afterwards it runs 0.1 s frames,
    /// one unless "wait" set another count.
    /// </summary>
    public static void Input(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var range = ShootingRangeController.Instance;
        var frames = 1;
        switch (words[0])
        {
            case "play":
                // Parsing ignores case, so "touch" gives Touch; an unknown name makes Enum.Parse
                // throw.
                ManagementControl.Instance.typeManagementControl = Enum.Parse<TypeOfManagementControl>(words[1], true);
                TALDEVEX_Select.Instance.LoadGame();
                break;
            case "aim":
                // Stands come in creation order, since children filters PlayerLoop.objects; the
                // camera turns to the stand's first active child, and First throws if there is
                // none.
                var stand = range.targetParent.children[int.Parse(words[1])];
                range.playerCam.transform.LookAt(stand.children.First(t => t.gameObject.activeSelf));
                break;
            case "wait":
                // Seconds become 0.1 s frames: "wait 1.2" runs 12 frames and "wait 180" runs 1800.
                frames = (int)MathF.Round(float.Parse(words[1]) * 10);
                break;
            default:
                // A third word goes out as an int if it parses, else as a bool, else as the text:
                // "AddScore 50" sends 50, "OnPress true" sends true, and a two-word line sends
                // null.
                object arg = words.Length < 3 ? null : int.TryParse(words[2], out int i) ? i : bool.TryParse(words[2], out bool b) ? b : words[2];
                GameObject.Find(words[0])?.SendMessage(words[1], arg, SendMessageOptions.DontRequireReceiver);
                break;
        }
        for (int f = 0; f < frames; f++)
            PlayerLoop.RunFrame(0.1f);
    }

    /// <summary>
    /// Outside the game scene only the scene name is given. The Instance fields read here are set
    /// in Awake, so the game scene must have woken; tests match the " | " sections as substrings.
    /// </summary>
    public static string Status()
    {
        if (SceneManager.GetActiveScene().name != "game")
            return "scene " + SceneManager.GetActiveScene().name;
        var select = TALDEVEX_Select.Instance;
        var game = TALDEVEX_Game.Instance;
        var range = ShootingRangeController.Instance;
        // Lists only objects active in the hierarchy, so an item is left out when it or its
        // container is off.
        var shown = new[] { select.selectContainer, select.controlContainer, select.gameContainer, select.endGameContainer, ManagementControl.Instance.cardboardCanvas, ManagementControl.Instance.cardboardMoveButton }
            .Concat(select.items).Concat(game.gameItems).Where(g => g.activeInHierarchy).Select(g => g.name);
        return $"{game.gameState} stage {select.stage} | {string.Join(" ", shown)} | timer {range.timerUI.text} score {range.scoreUI.text} targets {range.targetParent.children.Count} ammo {Game3DScript.Instance.ammo}"
            + $" | end '{game.scoreLabel.text}' best {BestScore.Instance.bestScoreLabel.text} current {BestScore.Instance.currentScoreLabels[0].text} '{LoadingScreen.Instance.label.text}'"
            + $" | currency {PlayerPrefs.GetInt("Currency")} banner {AdMob.Instance.bannerShown} xr '{XRSettings.loadedDeviceName}' music {SoundPlayer.Instance.loopSources[0].isPlaying} time {Time.timeScale}";
    }

    /// <summary>
    /// Builds the game scene and fills each controller's public fields. Creation order is
    /// PlayerLoop order, so Awake and Update run in this order every frame.
    /// </summary>
    public static void Game()
    {
        var ui = New("ui").transform;
        var select = Add<TALDEVEX_Select>("select");
        var choice = (select.selectContainer = New("selectContainer", ui)).transform;
        select.controlContainer = New("controlContainer", choice, false);
        var screen = (select.gameContainer = New("gameContainer", ui)).transform;
        var end = (select.endGameContainer = New("endGameContainer", ui)).transform;
        select.items = new[] { "pistol", "rifle", "shotgun", "disc", "bottle" }.Select(n => New(n, choice, false)).ToArray();
        select.stages = new[] { New("weaponStage", choice), New("targetStage", choice) };
        // One entry per stage; the values 0 to 2 and 3 to 4 are the positions of the weapons and
        // of the targets in items.
        select.levelIndex = new[] { 0, 3 };
        select.prevIndex = new int[2];
        select.minIndex = new[] { 0, 3 };
        select.maxIndex = new[] { 2, 4 };

        var cam = New("playerCam");
        cam.transform.localPosition = new Vector3(0, 1.7f, 0);
        var weapons = New("weapons", cam.transform);
        Add<Weapon>("fire", weapons.transform);

        var game = Add<TALDEVEX_Game>("game");
        game.gameItems = select.items.Take(3).Select(i => New(i.name + "Model", weapons.transform, false)).ToArray();
        game.scoreLabel = Add<UILabel>("scoreLabel", end);
        game.timeToStart = 2;

        var range = Add<ShootingRangeController>("range");
        range.playerCam = cam;
        range.scoreUI = Add<Text>("score", screen);
        range.timerUI = Add<Text>("timer", screen);
        // Indexed like the weapon items: the rifle, index 1, gets 4 targets.
        range.scoreHitWeapon = new[] { 10, 5, 20 };
        range.maxTargets = new[] { 3, 4, 5 };
        // The Stand function is the prefab; this constructor keeps it out of PlayerLoop.objects,
        // and each Instantiate calls Stand again.
        range.targetPrefab = new GameObject(Stand);
        range.targetParent = New("targets").transform;
        range.targetParent.localPosition = new Vector3(0, 1, 15);
        range.radiusTargets = 5;
        range.weaponsObj = weapons;

        var control = Add<ManagementControl>("control");
        control.cardboardCanvas = New("cardboardCanvas", ui, false);
        control.cardboardMoveButton = New("cardboardMoveButton", ui, false);

        var best = Add<BestScore>("best");
        best.bestScoreLabel = Add<UILabel>("bestLabel", end);
        best.currentScoreLabels = new[] { Add<UILabel>("currentLabel", end) };

        var music = Add<AudioSource>("music");
        music.clip = new AudioClip { name = "music" };
        music.Play();
        Add<SoundPlayer>("sound").loopSources = new[] { music };

        var shooting = Add<Game3DScript>("shooting");
        shooting.maxAmmo = new[] { 6, 30, 8 };
        shooting.damage = 1;

        Add<RewardedVideoController>("rewards").itemRewardMultipliers = new[] { 2, 1, 3 };

        var loading = Add<LoadingScreen>("loading");
        loading.screen = New("loadingScreen", ui, false);
        loading.label = Add<UILabel>("loadingLabel", loading.screen.transform);

        Add<AdMob>("admob");
    }

    // The target prefab.
    static GameObject Stand()
    {
        // Each target gets a 0.5-radius SphereCollider, the only kind the Raycast stub tests, so
        // shots can hit it.
        var stand = Add<TargetsObjects>("stand");
        stand.targets = new[] { "disc", "bottle" }.Select(n => Add<Target>(n, stand.transform)).ToArray();
        foreach (var target in stand.targets)
            target.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
        return stand.gameObject;
    }

    /// <summary>
    /// The name constructor registers every object made here in PlayerLoop.objects; a null parent
    /// leaves it at the root.
    /// </summary>
    static GameObject New(string name, Transform parent = null, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null) where T : Component, new() => New(name, parent).AddComponent<T>();
}
