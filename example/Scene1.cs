/*
 * Builds scene 1 in code the way a loaded Unity scene would hold it: ground, a water trigger, a
 * home trigger, four waypoints, a managers object with the singletons and the mission, the player
 * with its stats, one shared trigger and a child per active ability, a mate, a mouse and a
 * following camera. Every object is made inactive by Make, given its components and fields, and
 * activated only at the end of Build, so no component wakes before its references are set. Objects
 * left out of the final activation, such as the prefabs, sliders and bars, stay inactive.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Scene 1 as a Unity scene would hold it, built in code: the managers, the player creature with its
/// abilities, stats and trigger, a home, water, a mate, a peaceful creature and the camera.
/// </summary>
public class Scene1
{
    /// <summary>
    /// Handles to the built objects, kept so the host can read positions and stats after each run.
    /// </summary>
    public GameObject managers, home, water, ground, camera;
    public Animal player, mate, peaceful;
    public Transform[] wayPoints;

    // Objects are made inactive, filled in, then activated, as a loaded scene wakes.
    static GameObject Make(string name, Vector3 position, Transform parent = null, string tag = null)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        // Parented with worldPositionStays false, so the position set next is relative to the
        // parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.localPosition = position;
        // A null tag leaves the new object's default tag in place.
        if (tag != null) go.tag = tag;
        return go;
    }

    static T Add<T>(GameObject go) where T : Component => go.AddComponent<T>();

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static ClickBehaviour Button(GameObject ability, string name)
    {
        // Button objects have no parent and are never activated here; ActiveAbility shows one only
        // while its ability is active.
        GameObject go = new GameObject(name + "Button");
        go.SetActive(false);
        ClickBehaviour click = go.AddComponent<ClickBehaviour>();
        click.clickObject = ability;
        return click;
    }

    // An active ability on its own child, so its button's broadcast reaches it alone.
    static T Active<T>(Animal animal, string name) where T : ActiveAbility
    {
        GameObject go = Make(name, Vector3.zero, animal.transform);
        // Activated at once, but it still counts as inactive while the animal above it is, so its
        // ability wakes together with the animal.
        go.SetActive(true);
        T ability = go.AddComponent<T>();
        ability.button = Button(go, name);
        return ability;
    }

    static Animal Creature(string name, Vector3 position, int side, string tag = "neutral")
    {
        GameObject go = Make(name, position, null, tag);
        Animal animal = Add<Animal>(go);
        animal.side = side;
        Add<Rigidbody>(go);
        Add<AudioSource>(go);
        Box(go, Vector3.one, false);
        // The model child is switched on right away so it becomes live as soon as the creature
        // root is activated.
        GameObject model = Make("Model", Vector3.zero, go.transform);
        model.SetActive(true);
        Add<Animator>(model);
        Renderer renderer = Add<Renderer>(model);
        renderer.materials = new[] { new Material() };
        Add<Health>(go);
        MoveAbility move = Add<MoveAbility>(go);
        move.moveSpeed = 2f;
        return animal;
    }

    static GameObject ChildPrefab(string name)
    {
        // The prefab shares side 0 with the player and is tagged child.
        Animal child = Creature(name, Vector3.zero, 0, "child");
        Add<PathFindAbility>(child.gameObject);
        Add<AllyAbility>(child.gameObject);
        // Its box is made a trigger so food entering it raises OnTriggerEnter, where ChildAbility
        // feeds the parent.
        child.GetComponent<BoxCollider>().isTrigger = true;
        Add<ChildAbility>(child.gameObject);
        // With these ages ChildAbility.GrowUp, which sets level 2, gives the grown child age 1.
        Add<AgeAbility>(child.gameObject).ages = new[] { 0.3f, 0.6f, 1f };
        return child.gameObject;
    }

    public static Scene1 Build()
    {
        // Two scenes are declared so that index 1 is in range for LoadScene.
        SceneManager.sceneCountInBuildSettings = 2;
        SceneManager.LoadScene(1);
        Scene1 scene = new Scene1();

        scene.ground = Make("Ground", new Vector3(0f, -0.5f, 0f));
        Box(scene.ground, new Vector3(200f, 1f, 200f), false);
        scene.water = Make("Water", new Vector3(-10f, 0f, 0f));
        scene.water.layer = LayerMask.NameToLayer("Water");
        Box(scene.water, new Vector3(6f, 2f, 6f), true);
        scene.home = Make("Home", new Vector3(10f, 0f, 0f), null, "Home");
        Box(scene.home, new Vector3(2f, 1f, 2f), true);
        scene.wayPoints = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            // i % 2 picks x and i < 2 picks z, giving the corners (20,20), (30,20), (20,30) and
            // (30,30) at height 0.5, a square around the mouse's start at (25,25).
            scene.wayPoints[i] = Make("WayPoint" + i, new Vector3(i % 2 == 0 ? 20f : 30f, 0.5f, i < 2 ? 20f : 30f)).transform;
        }

        scene.managers = Make("Managers", Vector3.zero);
        Add<GameManager>(scene.managers);
        Add<UIController>(scene.managers);
        Add<MissionManager>(scene.managers);
        Mission mission = Add<Mission>(scene.managers);
        // Mission.Start turns these into tasks of difficulty 3 and activates them in this order,
        // Eat first.
        mission.taskTypes = new[] { TaskType.Eat, TaskType.MoveFemaleToHome, TaskType.MakeAChild, TaskType.GrowAChild };
        mission.difficulty = 3;
        Add<BotManager>(scene.managers).wayPoints = scene.wayPoints;
        SettingsManager settings = Add<SettingsManager>(scene.managers);
        settings.soundSlider = Add<Slider>(Make("SoundSlider", Vector3.zero));
        settings.musicSlider = Add<Slider>(Make("MusicSlider", Vector3.zero));
        GamePrefabs prefabs = Add<GamePrefabs>(scene.managers);
        prefabs.makeChildParticles = Make("MakeChildParticles", Vector3.zero);
        Add<ParticleSystem>(prefabs.makeChildParticles);
        // Both prefabs are never activated here, so they stay dormant.
        prefabs.TarantulaEgg = ChildPrefab("TarantulaEgg");
        prefabs.childBot = ChildPrefab("ChildBot");

        Animal player = scene.player = Creature("Player", new Vector3(0f, 0.5f, 0f), 0, "Player");
        Add<Player>(player.gameObject);
        player.GetComponent<MoveAbility>().rotateToGround = true;
        // Mask 1 selects only layer 0, Unity's Default layer, where the ground box sits.
        player.GetComponent<MoveAbility>().layerMask = 1;
        Add<Endurance>(player.gameObject);
        Add<Satiety>(player.gameObject);
        // Value is clamped into [0, maxValue], so the player starts with water at 50 while the
        // other stats keep their default 100.
        Add<WaterStat>(player.gameObject).Value = 50f;
        Add<RegenerationAbility>(player.gameObject).perLevelRegenerationSpeed = new[] { 0.5f, 1f, 1.5f };
        AgeAbility age = Add<AgeAbility>(player.gameObject);
        age.ages = new[] { 0.5f, 0.75f, 1f };
        // Level 2 picks ages[2] = 1, the adult age, once AgeAbility.UpdateLevel runs.
        age.level = 2;
        Add<CustomizeAbillity>(player.gameObject).totalObjects = 3;
        // One 3x2x3 trigger box around the player is shared by the sinking, predator, drinking,
        // poison, recruiting and mating abilities.
        GameObject triggerObject = Make("Trigger", Vector3.zero, player.transform);
        Box(triggerObject, new Vector3(3f, 2f, 3f), true);
        PlayerTriggerCollider trigger = Add<PlayerTriggerCollider>(triggerObject);
        Add<SinkAbility>(player.gameObject).trigger = trigger;
        Add<PredatorAbility>(player.gameObject).triggerCollider = trigger;
        Add<AttackAbility>(player.gameObject).enemyHealthBar = Add<StatBar>(Make("EnemyHealth", Vector3.zero));
        // One multiplier for each level from 0 to 2.
        Active<JumpAbility>(player, "Jump").perLevelMultiplier = new[] { 1f, 1.2f, 1.5f };
        Active<DrinkAbility>(player, "Drink").trigger = trigger;
        Active<EatAbility>(player, "Eat");
        PoisonAttackAbility poison = Active<PoisonAttackAbility>(player, "Poison");
        poison.triggerCollider = trigger;
        poison.baseAttackValue = 10f;
        poison.addAttackValue = 5f;
        Active<GetAllysAbility>(player, "GetAllys").triggerCollider = trigger;
        MakeChildAbility makeChild = Active<MakeChildAbility>(player, "MakeChild");
        makeChild.triggerCollider = trigger;
        makeChild.effectCamera = Make("EffectCamera", Vector3.zero);
        makeChild.childsTimerBar = Add<StatBar>(Make("ChildsTimer", Vector3.zero));
        makeChild.eggsTimerBar = Add<StatBar>(Make("EggsTimer", Vector3.zero));
        makeChild.timeForEggsBirth = 40f;
        makeChild.childsPerBirth = 2;
        // These points are children of the player, so they move with it; with the player at
        // (0,0.5,0) the target sits at (0,2.5,-5), half a unit above the camera's start.
        Transform cameraPoint = Make("CameraPoint", new Vector3(0f, 2f, -5f), player.transform).transform;
        Transform wallClipStart = Make("WallClipStart", new Vector3(0f, 1.5f, 0f), player.transform).transform;

        scene.mate = Creature("Mate", new Vector3(3f, 0.5f, 3f), 0);
        Add<PathFindAbility>(scene.mate.gameObject);
        Add<AllyAbility>(scene.mate.gameObject);

        // Side 1 differs from the player's 0, so the mouse belongs to another side; its
        // PeacefulAbility acts every 5 seconds.
        scene.peaceful = Creature("Mouse", new Vector3(25f, 0.5f, 25f), 1, "mouse");
        Add<PathFindAbility>(scene.peaceful.gameObject);
        Add<PeacefulAbility>(scene.peaceful.gameObject).refreshTime = 5f;

        scene.camera = Make("Main Camera", new Vector3(0f, 2f, -5f), null, "MainCamera");
        Add<Camera>(scene.camera);
        SmoothFollow follow = Add<SmoothFollow>(scene.camera);
        follow.target = cameraPoint;
        follow.wallClipStartPos = wallClipStart;
        follow.positionDamping = 5f;
        follow.rotationDamping = 5f;
        follow.useWallClip = true;
        // As with the player's movement, mask 1 limits wall clipping to the Default layer.
        follow.wallClipMask = 1;
        // Inactive children must be included, because the whole player hierarchy is still inactive
        // here and GetComponentsInChildren would otherwise find no renderer.
        follow.transparentRenderers = player.GetComponentsInChildren<Renderer>(true);
        // The curve rises linearly from 0.2 at time 0 to 1 at time 1.
        follow.transparencyByDistanceCurve = new AnimationCurve(new Keyframe(0f, 0.2f), new Keyframe(1f, 1f));

        // Managers come before the creatures, so their Instance fields are set before the player,
        // its trigger and camera points, the mate, the mouse and the camera wake.
        foreach (GameObject go in new[] { scene.ground, scene.water, scene.home, scene.managers, player.gameObject, triggerObject,
            cameraPoint.gameObject, wallClipStart.gameObject, scene.mate.gameObject, scene.peaceful.gameObject, scene.camera })
        {
            go.SetActive(true);
        }
        // Waypoints are activated last; BotManager already holds their transforms.
        foreach (Transform wayPoint in scene.wayPoints) wayPoint.gameObject.SetActive(true);
        return scene;
    }
}
