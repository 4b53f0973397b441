using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the game's Unity scene files would hold, built in the plainest form: every object,
/// component and field the scripts expect. Art and sounds are blank placeholders. Also the
/// player's part: taps on buttons and drags on the touch area.
/// </summary>
public static class GameScenes
{
    static bool registered;

    /// <summary>Loads a scene as the engine does at start, and plays its first frame.</summary>
    public static void Load(int buildIndex)
    {
        if (!registered)
        {
            SceneManager.AddScene(0, "Game", BuildGame);
            SceneManager.AddScene(1, "Scene1", BuildScene1);
            registered = true;
        }
        SceneManager.LoadScene(buildIndex);
        SceneManager.LoadPending();
        Engine.Frame();
    }

    public static void Run(int frames)
    {
        for (int i = 0; i < frames && !Engine.quitRequested; i++)
            Engine.Frame();
    }

    /// <summary>Taps the shown, interactable button of that name; the tap takes one frame.</summary>
    public static bool Press(string name)
    {
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
            if (button.gameObject.name == name && button.Press())
            {
                Engine.Frame();
                return true;
            }
        return false;
    }

    /// <summary>Presses the touch area at the craft for one frame, then holds the finger at world x.</summary>
    public static void Drag(float x)
    {
        Transform craft = GameObject.FindGameObjectWithTag("Player").transform;
        Input.mousePosition = Camera.main.WorldToScreenPoint(craft.position);
        Input.mouseHeld = true;
        Engine.Frame();
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(x, craft.position.y, 0));
    }

    static void BuildGame()
    {
        Transform prefabs = Obj("Prefabs").transform;
        prefabs.gameObject.SetActive(false);

        // The craft: ship images at children 0 and 2 to 5, the crash image at child 1.
        GameObject player = Obj("Player", tag: "Player");
        player.AddComponent<playerControlScript>().PlayerSpeed = 2f;
        player.AddComponent<ValuesSettingScript>();
        playerFiring firing = player.AddComponent<playerFiring>();
        player.AddComponent<CircleCollider2D>().radius = 0.3f;
        for (int i = 0; i < 6; i++)
        {
            GameObject image = Obj(i == 1 ? "crash" : "ship" + Math.Max(i, 1), player.transform);
            if (i == 1)
            {
                image.SetActive(false);
                continue;
            }
            Box(image, 0.6f, 0.6f, true);
            image.AddComponent<PlayerChild>();
        }

        // Bullet pools: groups of pattern k, whose pellets are single shots on layer 8.
        int[] pellets = { 3, 10, 8, 7, 11 };
        var pools = new GameObject[5][];
        Transform shots = Obj("Shots").transform;
        for (int k = 0; k < 5; k++)
        {
            pools[k] = new GameObject[6];
            for (int g = 0; g < pools[k].Length; g++)
            {
                GameObject group = Obj("shot" + (k + 1), shots);
                group.SetActive(false);
                BulletInternalAct act = group.AddComponent<BulletInternalAct>();
                typeof(BulletInternalAct).GetField("IsBullet" + (k + 1)).SetValue(act, true);
                for (int p = 0; p < pellets[k]; p++)
                {
                    GameObject pellet = Obj("pellet", group.transform, tag: "bullet");
                    pellet.layer = 8;
                    pellet.AddComponent<bulletScript>();
                    Box(pellet, 0.1f, 0.4f, true);
                }
                pools[k][g] = group;
            }
        }
        firing.BulletCollT1 = pools[0];
        firing.BulletCollT2 = pools[1];
        firing.BulletCollT3 = pools[2];
        firing.BulletCollT4 = pools[3];
        firing.BulletCollT5 = pools[4];

        GameObject cam = MainCamera();
        Box(Obj("sky", cam.transform, 0, 5.5f, "sky"), 8, 1, true);
        Box(Obj("ground", cam.transform, 0, -5.5f, "ground"), 8, 1, true);

        GameObject touch = Obj("TouchArea");
        touch.AddComponent<TouchControlsScript>();
        Box(touch, 6, 3, true);

        GameObject sound = Obj("Sound", tag: "sound");
        soundManager sounds = sound.AddComponent<soundManager>();
        foreach (FieldInfo field in typeof(soundManager).GetFields().Where(f => f.FieldType == typeof(AudioSource)))
        {
            AudioSource source = Obj(field.Name, sound.transform).AddComponent<AudioSource>();
            source.loop = field.Name == "BGMusic";
            field.SetValue(sounds, source);
        }

        // The world: tile sets, a moving tile and a rock as prefabs, a coin, bonus items, clouds.
        GameObject coin = Obj("coin", prefabs, tag: "coin");
        coin.AddComponent<CoinScript>();
        coin.AddComponent<Rigidbody2D>().mass = 16;
        CircleCollider2D coinCollider = coin.AddComponent<CircleCollider2D>();
        coinCollider.radius = 0.2f;
        coinCollider.isTrigger = true;

        tilesInstantiate spawner = Obj("Spawner").AddComponent<tilesInstantiate>();
        spawner.TilesSet = new[]
        {
            TileSet(prefabs, coin, -2.2f, -1.1f, 0, 1.1f, 2.2f),
            TileSet(prefabs, coin, -1.65f, -0.55f, 0.55f, 1.65f),
            TileSet(prefabs, coin, -2.2f, 0, 2.2f),
        };
        GameObject moving = Tile(prefabs, coin, 0, "enemy");
        moving.name = "moving tile";
        moving.AddComponent<tileMovement>();
        GameObject rock = Tile(prefabs, coin, 0, "fire");
        rock.name = "rock";
        rock.AddComponent<FireRockScript>().isFireRock = true;
        GameObject rockArt = Obj("rock art", rock.transform);
        rockArt.AddComponent<FireRockScript>().isRock = true;
        EnemyTileScript rockTile = rock.GetComponent<EnemyTileScript>();
        rockTile.IsRock = true;
        rockTile.RockObj = rockArt;
        spawner.enemies = new[] { moving, rock };
        spawner.BonusItems = new[] { "speed", "2", "3", "4", "5" }.Select(tag =>
        {
            GameObject item = Obj("bonus " + tag, tag: tag);
            item.SetActive(false);
            Box(item, 0.5f, 0.5f, true);
            return item;
        }).ToArray();

        GameObject clouds = Obj("BGAndClouds");
        for (int i = 0; i < 3; i++)
            Obj("cloud", clouds.transform, 3 * i - 3, 2 + i).AddComponent<CloudMovement>();

        BuildGUI(player, clouds);
    }

    static void BuildGUI(GameObject player, GameObject clouds)
    {
        GameObject canvas = Obj("Canvas");
        GameGUIController gui = canvas.AddComponent<GameGUIController>();
        gui.MainBGAndClouds = clouds;
        gui.plyrImgs = new[] { 0, 2, 3, 4, 5 }.Select(i => player.transform.GetChild(i).gameObject).ToArray();

        GameObject play = gui.GamePlayPannel = Panel(canvas, "GamePlay");
        Btn(play, "pause", gui.pause);
        gui.currentScoreText = Txt(play, "score");
        gui.currentCoinsTxt = Txt(play, "coins");

        GameObject paused = gui.pausedpanel = Panel(canvas, "Paused");
        paused.SetActive(false);
        Btn(paused, "resume", gui.Resume);
        Btn(paused, "menu", gui.Menu);

        GameObject over = gui.GameOverPannel = Panel(canvas, "GameOver");
        Num(gui, over, 1);
        gui.shootingSpeedBtn = Num(gui, over, 2);
        gui.ShootingPowerBtn = Num(gui, over, 3);
        Btn(over, "restart", gui.Restart);
        Num(gui, over, 5);
        gui.currentScoreTextGameOver = Txt(over, "score");
        gui.GOTotalCoins = Txt(over, "coins");
        gui.HighScoreText = Txt(over, "high score");
        gui.totalPts = Txt(over, "total points");
        gui.csslTxt = Txt(over, "speed level");
        gui.csplTxt = Txt(over, "power level");
        gui.csslmTxt = Txt(over, "speed price");
        gui.csplmTxt = Txt(over, "power price");

        GameObject menu = gui.MainMenuPannel = Panel(canvas, "MainMenu");
        foreach (int n in new[] { 4, 5, 6, 7, 8, 9, 17 })
            Num(gui, menu, n, n == 8 ? "start" : null);
        Transform soundButton = menu.transform.GetChild(3); // button 7
        gui.soundBtnOn = Obj("sound on", soundButton);
        gui.SoundBtnOff = Obj("sound off", soundButton);
        gui.MMShtngSpdTxt = Txt(menu, "speed level");
        gui.MMShtngPwrTxt = Txt(menu, "power level");
        gui.MMHighScoreTxt = Txt(menu, "high score");
        gui.MMTotalCoinsTxt = Txt(menu, "coins");
        IACP promo = Btn(menu, "promo", null).gameObject.AddComponent<IACP>();
        promo.Icons = Enumerable.Range(1, 3).Select(i => new Sprite { name = "icon " + i }).ToArray();
        promo.Link = Enumerable.Range(1, 3).Select(i => "https://example.com/game" + i).ToArray();

        GameObject exit = gui.exitPannel = Panel(canvas, "Exit");
        Num(gui, exit, 10);
        Num(gui, exit, 11);

        GameObject ships = gui.playerSelPannle = Panel(canvas, "Ships");
        gui.PBtns = Enumerable.Range(12, 5).Select(n => Num(gui, ships, n)).ToArray();
        gui.lock1 = Obj("lock", gui.PBtns[1].transform);
        gui.lock2 = Obj("lock", gui.PBtns[2].transform);
        gui.lock3 = Obj("lock", gui.PBtns[3].transform);
        gui.lock4 = Obj("lock", gui.PBtns[4].transform);
        gui.PSelTotalCoinsTxt = Txt(ships, "coins");
        Num(gui, ships, 18);
        Btn(menu, "ships", () =>
        {
            ships.SetActive(true);
            menu.SetActive(false);
        });
    }

    static void BuildScene1()
    {
        MainCamera();
    }

    static GameObject MainCamera()
    {
        GameObject cam = Obj("Main Camera", tag: "MainCamera");
        cam.transform.position = new Vector3(0, 0, -10);
        CameraSettingRes settings = cam.AddComponent<CameraSettingRes>();
        settings.camera = cam.AddComponent<Camera>();
        settings.orthographicSize = 5;
        settings.aspect = 1.2f;
        return cam;
    }

    static GameObject TileSet(Transform prefabs, GameObject coin, params float[] xs)
    {
        GameObject set = Obj("tile set", prefabs);
        set.AddComponent<TilesDestroy>();
        foreach (float x in xs)
            Tile(set.transform, coin, x, "enemy");
        return set;
    }

    /// <summary>A tile: children 0 the hit points, 1 the blast (hidden), 2 the health bar.</summary>
    static GameObject Tile(Transform parent, GameObject coin, float x, string tag)
    {
        GameObject tile = Obj("tile", parent, x, 0, tag);
        tile.AddComponent<EnemyTileScript>().Coin = coin;
        Box(tile, 1, 0.8f, false);
        Obj("power", tile.transform).AddComponent<TextMesh>();
        Obj("blast", tile.transform).SetActive(false);
        Obj("health bar", tile.transform);
        return tile;
    }

    static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static void Box(GameObject go, float width, float height, bool trigger)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
    }

    static GameObject Panel(GameObject canvas, string name) => Obj(name, canvas.transform);
    static Text Txt(GameObject panel, string name) => Obj(name, panel.transform).AddComponent<Text>();
    static Button Num(GameGUIController gui, GameObject panel, int number, string name = null) =>
        Btn(panel, name ?? number.ToString(), () => gui.OnButtonClick(number));

    static Button Btn(GameObject panel, string name, UnityAction click)
    {
        GameObject go = Obj(name, panel.transform);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (click != null)
            button.onClick.AddListener(click);
        return button;
    }
}
