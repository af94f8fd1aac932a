/*
 * Tests scripts that no registered scene builds, by assembling each script's objects by hand.
 * Scenes helpers make the objects, Scenes.Set fills the scripts' fields by name as a scene file
 * would, and Field reads private fields back. Prefabs carry a Renderer, so Previews, which lists
 * every Renderer's name, counts the copies a script spawns. Each test then runs frames and checks
 * positions, velocities, PlayerPrefs values and which images are shown. Scripts share static state
 * such as CarController.Coins and CarEnemyMove.speed, which GameTest puts back to its first values
 * before each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The older one-scene scripts, which no named scene holds, on small layouts of objects as their
/// scene would hold them.
/// </summary>
public class OneSceneTests : GameTest
{
    /// <summary>
    /// Reads a non-public instance field by name. For a misspelt or public field, GetField returns
    /// null and the call throws NullReferenceException. A wrong T throws InvalidCastException.
    /// </summary>
    static T Field<T>(object script, string name)
    {
        return (T)script.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(script);
    }

    /// <summary>
    /// The Renderer is what Previews looks for. The object is handed to Host.Prefab, and whatever
    /// that returns is what the scripts copy.
    /// </summary>
    static GameObject Prefab(string name)
    {
        GameObject go = Scenes.Make(name);
        go.AddComponent<Renderer>();
        return Host.Prefab(go);
    }

    [Fact]
    public void IconPreviewMakesOneImagePerSpriteNamedInOrder()
    {
        // With two sprites, the images are expected to be named icon0 and icon1 in sprite order,
        // each holding its sprite and each parented to Icons.
        Sprite[] sprites = { new Sprite(), new Sprite() };
        Scenes.Make("Icons").AddComponent<IconPreview>().icons = sprites;
        Program.Run(1);
        Image[] images = Object.FindObjectsOfType<Image>();
        Assert.Equal(new[] { "icon0", "icon1" }, images.Select(i => i.name));
        Assert.Equal(sprites, images.Select(i => i.sprite));
        Assert.All(images, i => Assert.Equal("Icons", i.transform.parent.name));
    }

    [Fact]
    public void MapResetSendsATileAtItsResetPositionBackToItsStart()
    {
        // The tile starts at (2, 0) and falls 30 a second, so after 0.2 s it is near y -6, not yet
        // at resetPosition -10. Within the next second it passes -10 and is expected back at
        // startPosition 20, so y rises above 10 while x stays 2.
        GameObject tile = Scenes.Make("Tile", 2, 0);
        Scenes.Set(tile.AddComponent<MapReset>(), ("resetPosition", -10f), ("startPosition", 20f));
        tile.AddComponent<Rigidbody2D>().velocity = new Vector2(0, -30);
        Seconds(0.2f);
        Assert.InRange(tile.transform.position.y, -10, -1);
        Assert.True(RunUntil(() => tile.transform.position.y > 10, 1));
        Assert.Equal(2, tile.transform.position.x);
    }

    static CarController OldCar()
    {
        // The GameManager is made first so that GameManager.instance exists when the crash is
        // checked.
        Scenes.Make("GameManager").AddComponent<GameManager>();
        CarController car = Scenes.Set(Scenes.Car("Player", "Player").AddComponent<CarController>(), ("scoreText", Scenes.Label("Score")),
            ("coinsText", Scenes.Label("Coins")), ("MainCoinText", Scenes.Label("MainCoins")), ("highScoreText", Scenes.Label("HighScore")),
            ("GarageMenu", Scenes.Make("GarageMenu")), ("MainMenu", Scenes.Make("MainMenu")));
        // With dirSpeed 5 and a tilt of 0.4, the test expects a sideways velocity of 0.4 × 5 = 2.
        car.dirSpeed = 5;
        return car;
    }

    [Fact]
    public void CarControllerSteersScoresAndPaysItsCoinsOnceWhenItTouchesAnEnemy()
    {
        CarController car = OldCar();
        Input.acceleration = new Vector3(0.4f, 0, 0);
        Seconds(4.1f);
        Assert.Equal(2, car.GetComponent<Rigidbody2D>().velocity.x, 3);
        Assert.Equal(60, car.ScoreNr);
        Assert.Equal(60, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal("HighScore: 60", TextOf("HighScore"));
        // The enemy is placed at the car's x so the two meet. After the contact the score stays at
        // 60, and 6 coins are paid once rather than once per frame of contact.
        Scenes.Car("Enemy", "enemy", car.transform.position.x, 0);
        Seconds(2.1f);
        Assert.True(GameManager.instance.GameOver);
        Assert.Equal(60, car.ScoreNr);
        Assert.Equal(6, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal("Earned: 6", TextOf("Coins"));
    }

    [Fact]
    public void CarControllerSwitchesTheMenusAndCharges()
    {
        // The car starts with 2000 saved coins. Cumparare1100 is expected to leave "900", a charge
        // of 1100, and the later crash leaves TotalCoins at 900.
        PlayerPrefs.SetInt("TotalCoins", 2000);
        CarController car = OldCar();
        Program.Run(1);
        car.GarageBT();
        Assert.False(Field<GameObject>(car, "MainMenu").activeSelf);
        Assert.True(Field<GameObject>(car, "GarageMenu").activeSelf);
        car.Cumparare1100();
        Program.Run(1);
        Assert.Equal("900", TextOf("MainCoins"));
        Scenes.Car("Enemy", "enemy", car.transform.position.x, 0);
        Seconds(0.1f);
        Assert.Equal(900, PlayerPrefs.GetInt("TotalCoins"));
        car.BackBT();
        Assert.True(Field<GameObject>(car, "MainMenu").activeSelf);
        Assert.False(Field<GameObject>(car, "GarageMenu").activeSelf);
    }

    static CarSelector Selector()
    {
        // Builds the garage's picture sets. The tests read Car, InGame and Use pictures by car
        // index, while the Buy index is one lower than the car's: car 2's button is Buy1 and car
        // 1's is Buy0.
        return Scenes.Set(Scenes.Make("Garage").AddComponent<CarSelector>(), ("masini", Scenes.Pictures("Car", false)),
            ("MainMenu", Scenes.Make("MainMenu")), ("GarageMenu", Scenes.Make("GarageMenu")), ("MoneyText", Scenes.Label("Money")),
            ("BuyButtons", Scenes.Pictures("Buy", true)), ("UseButtons", Scenes.Pictures("Use", true)),
            ("MasiniInJoc", Scenes.Pictures("InGame", false)), ("noMoney", Scenes.Picture("NoMoney", false)));
    }

    [Fact]
    public void CarSelectorBuysAndUsesTheCarOnView()
    {
        // Both coin stores are seeded with 30. Buying car 2 is expected to leave "25", so car 2
        // costs 5.
        PlayerPrefs.SetInt("TotalCoins", 30);
        CarController.Coins = 30;
        CarSelector selector = Selector();
        Program.Run(1);
        Assert.True(Shown("InGame0"));
        selector.masina2();
        Assert.True(Shown("Car2"));
        Assert.False(Shown("Car0"));
        selector.BuyBT();
        Program.Run(1);
        Assert.Equal("25", TextOf("Money"));
        Assert.False(Shown("Buy1"));
        // Moving to car 0 and back to car 2 redraws the view, and Buy1 must stay hidden once car 2
        // is owned.
        selector.masina0();
        selector.masina2();
        Assert.False(Shown("Buy1"));
        // Use saves MasinaSelectata as 2 and moves the InGame mark to car 2. Car 0's Use picture
        // reappears and car 2's goes.
        selector.UseBT();
        Assert.Equal(2, PlayerPrefs.GetInt("MasinaSelectata"));
        Assert.True(Shown("InGame2"));
        Assert.False(Shown("InGame0"));
        Assert.True(Shown("Use0"));
        Assert.False(Shown("Use2"));
        selector.BackButton();
        Assert.True(Field<GameObject>(selector, "MainMenu").activeSelf);
        Assert.False(Field<GameObject>(selector, "GarageMenu").activeSelf);
    }

    [Fact]
    public void CarSelectorWithNoMoneyShowsTheNoticeForThreeSecondsAndBuysNothing()
    {
        // No coins are seeded, so car 1 can't be bought. 3.1 s (186 frames) outlasts the
        // three-second notice. With 3 coins, car 2 at a price of 5 still can't be bought, and
        // nothing is spent or saved.
        CarSelector selector = Selector();
        Program.Run(1);
        selector.masina1();
        selector.BuyBT();
        Assert.True(Shown("NoMoney"));
        Seconds(3.1f);
        Assert.False(Shown("NoMoney"));
        Assert.True(Shown("Buy0"));
        Assert.Equal(0, PlayerPrefs.GetInt("masina1"));
        PlayerPrefs.SetInt("TotalCoins", 3);
        selector.masina2();
        selector.BuyBT();
        Assert.True(Shown("NoMoney"));
        Assert.Equal(3, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(0, PlayerPrefs.GetInt("masina2"));
    }

    static MoveCarsInGarage Carousel()
    {
        // The carousel has four car previews but only three Buy pictures, one for each of cars 1
        // to 3, so the tests read the Buy index as the car index minus one.
        return Scenes.Set(Scenes.Make("Garage").AddComponent<MoveCarsInGarage>(), ("MoneyText", Scenes.Label("Money")),
            ("CarsInGarage", Enumerable.Range(0, 4).Select(i => Prefab("Preview" + i)).ToArray()),
            ("SpawnGaragePosition", Scenes.Make("Stand", 0, 2).transform), ("PriceButtonsPosition", Scenes.Make("Prices").transform),
            ("BuyButtons", Enumerable.Range(0, 3).Select(i => Scenes.Picture("Buy" + i, true)).ToArray()),
            ("OwnedButtton", Scenes.Picture("Owned", false)), ("masini", Enumerable.Range(0, 4).Select(i => Scenes.Picture("Car" + i, true)).ToArray()),
            ("InUseBT", Scenes.Picture("InUse", false)), ("NotEnoughMoneyText", Scenes.Label("NotEnough")));
    }

    static string[] Previews()
    {
        // Returns the name of every Renderer found. The tests expect only spawned copies, named
        // with "(Clone)".
        return Object.FindObjectsOfType<Renderer>().Select(r => r.name).ToArray();
    }

    [Fact]
    public void MoveCarsInGarageStepsThroughFourCarsWithOnePreview()
    {
        MoveCarsInGarage garage = Carousel();
        Program.Run(1);
        Assert.Equal(new[] { "Preview0(Clone)" }, Previews());
        // Four presses from car 0 stop at car 3, the last car, without wrapping round. Later,
        // three presses left from car 2 likewise stop at car 0. Only one preview exists at a time,
        // so each step removes the old copy.
        for (int i = 0; i < 4; i++)
        {
            garage.RightBT();
        }
        Program.Run(1);
        Assert.Equal(new[] { "Preview3(Clone)" }, Previews());
        Assert.True(Shown("Buy2"));
        garage.LeftBT();
        Program.Run(1);
        Assert.Equal(new[] { "Preview2(Clone)" }, Previews());
        Assert.True(Shown("Buy1"));
        Assert.False(Shown("Buy2"));
        for (int i = 0; i < 3; i++)
        {
            garage.LeftBT();
        }
        Program.Run(1);
        Assert.Equal(new[] { "Preview0(Clone)" }, Previews());
    }

    [Fact]
    public void MoveCarsInGarageBuysTheCarOnViewAndPutsItInUse()
    {
        // With 10 coins, buying car 1 is expected to show "Money: 9", save Masina1 as 1, hide
        // Buy0, and make car 1 the car in use: Car1 shown and Car0 hidden.
        CarController.Coins = 10;
        MoveCarsInGarage garage = Carousel();
        Program.Run(1);
        Assert.True(Shown("InUse"));
        Assert.False(Shown("Car1"));
        garage.RightBT();
        Program.Run(1);
        Assert.True(Shown("Buy0"));
        garage.Buy500BT();
        Program.Run(1);
        Assert.Equal(1, PlayerPrefs.GetInt("Masina1"));
        Assert.Equal("Money: 9", TextOf("Money"));
        Assert.False(Shown("Buy0"));
        Assert.True(Shown("InUse"));
        Assert.True(Shown("Car1"));
        Assert.False(Shown("Car0"));
        garage.RightBT();
        Program.Run(1);
        Assert.True(Shown("Buy1"));
        garage.LeftBT();
        Program.Run(1);
        Assert.False(Shown("Buy1"));
        // Stepping to car 0 and back must keep car 1 marked as the car in use.
        garage.LeftBT();
        Program.Run(1);
        garage.RightBT();
        Program.Run(1);
        Assert.True(Shown("Car1"));
        Assert.False(Shown("Car0"));
    }

    [Fact]
    public void MoveCarsInGarageWithNoCoinsShowsTheNotEnoughMoneyText()
    {
        // With no coins, Buy800BT on car 2 fails. The NotEnough label is checked through its Text,
        // and 3.1 s later it is gone with Masina2 still 0.
        MoveCarsInGarage garage = Carousel();
        Program.Run(1);
        garage.RightBT();
        garage.RightBT();
        garage.Buy800BT();
        Program.Run(1);
        Assert.Contains(Object.FindObjectsOfType<Text>(), t => t.name == "NotEnough");
        Seconds(3.1f);
        Assert.DoesNotContain(Object.FindObjectsOfType<Text>(), t => t.name == "NotEnough");
        Assert.Equal(0, PlayerPrefs.GetInt("Masina2"));
    }

    [Fact]
    public void WorldMoveScrollsDownAndSpeedsUpBy20ASecondUpToItsMaximum()
    {
        Scenes.Make("GameManager").AddComponent<GameManager>();
        GameObject world = Scenes.Make("World");
        world.AddComponent<Rigidbody2D>();
        // MoveSpeed goes from 200 to 220 on the first frame and to 240 after one second, then
        // stops at 260, the first value past maxSpeed 250. The body's y velocity is -MoveSpeed ×
        // 0.02, here -5.2, and over the six seconds the world drops below y -20.
        WorldMove move = Scenes.Set(world.AddComponent<WorldMove>(), ("moveSpeed", 200f), ("maxSpeed", 250f));
        Program.Run(1);
        Assert.Equal(220, move.MoveSpeed);
        Seconds(1);
        Assert.Equal(240, move.MoveSpeed);
        Seconds(5);
        Assert.Equal(260, move.MoveSpeed);
        Assert.Equal(-260 * 0.02f, world.GetComponent<Rigidbody2D>().velocity.y, 3);
        Assert.True(world.transform.position.y < -20);
    }

    [Fact]
    public void SpawnerSendsACarEachWaitTwoEveryFourthAndStepsEveryFiveSeconds()
    {
        Scenes.Make("GameManager").AddComponent<GameManager>();
        Spawner spawner = Scenes.Set(Scenes.Make("Spawner").AddComponent<Spawner>(),
            ("enemy", Enumerable.Range(0, 5).Select(i => Prefab("Old" + i)).ToArray()),
            ("spawnPos", new[] { -2f, 0f, 2f }.Select(x => Scenes.Make("Lane", x, 10).transform).ToArray()));
        // Logs the frame of each new spawn. Every Renderer here is a spawned copy, so each rise in
        // the count adds that frame once per new copy. The count must never fall, or
        // Enumerable.Repeat gets a negative count and throws.
        List<int> spawnFrames = new List<int>();
        for (int frame = 0; frame < 25 * 60; frame++)
        {
            Program.Run(1);
            spawnFrames.AddRange(Enumerable.Repeat(frame, Previews().Length - spawnFrames.Count));
            // Frame 306 is 5 s plus six frames, the first step. At that point MoveSpeed is 20 and
            // waitForSpawn is 4 - 0.57 = 3.43.
            if (frame == 5 * 60 + 6)
            {
                Assert.Equal(20, Field<float>(spawner, "MoveSpeed"));
                Assert.Equal(4 - 0.57f, Field<float>(spawner, "waitForSpawn"), 4);
            }
        }
        // The first spawns come at frames 0 and 240, four seconds apart. A gap under 84 frames
        // (1.4 s) marks a quick extra spawn, and the first two such gaps come before entries 4 and
        // 9 of the list.
        Assert.Equal(new[] { 0, 4 * 60 }, spawnFrames.Take(2));
        Assert.Equal(new[] { 4, 9 }, Enumerable.Range(1, spawnFrames.Count - 1).Where(i => spawnFrames[i] - spawnFrames[i - 1] < 1.4f * 60).Take(2));
        // Every copy is expected to be at the lanes' y of 10 when the loop ends.
        Assert.All(Object.FindObjectsOfType<Renderer>(), r => Assert.Equal(10, r.transform.position.y));
        Seconds(11);
        // After 11 more seconds, MoveSpeed is expected to be 425.
        Assert.Equal(425, Field<float>(spawner, "MoveSpeed"));
    }

    [Fact]
    public void EnemiesDriveAtTheSharedSpeedAndGoAtTheExitPoint()
    {
        // Both enemies, in lanes -2 and 2, share the static CarEnemyMove.speed, which starts from
        // carsSpeed[0], 100. Each body's y velocity is therefore 100 × 0.02 = 2.
        Rigidbody2D[] bodies = new[] { -2f, 2f }.Select(x => Scenes.Car("Enemy", "enemy", x, 0)).Select(enemy =>
        {
            Scenes.Set(enemy.AddComponent<CarEnemyMove>(), ("carsSpeed", new[] { 100f, 40f }));
            enemy.AddComponent<EnemyController>();
            return enemy.GetComponent<Rigidbody2D>();
        }).ToArray();
        // The exitpoint box sits at y 6, across both lanes. Within 3 s both EnemyControllers are
        // expected to be gone.
        Scenes.Box(Scenes.Make("Exit", 0, 6, null, "exitpoint"), 10, 1, true);
        Program.Run(1);
        Assert.All(bodies, b => Assert.Equal(100 * 0.02f, b.velocity.y, 4));
        // Writing the static speed once changes both cars on the next frame, to 200 × 0.02 = 4.
        CarEnemyMove.speed = 200;
        Host.Frame(1f / 30);
        Assert.All(bodies, b => Assert.Equal(200 * 0.02f, b.velocity.y, 4));
        Assert.True(RunUntil(() => !Object.FindObjectsOfType<EnemyController>().Any(), 3));
    }

    [Fact]
    public void TheCamerasFollowTheCarAndTheFirstStopsAtGameOver()
    {
        // The GameManager is needed for GameIsOver. The car starts at (0, 1). When it moves to (3,
        // 10), the first camera keeps x 5 and goes to y 13, and the second keeps x 1 and its
        // starting gap of 4, reaching y 14. After GameIsOver the first camera stays at 13 while
        // the second follows to 24.
        Scenes.Make("GameManager").AddComponent<GameManager>();
        GameObject car = Scenes.Make("Car", 0, 1);
        GameObject first = Scenes.Make("Camera", 5, 0);
        Scenes.Set(first.AddComponent<CameraFollower>(), ("target", car));
        GameObject second = Scenes.Make("Camera2", 1, 5);
        Scenes.Set(second.AddComponent<CameraFollower2>(), ("MainCar", car.transform));
        Program.Run(1);
        car.transform.position = new Vector2(3, 10);
        Program.Run(1);
        Assert.Equal(new Vector2(5, 13), (Vector2)first.transform.position);
        Assert.Equal(new Vector2(1, 14), (Vector2)second.transform.position);
        GameManager.instance.GameIsOver();
        car.transform.position = new Vector2(3, 20);
        Program.Run(1);
        Assert.Equal(13, first.transform.position.y);
        Assert.Equal(24, second.transform.position.y);
    }

    [Fact]
    public void AnEnemyThatMeetsABreakTakesTheSecondOfTheCarsSpeeds()
    {
        // Meeting a box tagged "break" is expected to set the shared speed to carsSpeed[1], which
        // is 40.
        GameObject enemy = Scenes.Car("Enemy", "enemy");
        Scenes.Set(enemy.AddComponent<CarEnemyMove>(), ("carsSpeed", new[] { 100f, 40f }));
        enemy.AddComponent<EnemyController>();
        Scenes.Box(Scenes.Make("Break", 0, 1), 1, 1, true).tag = "break";
        Seconds(0.1f);
        Assert.Equal(40f, CarEnemyMove.speed);
    }
}
