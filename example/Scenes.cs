// The host's part: builds the scenes that Unity would load from the game's scene files, with the
// objects, screens and labels that the scripts' fields name.
using System;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
    public static void Register()
    {
        Engine.Register("MainMenu", BuildMainMenu);
        // The loading scene holds only the SwitchScreen object.
        Engine.Register("LoadingScene", () => Add<SwitchScreenScript>("SwitchScreen"));
        foreach (string mission in new[] { "Level0", "DragonScene1", "DragonSceneContracts" })
            Engine.Register(mission, BuildMission);
        // Registers MLevel-1 through MLevel3, all built by the same mission builder.
        for (int i = -1; i < 4; i++)
            Engine.Register("MLevel" + i, BuildMission);
    }

    static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var g = new GameObject(name);
        // The parent is set first, so the position below is taken relative to it.
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0, float z = 0) where T : Component =>
        Node(name, parent, x, y, z).AddComponent<T>();

    // A screen starts hidden, at its second position.
    static AnimateTweenUsingPositionArray Screen(string name)
    {
        // The starting y of -20 must equal positions[1], or Program.Show will not treat the screen
        // as hidden.
        var screen = Add<AnimateTweenUsingPositionArray>(name, null, 0, -20);
        screen.positions = new[] { Vector3.zero, new Vector3(0, -20, 0) };
        return screen;
    }

    /// <summary>
    /// Makes a new object for each field. Transform fields get a bare node's transform, screens
    /// start hidden, and any other component goes on a node of its own.
    /// </summary>
    static object Part(string name, Type type) =>
        type == typeof(GameObject) ? Node(name)
        : type == typeof(Transform) ? Node(name).transform
        : type == typeof(AnimateTweenUsingPositionArray) ? Screen(name)
        : (object)Node(name).AddComponent(type);

    static void BuildMainMenu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        // Fills every public field of MainMenu that holds a Unity Object or an array of them, so a
        // new field gets a part with no change here. Fields of other types are left as MainMenu
        // sets them.
        foreach (FieldInfo field in typeof(MainMenu).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType.IsArray ? field.FieldType.GetElementType() : field.FieldType;
            if (!typeof(Object).IsAssignableFrom(type))
                continue;
            if (!field.FieldType.IsArray)
            {
                field.SetValue(menu, Part(field.Name, type));
                continue;
            }
            // Array lengths: LevelsSerial gets 4, names ending in Bars get 5, and all others get
            // 2.
            Array parts = Array.CreateInstance(type, field.Name == "LevelsSerial" ? 4 : field.Name.EndsWith("Bars") ? 5 : 2);
            for (int i = 0; i < parts.Length; i++)
                parts.SetValue(Part(field.Name + i, type), i);
            field.SetValue(menu, parts);
        }
        // These labels are moved under their screens, so Show leaves them out while the screen is
        // hidden.
        menu.connectingScreenTxt.transform.parent = menu.ConnectingScreen.transform;
        menu.levelUpScreenVal.transform.parent = menu.LevelUp.transform;
        menu.levelUpScreenReward.transform.parent = menu.LevelUp.transform;
        menu.energyTime.transform.parent = menu.Energy.transform;
        menu.healthTime.transform.parent = menu.Health.transform;
        menu.BG.gameObject.AddComponent<AudioSource>();
        Add<Animation>("EnergyBarGlow", menu.EnergyBar);
        menu.SwapOutBtn.AddComponent<ScaleAnimation>();
        menu.IAPScreen.gameObject.AddComponent<IAPScreenManager>();
        // The message label is set before the screen is deactivated. ShowErrorScreen fills it and
        // activates the screen again.
        menu.errorScreen.messageText = Add<TextMesh>("errorMessage", menu.errorScreen.transform);
        menu.errorScreen.gameObject.SetActive(false);
        menu.suggestionScreen.gameObject.SetActive(false);
        // The tutorial flows 1, 2, 4 and 5 start inactive; flow 3 is left as made.
        foreach (AnimateTweenUsingPositionArray flow in new[] { menu.tutorialFlow1, menu.tutorialFlow2, menu.tutorialFlow4, menu.tutorialFlow5 })
            flow.gameObject.SetActive(false);

        NewStoreScript store = menu.StorePrefab.AddComponent<NewStoreScript>();
        store.gunModels = new[] { Node("Gun0", store.transform), Node("Gun1", store.transform), Node("Gun2", store.transform) };
        store.inAppPanel = Screen("StoreInAppPanel");

        // Tagged so that lookups by tag find it.
        Node("UpsightManager").AddComponent<UpsightAdmanager>().gameObject.tag = "UpsightManager";
        Sniper3DLevelManager levels = Add<Sniper3DLevelManager>("Sniper3DLevelManager");
        levels.lockedLevelNotice = Node("LockedLevelNotice");
        levels.levelList = Node("LevelList").transform;
        Sniper3DMenuTutorialManager tutorial = Add<Sniper3DMenuTutorialManager>("Sniper3DMenuTutorialManager");
        tutorial.hints = new[] { Node("PlayHint", tutorial.transform), Node("StartHint", tutorial.transform) };

        // The environment is made once and then kept across scenes.
        if (Object.FindObjectOfType<EnvironmentManager>() == null)
        {
            EnvironmentManager environment = Add<EnvironmentManager>("EnvironmentManager");
            environment._ENV = Node("_ENV", environment.transform).transform;
            Add<Light>("DirectionalLightForIllumination", environment.transform);
        }
    }

    /// <summary>
    /// Kept inactive, so the template does not act as an enemy in the scene.
    /// </summary>
    static T Prefab<T>(string name) where T : EnemyScript
    {
        T prefab = Add<T>(name);
        prefab.gameObject.SetActive(false);
        return prefab;
    }

    // Spawn point parents for one layout of the level; fill adds the points under each parent.
    static LevelPositionData SpawnPoints(string mission, int layout, Action<Transform> fill)
    {
        // The copter parent sits 30 up, so its points lie above the soldier and tank points.
        var data = new LevelPositionData
        {
            SoldierSpawnPointParent = Node(mission + "SoldierPoints" + layout),
            TankSpawnPointParent = Node(mission + "TankPoints" + layout),
            CopterSpawnPointParent = Node(mission + "CopterPoints" + layout, null, 0, 30)
        };
        foreach (GameObject parent in new[] { data.SoldierSpawnPointParent, data.TankSpawnPointParent, data.CopterSpawnPointParent })
            fill(parent.transform);
        return data;
    }

    static LevelPositionData StandAndDeliverPoints(int layout) => SpawnPoints("SAD", layout, parent =>
    {
        // Three points at x -10, 0 and 10, at z 50 for layout 0 and z 70 for layout 1.
        for (int i = 0; i < 3; i++)
            Node("Point" + i, parent, i * 10 - 10, 0, 50 + layout * 20);
    });

    // Point-A-to-B pairs start "s" + i with exit "e" + i.
    static LevelPositionData PointAtoBPoints(int layout) => SpawnPoints("PAB", layout, parent =>
    {
        Transform start = Node("Start", parent).transform, exit = Node("Exit", parent).transform;
        for (int i = 0; i < 2; i++)
        {
            // Starts lie 30 farther out than exits: z 60 against 30 in layout 0, with 20 added per
            // layout.
            Node("s" + i, start, i * 10 - 5, 0, 60 + layout * 20);
            Node("e" + i, exit, i * 10 - 5, 0, 30 + layout * 20);
        }
    });

    // A mission scene for LMC.currentLevelData.
    static void BuildMission()
    {
        EnemySpawnManager spawner = Add<EnemySpawnManager>("EnemySpawnManager");
        spawner.levelCompleteOrBossShowDelay = 2;
        spawner.SADlevelPositionData = new[] { StandAndDeliverPoints(0), StandAndDeliverPoints(1) };
        spawner.PABlevelPositionData = new[] { PointAtoBPoints(0), PointAtoBPoints(1) };
        spawner.simpleSoldierPrefab = Prefab<EnemySoldierScript>("Soldier");
        // onDeath and playStepSound look up SoldierAnimScript and AudioSource with GetComponent.
        spawner.simpleSoldierPrefab.gameObject.AddComponent<Animator>();
        spawner.simpleSoldierPrefab.gameObject.AddComponent<SoldierAnimScript>();
        spawner.simpleSoldierPrefab.gameObject.AddComponent<AudioSource>();
        spawner.commandoPrefab = Prefab<EnemyCommandoScript>("Commando");
        spawner.humVPrefab = Prefab<EnemyHUMVScript>("HUMV");
        spawner.tankPrefab = Prefab<EnemyTankScript>("Tank");
        spawner.helicopterPrefab = Prefab<EnemyCopterScript>("Copter");

        HudScript hud = Add<HudScript>("HUD");
        hud.escapesText = Add<TextMesh>("EscapesText", hud.transform);
        hud.enemiesLeftText = Add<TextMesh>("EnemiesLeftText", hud.transform);
        // The HUD and the spawner refer to each other, so both links are set.
        hud.spawnManager = spawner;
        spawner.hud = hud;
        spawner.player = Add<PlayerScript>("Player");

        GameObject locator = Node("EnvironmentPositionLocator", null, 0, 0, 100);
        // Tagged so that lookups by tag find it.
        locator.tag = "EnvironmentPositionLocator";
        locator.AddComponent<Sniper3DDayNightCycle>().lightColor = new Color(1f, 0.8f, 0.6f);

        TrainMovement plane = Add<TrainMovement>("Plane", null, -100, 60, 80);
        plane.SelectedDirection = TrainMovement.Direction.Right;
        paraglidingactivation drop = plane.gameObject.AddComponent<paraglidingactivation>();
        drop.waittime = 1;
        // Unset as in the scene, so the paragliders wait for Begin.
        drop.isStart = false;
        drop.Soldiers = new ParaGlidingMovement[3];
        for (int i = 0; i < drop.Soldiers.Length; i++)
        {
            drop.Soldiers[i] = Add<ParaGlidingMovement>("Paraglider" + i, plane.transform);
            // The paragliders start disabled under the plane.
            drop.Soldiers[i].enabled = false;
        }

        TrainMovement column = Add<TrainMovement>("TankColumn");
        column.SelectedDirection = TrainMovement.Direction.Forward;
        column.Speed = 5;
        for (int i = 0; i < 2; i++)
        {
            // The column tanks trail 6 apart and are tagged EnemyTank.
            Collider tank = Add<Collider>("ColumnTank" + i, column.transform, 0, 0, -6 * i);
            tank.gameObject.tag = "EnemyTank";
            tank.radius = 2;
        }
        GameObject island = Node("Island", null, 0, 0, 400);
        island.AddComponent<Collider>().radius = 10;
        island.AddComponent<reachedatisland>();
        island.AddComponent<Sniper3DEnemyHandler>();
        Add<EnviromentEndless>("EndlessSea", null, 0, -1, 0);

        civillianPetrolling civilian = Add<civillianPetrolling>("Civilian", null, 20, 0, 40);
        // The patrol runs between two points, and the first is the civilian's own start.
        civilian.points = new[] { Node("PatrolA", null, 20, 0, 40).transform, Node("PatrolB", null, 30, 0, 40).transform };
        civilian.Anim = civilian.gameObject.AddComponent<Animator>();
        Add<Animator>("GuardSoldier", null, -20, 0, 40).gameObject.AddComponent<SoldierAnimScript>();
        TweenMovement boat = Add<TweenMovement>("Boat", null, 40, 0, 0);
        boat.TweenTime = 60;
        boat.Firsttime = true;
    }
}
