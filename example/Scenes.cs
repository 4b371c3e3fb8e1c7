// The scenes of the game's build, as the Unity scenes would hold them: one a level, each with the
// main menu and that level, made from the game's own scripts. The tests build theirs here too.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each level name is registered with Engine as a builder. A build makes the main menu, then the
/// level, and wires known fields by name with Set. Fill then gives every public field still left
/// empty an object, a component, a material or a sprite.
/// </summary>
public static class Scenes
{
    /// <summary>The build order.</summary>
    public static readonly string[] Levels = { "circle", "square", "triangle", "diamond", "hexagon", "line", "curve" };

    /// <summary>
    /// These arrays are indexed by the level's position in Levels, so each must keep seven entries
    /// in the same order. For example, Build(2), the triangle, takes constantforcetriangle,
    /// GameOverTriangle, ShowRewardVideoTriangle and CompleteCameraControllerTriangle.
    /// </summary>
    static readonly Type[] players = { typeof(constantForceScript), typeof(constantForceSquare), typeof(constantforcetriangle), typeof(ConstantForceDiamond), typeof(ConstantForceHexagon), typeof(ConstantForceLine), typeof(ConstantForceCurve) };
    static readonly Type[] gameOvers = { typeof(GameOver), typeof(GameOverSquare), typeof(GameOverTriangle), typeof(GameOverDiamond), typeof(GameOverHexagon), typeof(GameOverLine), typeof(GameOverCurve) };
    static readonly Type[] rewards = { typeof(ShowRewardVideo), typeof(ShowRewardVideoSquare), typeof(ShowRewardVideoTriangle), typeof(ShowRewardVideoDiamond), typeof(ShowRewardVideoHexagon), typeof(ShowRewardVideoLine), typeof(ShowRewardVideoCurve) };
    static readonly Type[] cameras = { typeof(CompleteCameraController), typeof(CompleteCameraControllerTriangle), typeof(CompleteCameraControllerTriangle), typeof(CompleteCameraControllerTriangle), typeof(CompleteCameraController), typeof(CompleteCameraController), typeof(CompleteCameraControllerTriangle) };
    static readonly Type[] levelButtons = { typeof(startlevelcircle), typeof(startlevelsquare), typeof(startleveltriangle), typeof(startleveldiamond), typeof(startlevelhexagon), typeof(startlevelline), typeof(Startlevelcurve) };
    static readonly Type[] scoreManagers = { typeof(circleScoreManager), typeof(SquareScoreManager), typeof(trianglescoremanager), typeof(diamondscoremanager), typeof(hexagonscoremanager), typeof(linescoremanager), typeof(Curvescoremanager) };
    /// <summary>
    /// These are the names of the objects that carry ChangeLevel, one for each level.
    /// </summary>
    static readonly string[] levelChoices = { "Circle", "Square", "Triangle", "Diamond", "Hexagon", "Line", "Curve" };
    // The track's corners for the waypoints, and the angle of the first one; the circle level has none.
    static readonly int[] corners = { 0, 4, 3, 4, 6, 2, 12 };
    /// <summary>
    /// Angles are in degrees. The square's four corners start at 45, giving markers at 45, 135, 225
    /// and 315; the triangle's three start at 90, giving 90, 210 and 330.
    /// </summary>
    static readonly float[] firstCorner = { 0, 45, 90, 0, 0, 90, 0 };
    // Objects whose scripts play animations on them.
    static readonly string[] animated = { "glowside", "glowside1", "glowside2", "glowside3", "hideMenu" };

    public static void Register()
    {
        foreach (string level in Levels)
        {
            // index is declared inside the loop, so each closure keeps its own copy: "square"
            // always builds with 1.
            int index = Array.IndexOf(Levels, level);
            Engine.RegisterScene(level, () => Build(index));
        }
    }

    /// <summary>
    /// The order matters. Objects made and fields set here come before Fill, so Fill finds those
    /// objects by name and skips fields already set, instead of making duplicates.
    /// </summary>
    static void Build(int level)
    {
        // The main menu.
        Make("JoltzCounter", typeof(JoltzCountController));
        // Make returns its first component, the script, which is what Set and the casts below
        // need.
        Component levels = Make("LevelsButton", typeof(ShowLevels), typeof(Button), typeof(AudioSource));
        Component stats = Make("StatsButton", typeof(ShowStats), typeof(Button), typeof(AudioSource));
        Component store = Make("Store", typeof(showInAppPurchase));
        Component home = Make("BackHome", typeof(BackHome), typeof(Button), typeof(AudioSource));
        // Set names a public field of the script. A name the script lacks gives null from
        // GetField, and SetValue then throws.
        Set(levels, "levelselection", Make("LevelPanel", typeof(Animator)).gameObject);
        Set(levels, "ClearStats", stats.gameObject);
        Set(levels, "ClearStore", store.gameObject);
        Set(stats, "levelselection", Make("StatsPanel", typeof(Animator)).gameObject);
        Set(stats, "RemoveLevels", levels.gameObject);
        Set(stats, "RemoveStore", store.gameObject);
        Set(home, "RemoveLevels", stats.gameObject);
        Set(home, "RemoveStore", store.gameObject);
        Make("Stats", typeof(StatsCountController));
        // Each level button's object is named after its script type, for example
        // "startlevelcircle".
        foreach (Type button in levelButtons)
        {
            Set(Make(button.Name, button, typeof(Button), typeof(AudioSource)), "RemoveLevels", levels.gameObject);
        }
        foreach (Type manager in scoreManagers)
        {
            Make(manager.Name, manager);
        }
        muteSound mute = (muteSound)Make("Mute", typeof(muteSound), typeof(Button), typeof(Image), typeof(AudioSource));
        foreach (string choice in levelChoices)
        {
            Make(choice, typeof(ChangeLevel), typeof(Button), typeof(AudioSource));
        }
        Set(Make("LevelSelect", typeof(levelSelection)), "levelselection", Make("SideMenu", typeof(Animator)).gameObject);
        Make("Ads", typeof(InitialiseBanner));
        Make("Persistent", typeof(DontDestoryOnLoad));

        // The level: the camera, the ball that the level's script drives, and their panels.
        GameObject camera = Make("maincamera", typeof(Camera), typeof(Animator), cameras[level]).gameObject;
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        ((Behaviour)camera.GetComponent(cameras[level].Name)).enabled = false;
        // Host.Touch finds the ball by the name "r2b2". Make returns the level's player script,
        // the first type given.
        Component player = Make("r2b2", players[level], typeof(TouchingBall), typeof(SpriteRenderer), typeof(TrailRenderer), typeof(CircleCollider2D), typeof(Rigidbody2D));
        GameObject ball = player.gameObject;
        // LoadAll sorts the files by name, so this is the alphabetically first material in
        // Resources/circle. An empty or missing folder gives an empty array, and indexing it
        // throws.
        ball.GetComponent<SpriteRenderer>().material = Resources.LoadAll<Material>("circle")[0];
        // Only the circle has no corners, so it gets no WaypointMover.
        if (corners[level] > 0)
        {
            WaypointMover mover = ball.AddComponent<WaypointMover>();
            mover.outsideWaypoints = Loop("outside", level, 6.2f, 0f);
            // The line's lanes lie side by side; the other tracks' inside lane is a smaller loop.
            mover.insideWaypoints = Levels[level] == "line" ? Loop("inside", level, 6.2f, 0.65f) : Loop("inside", level, 5.7f, 0f);
            // The ball starts on the first outside marker.
            ball.transform.position = mover.outsideWaypoints[0].position;
        }
        GameObject[] bolts = new GameObject[3];
        for (int i = 0; i < bolts.Length; i++)
        {
            bolts[i] = Make("bolt" + i, typeof(SpriteRenderer)).gameObject;
        }
        // The player's bolt field takes all three objects, bolt0 to bolt2, as one array.
        Set(player, "bolt", bolts);
        Make("activeSpikes", typeof(SpriteRenderer)).gameObject.tag = "object";
        if (Levels[level] == "line")
        {
            Make("startgameobject", typeof(BoxCollider2D));
        }
        startthelevel start = (startthelevel)Make("startbutton", typeof(startthelevel), typeof(Button), typeof(AudioSource));
        start.camerazoom = camera;
        start.anim = camera.GetComponent<Animator>();
        start.zoom = (AudioSource)Make("zoom", typeof(AudioSource));
        Component gameOver = Make("GameOverMenu", gameOvers[level], typeof(AudioSource));
        Set(gameOver, "levelselection", Make("GameOverPanel", typeof(Animator)).gameObject);
        Set(gameOver, "Player", ball);
        // This finds the activeSpikes object made a few lines above.
        Set(gameOver, "Spikes", GameObject.Find("activeSpikes"));
        Component reward = Make("DoubleLaps", rewards[level], typeof(Button), typeof(Image), typeof(AudioSource));
        Set(reward, "player", ball);
        Set(player, "doublepoints", reward.gameObject);
        Make("HomeButton", typeof(BackHomeGameOver), typeof(Button), typeof(AudioSource));
        Make("JoltzInGame", typeof(JoltzInGameCounter));
        Make("Spin", typeof(Spin), typeof(SpriteRenderer));
        Make("SinWave", typeof(SinWave), typeof(SpriteRenderer));
        Make("Level", typeof(TouchingLevel), typeof(SpriteRenderer), typeof(AudioSource));
        Make("SpawnSpike", typeof(SpawnSpike));

        // Fill runs over the scripts in the scene, including every one made above.
        foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
        {
            Fill(script);
        }
        // The double-laps offer shows at game over, and the mute button starts on the sound-on sprite.
        reward.gameObject.SetActive(false);
        // Fill sets yourButton to the Button on Mute's own object, and sets unMuted to a new
        // Sprite named "unMuted".
        mute.yourButton.image.sprite = mute.unMuted;
    }

    /// <summary>
    /// Components are added in the order given. With no types the result is null; Make("zoom",
    /// typeof(AudioSource)) returns the AudioSource.
    /// </summary>
    static Component Make(string name, params Type[] types)
    {
        GameObject gameObject = new GameObject(name);
        Component first = null;
        foreach (Type type in types)
        {
            Component component = gameObject.AddComponent(type);
            // ?? keeps the first component and ignores the later ones.
            first = first ?? component;
        }
        return first;
    }

    static void Set(Component script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    /// <summary>A loop of empty markers round the track, at the given distance from its middle.</summary>
    static Transform[] Loop(string name, int level, float radius, float shift)
    {
        Transform[] points = new Transform[corners[level]];
        for (int i = 0; i < points.Length; i++)
        {
            // For the square at i = 1, the angle is 45 + 360·1/4 = 135°. At radius 6.2 that gives
            // a marker at about (-4.38, 4.38).
            double angle = (firstCorner[level] + 360.0 * i / points.Length) * Math.PI / 180;
            GameObject marker = new GameObject(name + i);
            // shift moves the whole loop sideways. The line's two outside markers are at (0, 6.2)
            // and (0, -6.2), and its inside ones at (0.65, 6.2) and (0.65, -6.2).
            marker.transform.position = new Vector3(radius * (float)Math.Cos(angle) + shift, radius * (float)Math.Sin(angle), 0);
            // Markers are inactive, so GameObject.Find and Host.Show, which see only active
            // objects, skip them.
            marker.SetActive(false);
            points[i] = marker.transform;
        }
        return points;
    }

    /// <summary>Sets each object field the script left empty, as the scene's inspector would: a
    /// component that the script's own object carries, else the scene's object named after the
    /// field, made when there is none yet.</summary>
    static void Fill(MonoBehaviour script)
    {
        // This includes public instance fields that the script inherits.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            Type type = field.FieldType;
            // Value-type fields never read as null, so they are always skipped. Fields declared in
            // the assembly that holds MonoBehaviour are also left alone, so only the game's own
            // fields are filled.
            if (field.GetValue(script) != null || field.DeclaringType.Assembly == typeof(MonoBehaviour).Assembly)
            {
                continue;
            }
            // A string field, or any type not handled below, stays null.
            if (type == typeof(Material))
            {
                field.SetValue(script, new Material(field.Name));
            }
            else if (type == typeof(Sprite))
            {
                field.SetValue(script, new Sprite { name = field.Name });
            }
            else if (type == typeof(GameObject))
            {
                // A GameObject field gets the existing object of its name, or a new one with a
                // SpriteRenderer. A field named "glowside" also gets an Animator.
                field.SetValue(script, Named(field.Name, typeof(SpriteRenderer)));
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                // The component is looked up by its type's name. The script's own object is used
                // when it carries that type; otherwise the object named after the field is used,
                // made when none exists.
                GameObject owner = script.gameObject.GetComponent(type.Name) != null ? script.gameObject : Named(field.Name);
                field.SetValue(script, owner.GetComponent(type.Name) ?? owner.AddComponent(type));
            }
        }
    }

    /// <summary>
    /// The types are added only when the object is new. An object that is found is returned
    /// unchanged.
    /// </summary>
    static GameObject Named(string name, params Type[] types)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            found = new GameObject(name);
            foreach (Type type in types)
            {
                found.AddComponent(type);
            }
            // An Animator is added only when types were given. Component fields call Named with no
            // types, so their objects never get one here.
            if (types.Length > 0 && Array.IndexOf(animated, name) >= 0)
            {
                found.AddComponent<Animator>();
            }
        }
        return found;
    }
}
