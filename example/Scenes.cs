using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// What the scene files hold: a builder a scene name makes the scripts' objects and sets their
/// serialized fields. Art is not drawn: Images and Renderers are blank placeholders.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("MainMenuScene", MainMenu);
        SceneManager.Register("Garage", Garage);
        SceneManager.Register("ReplayMenu", ReplayMenu);
        // Every car scene in GarageManager.sceneNames gets the same run layout; only the scene
        // name differs.
        foreach (string sceneName in GarageManager.sceneNames)
        {
            SceneManager.Register(sceneName, Run);
        }
    }

    /// <summary>
    /// Sets serialized fields by name, as a scene file does.
    /// </summary>
    public static T Set<T>(T script, params (string field, object value)[] fields)
    {
        foreach ((string field, object value) in fields)
        {
            // A name that matches no instance field makes GetField return null and this call
            // throw. A private field declared on a base class is not found either. The value must
            // be assignable to the field's type.
            script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }
        return script;
    }

    public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set before the position, so x and y are world coordinates. A lane made at
        // (-3, 14) under SpawnPositions at (0, 14) gets local position (-3, 0).
        go.transform.SetParent(parent);
        go.transform.position = new Vector2(x, y);
        return go;
    }

    public static Text Label(string name)
    {
        return Make(name).AddComponent<Text>();
    }

    public static GameObject Picture(string name, bool shown)
    {
        GameObject go = Make(name);
        go.AddComponent<Image>();
        go.SetActive(shown);
        return go;
    }

    public static GameObject[] Pictures(string name, bool shown)
    {
        // Five objects named name0 to name4, one per car; the tests find them as Car3, Buy1 and so
        // on.
        return Enumerable.Range(0, 5).Select(i => Picture(name + i, shown)).ToArray();
    }

    public static Collider2D Box(GameObject go, float width, float height, bool trigger)
    {
        Collider2D box = go.AddComponent<Collider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// A car: drawn, moved by its body, and solid.
    /// </summary>
    public static GameObject Car(string name, string tag, float x = 0, float y = 0)
    {
        GameObject car = Make(name, x, y, null, tag);
        car.AddComponent<Rigidbody2D>();
        car.AddComponent<Renderer>();
        Box(car, 1, 2, false);
        return car;
    }

    static void MainMenu()
    {
        Set(Make("MainMenu").AddComponent<MainMenuManager>(), ("moneyText", Label("Money")), ("MainCarsIMG", Pictures("Car", false)));
    }

    static void Garage()
    {
        Set(Make("Garage").AddComponent<GarageManager>(), ("moneyText", Label("Money")), ("NoMoneyIMG", Picture("NoMoney", false)),
            ("carsOwned", new int[5]), ("carsInView", Pictures("Car", false)), ("buyButtons", Pictures("Buy", true)),
            ("useButtons", Pictures("Use", false)), ("usingButtons", Pictures("InUse", false)));
    }

    static void ReplayMenu()
    {
        Set(Make("Results").AddComponent<ReplayManager>(), ("YourScore", Label("Score")), ("distanceText", Label("Distance")),
            ("moneyText", Label("MoneyEarned")), ("scoreText", Label("HighScore")));
    }

    /// <summary>
    /// A run: the player's car, the camera with the exit point below the screen, the spawn points
    /// ahead with the safepoint over them, the traffic and the road.
    /// </summary>
    static void Run()
    {
        Make("GameManager").AddComponent<GameManager>();
        GameObject car = Car("Player", "Player");
        car.AddComponent<AudioSource>();
        Set(car.AddComponent<MainCarController>(), ("carDistance", Label("Distance")), ("CoinsText", Label("Coins")),
            ("ScoreText", Label("Score")), ("CoinSFX", new AudioClip()), ("SpeedXAxis", 5f), ("MinSpeed", 100f), ("MaxSpeed", 400f));

        GameObject camera = Make("Camera", 0, 4);
        Set(camera.AddComponent<CameraFollower2>(), ("MainCar", car.transform));
        // Made at world y -5 under the camera at y 4, the exit point sits 9 below the camera and
        // keeps that offset as the camera follows the car.
        Box(Make("ExitPoint", 0, -5, camera.transform, "exitpoint"), 20, 1, true);

        GameObject spawns = Make("SpawnPositions", 0, 14);
        Set(spawns.AddComponent<SpawnPositionsMoveByCar>(), ("MainCarTransform", car.transform));
        // Four lanes 2 apart, at x -3, -1, 1 and 3, children of the spawn points so they move with
        // them.
        Transform[] lanes = new[] { -3f, -1f, 1f, 3f }.Select(x => Make("Lane", x, 14, spawns.transform).transform).ToArray();
        // At 8 wide about x 0, the safepoint spans x -4 to 4 and so covers all four lanes.
        Box(Make("SafePoint", 0, 14, spawns.transform, "safepoint"), 8, 2.5f, true);

        // Enemy takes the index, so the four prefabs are named Enemy0 to Enemy3.
        Set(Make("SpawnEnemyManager").AddComponent<SpawnEnemyManager>(), ("MaxCarsOnScreen", 5), ("NoCollisionPower", Pickup()),
            ("ParentEnemy", Make("Traffic").transform), ("CoinsTrack", CoinsTrack()), ("SpawnPositions", lanes),
            ("Enemies", Enumerable.Range(0, 4).Select(Enemy).ToArray()));

        GameObject road = Make("Road");
        road.AddComponent<Renderer>();
        Set(Make("Tiles").AddComponent<TilesManager>(), ("Tiles", new[] { Host.Prefab(road) }), ("MainCarsTiles", new GameObject[0]));
    }

    public static GameObject Enemy(int index)
    {
        GameObject enemy = Car("Enemy" + index, "enemy");
        enemy.AddComponent<EnemyMover>();
        // The Break trigger spans y 1 to 2, directly ahead of the 2-long body, which ends at y 1.
        Box(Make("Break", 0, 1.5f, enemy.transform), 0.8f, 1, true).gameObject.AddComponent<BreakTrigger>();
        return Host.Prefab(enemy);
    }

    public static GameObject CoinsTrack()
    {
        GameObject track = Make("CoinsTrack");
        for (int i = 0; i < 3; i++)
        {
            // Three coins 1.5 apart, at local y 0, 1.5 and 3.
            GameObject coin = Make("Coin", 0, i * 1.5f, track.transform, "coin");
            coin.AddComponent<Renderer>();
            coin.AddComponent<CoinManager>();
            Box(coin, 0.8f, 0.8f, true);
        }
        return Host.Prefab(track);
    }

    public static GameObject Pickup()
    {
        GameObject pickup = Make("NoCollisionPower");
        pickup.AddComponent<Renderer>();
        pickup.AddComponent<NoCollisionPowerRotation>();
        Box(pickup, 1, 1, true);
        return Host.Prefab(pickup);
    }
}
