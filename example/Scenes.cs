using SWS;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scenes, built in code with the objects, tags, components and field values that their
/// scripts look up, and registered in build order. An object is named after the field that holds
/// it, a script's own object after its class; dialogs and panels start hidden.
/// </summary>
public static class Scenes
{
    static Scenes()
    {
        Engine.Register("MainMenu", MainMenuScene);
        Engine.Register("Level Selection", LevelSelectionScene);
        Engine.Register("GamePlay", GamePlayScene);
        for (int n = 1; n <= 20; n++)
            Engine.Register("Level" + n, SmashScene);
    }

    public static void Load(string scene)
    {
        Engine.Load(scene);
    }

    static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.SetParent(parent?.transform);
        o.SetActive(active);
        return o;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        return Go(name, parent, false);
    }

    static Text Label(string name, GameObject parent)
    {
        return Go(name, parent).AddComponent<Text>();
    }

    static GameObject At(GameObject o, float x, float z)
    {
        o.transform.position = new Vector3(x, 0, z);
        return o;
    }

    static GameObject Trigger(GameObject o)
    {
        o.AddComponent<Collider>().isTrigger = true;
        return o;
    }

    static GameObject MainCamera()
    {
        GameObject camera = Go("Main Camera", tag: "MainCamera");
        camera.AddComponent<Camera>();
        return camera;
    }

    static Controls Controls(GameObject horse, GameObject[] dinausarslist)
    {
        Controls controls = Go("Controls").AddComponent<Controls>();
        controls.gameObject.AddComponent<AudioSource>();
        controls.horse = horse;
        controls.dinausarslist = dinausarslist;
        controls.speed = 10;
        controls.back_speed = 5;
        controls.rotate_angle = 90;
        controls.rotation_speed = 2;
        controls.run = new AudioClip("run");
        return controls;
    }

    static void MainMenuScene()
    {
        MainCamera();
        MainMenu menu = Go("mainMenuScript").AddComponent<MainMenu>();
        menu.soundOnButton = Hidden("soundOnButton");
        menu.soundOffButton = Hidden("soundOffButton");
        menu.exitDialog = Hidden("exitDialog");
        menu.click = new AudioClip("click");
        menu.Loading = Hidden("Loading");
        menu.SplashUI = Hidden("SplashUI");
        menu.Splashscriptcontroller = Hidden("Splashscriptcontroller");
        menu.mainMenuPanel = Go("mainMenuPanel");
        menu.vehicleSelectionPanel = Hidden("vehicleSelectionPanel");
        menu.mainMenuScript = menu.gameObject;
        menu.levelSelectionScript = Hidden("levelSelectionScript");
        menu.vehicleSelectionScript = Hidden("vehicleSelectionScript");
        menu.freecash = Hidden("freecash");
        menu.MainMenuButtons = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            menu.MainMenuButtons[i] = Go("MainMenuButtons" + i, menu.mainMenuPanel);
            menu.MainMenuButtons[i].AddComponent<Animation>();
        }
        menu.MainMenuButtons[4].AddComponent<Animator>().enabled = false;
        Level_Manager manager = Go("Level_Manager").AddComponent<Level_Manager>();
        manager.exit_dialoude = Hidden("exit_dialoude");
        manager.loading = menu.Loading;
        manager.pause_panel = Hidden("pause_panel");
        // The vehicle selection panel's button calls Level_Manager.Play.
        Go("PlayButton", menu.vehicleSelectionPanel).AddComponent<Button>();
        GameObject background = At(Go("Background"), 2, 0);
        background.AddComponent<SpriteRenderer>();
        background.AddComponent<Multires>();
    }

    static void LevelSelectionScene()
    {
        GameObject camera = MainCamera();
        LevelSelection selection = camera.AddComponent<LevelSelection>();
        selection.levelSelectionPanel = Go("levelSelectionPanel");
        selection.levelButton = new Button[15];
        for (int i = 0; i < 15; i++)
        {
            GameObject button = Go("Level" + (i + 1), selection.levelSelectionPanel);
            selection.levelButton[i] = button.AddComponent<Button>();
            button.AddComponent<Image>().color = new Color32(128, 128, 128, 255);
            button.AddComponent<LevelSelectionButton>().maincamera = camera;
        }
        selection.backButton = Go("backButton", selection.levelSelectionPanel);
        selection.scroll = Go("scroll", selection.levelSelectionPanel).AddComponent<ScrollRect>();
        selection.loading = Hidden("loading");
        selection.lockDialog = Hidden("lockDialog");
        selection.lockDialogOkButton = Go("lockDialogOkButton", selection.lockDialog);
        selection.vehicleSelectionPanel = Hidden("vehicleSelectionPanel");
        selection.mainMenuScript = Hidden("mainMenuScript");
        selection.levelSelectionScript = Go("levelSelectionScript");
        selection.vehicleSelectionScript = Hidden("vehicleSelectionScript");
        selection.freecash = Hidden("freecash");
    }

    static void GamePlayScene()
    {
        GameObject hud = Go("HUD");
        HudCameraScript race = hud.AddComponent<HudCameraScript>();
        hud.AddComponent<PositionManager>();
        hud.AddComponent<OpponentDinausars>().posmanobj = hud;
        race.timeText = Label("timeText", hud);
        race.countdowntext = Label("countdowntext", hud);
        race.countdowntext.gameObject.AddComponent<Animation>();
        race.pauseMenu = Hidden("pauseMenu");
        race.SkipLevelDialog = Hidden("SkipLevelDialog");
        race.skipleveldialoggameover = Hidden("skipleveldialoggameover");
        race.skiptextgameover = Label("skiptextgameover", race.skipleveldialoggameover);
        race.levelcompletedialog = Hidden("levelcompletedialog");
        race.PositionTextgameover = Label("PositionTextgameover", race.levelcompletedialog);
        race.timeTxtgameover = Label("timeTxtgameover", race.levelcompletedialog);
        race.earningTxtgameover = Label("earningTxtgameover", race.levelcompletedialog);
        race.totalEarningTxtgameover = Label("totalEarningTxtgameover", race.levelcompletedialog);
        race.nextbuttongameover = Hidden("nextbuttongameover", race.levelcompletedialog);
        race.leveltimeupdialog = Hidden("leveltimeupdialog");
        race.gameovertimeuppos = Label("gameovertimeuppos", race.leveltimeupdialog);
        race.levelfaileddialog = Hidden("levelfaileddialog");
        race.gameoverfailedpos = Label("gameoverfailedpos", race.levelfaileddialog);
        race.rateusdialog = Hidden("rateusdialog");
        race.rateusdialognew = Hidden("rateusdialognew");
        race.Loading = Hidden("Loading");
        race.skipBtn = Hidden("skipBtn");
        race.AttackButton = Hidden("AttackButton");
        race.Bannerad = Hidden("Bannerad");
        race.Help = Hidden("Help");
        race.spawnPoint = Go("spawnPoint");
        race.parkingPoint = Go("parkingPoint");
        for (int i = 1; i <= 15; i++)
        {
            At(Go("spawnPoint" + i, race.spawnPoint), 2 * i - 2, 0);
            Hidden("parkingPoint" + i, race.parkingPoint);
        }

        Text posText = Label("posText", hud);
        GameObject wrongwayimg = Hidden("wrongwayimg", hud);
        GameObject[] orderimages = new GameObject[4];
        for (int i = 0; i < 4; i++)
            orderimages[i] = Hidden("Orderimages" + i, hud);
        GameObject[] trucks = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            trucks[i] = Go("Truck" + (i + 1), tag: "You");
            trucks[i].AddComponent<Animation>();
            DinausarScript dino = trucks[i].AddComponent<DinausarScript>();
            dino.hudobj = hud;
            dino.wrongwayimg = wrongwayimg;
            dino.posText = posText;
            dino.Orderimages = orderimages;
            dino.OpponentsAttackedObj = new GameObject[3];
        }
        race.Truck = race.Truck1 = trucks[0];
        race.Truck2 = trucks[1];
        race.Truck3 = trucks[2];
        race.controlonoff = new[] { Controls(trucks[0], trucks).gameObject };

        float[] opponentsX = { -4, 4, 0 }, opponentsZ = { 6, 3, -6 };
        for (int i = 0; i < 3; i++)
        {
            GameObject opponent = At(Go("Opponent" + (i + 1), tag: (i + 1).ToString()), opponentsX[i], opponentsZ[i]);
            opponent.AddComponent<Animation>().enabled = false;
            opponent.AddComponent<splineMove>().enabled = false;
            opponent.AddComponent<OpponentGameover>();
        }
        Trigger(At(Go("EndPoint", tag: "EndPoint"), 0, 120));
        Trigger(At(Go("Checkpoint"), 0, 30)).AddComponent<Checkpoint>();
        Trigger(At(Go("CurrentCheckpoint", tag: "Current"), 0, 60)).AddComponent<Checkpoint>();
        Trigger(At(Go("LastCheckpoint", tag: "Last"), 0, 100)).AddComponent<Checkpoint>();
    }

    static void SmashScene()
    {
        GameObject horse = Go("Horse");
        horse.AddComponent<AudioSource>();
        horse.AddComponent<Animation>();
        Horse_Trigger_Collider smash = horse.AddComponent<Horse_Trigger_Collider>();
        CarRaceControl race = horse.AddComponent<CarRaceControl>();
        CarGUI gui = horse.AddComponent<CarGUI>();
        smash.controls = Controls(horse, new GameObject[0]).gameObject;
        smash.mission_points = 30;
        smash.car_score = 10;
        smash.wood_score = 5;
        smash.vol = 1;
        smash.blast = new AudioClip("blast");
        smash.wood = new AudioClip("wood");
        smash.wall = new AudioClip("wall");
        smash.ehh = new AudioClip("ehh");

        // The canvas holds 11 children; child 10 is the game-over panel.
        smash.canvas = Go("canvas");
        smash.score_text = Label("score_text", smash.canvas);
        Level_Manager manager = Go("Level_Manager").AddComponent<Level_Manager>();
        manager.pause_panel = Hidden("pause_panel", smash.canvas);
        manager.loading = Hidden("loading", smash.canvas);
        manager.exit_dialoude = Hidden("exit_dialoude", smash.canvas);
        gui.wrongwayimg = Hidden("wrongwayimg", smash.canvas);
        for (int i = 5; i < 10; i++)
            Go("canvas" + i, smash.canvas);
        GameObject panel = Hidden("gameOverPanel", smash.canvas);
        GameOverCondition condition = panel.AddComponent<GameOverCondition>();
        condition.levelCleared = Hidden("levelCleared", panel);
        Go("nextButton", Go("buttons", condition.levelCleared));
        condition.timesup = Hidden("timesup", panel);
        Earning_Time earning = panel.AddComponent<Earning_Time>();
        earning.earn = Label("earn", panel);
        earning.time = Label("time", panel);

        Enemy_Car enemy = At(Go("EnemyCar"), -10, 0).AddComponent<Enemy_Car>();
        enemy.speed = 5;
        enemy.wheel_rotation_speed = 20;
        enemy.flames = Hidden("flames", enemy.gameObject);
        enemy.wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
            enemy.wheels[i] = Go("wheel" + i, enemy.gameObject).transform;
        enemy.waypoints = Go("waypoints").transform;
        for (int i = 0; i < 3; i++)
            Trigger(At(Go("waypoint" + (i + 1), enemy.waypoints.gameObject, tag: "waypoints"), i == 0 ? -10 : 0, 20 * i + 20));

        for (int i = 1; i <= 2; i++)
        {
            At(Go("Car" + i, tag: "Blast"), 5 * i, 8).AddComponent<Rigidbody>().isKinematic = true;
            At(Go("Wood" + i, tag: "Destroy"), -5 * i, 8).AddComponent<Rigidbody>().isKinematic = true;
        }
        Go("Wall", tag: "Wall");
        Go("fankari", tag: "fankari");

        // Checkpoints chained in order, the last one the start/finish line.
        Checkpoint next = null;
        for (int i = 3; i >= 1; i--)
        {
            Checkpoint checkpoint = Trigger(At(Go(i == 3 ? "StartFinish" : "Checkpoint" + i), 0, 10 * i)).AddComponent<Checkpoint>();
            checkpoint.isStartFinish = i == 3;
            checkpoint.next = next;
            next = checkpoint;
        }
        race.currentWaypoint = next;

        Mesh mesh = new Mesh { normals = new[] { Vector3.up, Vector3.up, Vector3.up } };
        mesh.SetTriangles(new[] { 0, 1, 2 }, 0);
        GameObject ground = Go("Ground");
        ground.AddComponent<MeshFilter>().mesh = mesh;
        ground.AddComponent<MeshCollider>();
        ground.AddComponent<ReverseNormals>();
    }
}
