/*
 * Plays runs in the "_0PickUp" scene. xUnit makes a new RunTests instance per test, so each test
 * starts from a freshly loaded scene with the player's MainCarController in car. Each test then
 * places objects relative to the car, runs frames, and checks speeds, positions, labels and saved
 * values. Tests that aren't about collisions turn off the car's Collider2D, so traffic can't end
 * the run early. The static MainCarController.CurrentSpeed and score, which GameTest resets, are
 * read directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// A run, through the run scene that Play loads.
/// </summary>
public class RunTests : GameTest
{
    readonly MainCarController car;

    public RunTests()
    {
        Load("_0PickUp");
        car = Find<MainCarController>();
    }

    static GameObject Ahead(GameObject prefab, Transform car, float distance)
    {
        // Copies the prefab and places the copy distance units straight above the car, which
        // drives along +y.
        GameObject copy = Object.Instantiate(prefab);
        copy.transform.position = car.position + Vector3.up * distance;
        return copy;
    }

    [Fact]
    public void AccelerateBrakeAndCoastKeepTheSpeedInBoundsTiltSteersAndTheScoreGrows()
    {
        car.GetComponent<Collider2D>().enabled = false;
        // Speed starts at 100, and a 1/30 s frame sets the y velocity to 100 × 0.02 = 2. Six
        // seconds of acceleration reach 400–410, one second of coasting drops to 370–395, and two
        // seconds of braking bring it to 73–99.
        Assert.Equal(100, MainCarController.CurrentSpeed);
        Host.Frame(1f / 30);
        Assert.Equal(100 * 0.02f, car.GetComponent<Rigidbody2D>().velocity.y, 4);
        car.AccelerationButtonON();
        Seconds(6);
        Assert.InRange(MainCarController.CurrentSpeed, 400, 410);
        car.AccelerationButtonOFF();
        Seconds(1);
        Assert.InRange(MainCarController.CurrentSpeed, 370, 395);
        car.BreakButtonON();
        Seconds(2);
        Assert.InRange(MainCarController.CurrentSpeed, 73, 99);
        float x = car.transform.position.x;
        // A tilt of 0.5 moves the car 2.4–2.6 sideways in a second, while a tilt of 0.05 moves it
        // not at all. The extra frame lets the new tilt take hold before x is read.
        Input.acceleration = new Vector3(0.5f, 0, 0);
        Seconds(1);
        Assert.InRange(car.transform.position.x - x, 2.4f, 2.6f);
        Input.acceleration = new Vector3(0.05f, 0, 0);
        Program.Run(1);
        x = car.transform.position.x;
        Seconds(1);
        Assert.Equal(x, car.transform.position.x);
        Assert.True(float.Parse(TextOf("Distance")) > 20);
        Assert.Equal(MainCarController.score.ToString(), TextOf("Score"));
        float best = PlayerPrefs.GetFloat("HighScore");
        Assert.True(best >= MainCarController.score && best > 40);
        // Reloading the run resets the score label to "0" but keeps the saved HighScore.
        Load("_0PickUp");
        Assert.Equal("0", TextOf("Score"));
        Assert.Equal(best, PlayerPrefs.GetFloat("HighScore"));
    }

    [Fact]
    public void TrafficComesAheadFromSpeed150AndGoesAtTheExitPoint()
    {
        car.GetComponent<Collider2D>().enabled = false;
        // At the starting speed of 100, no traffic comes within 5 s. Once speed reaches 150, the
        // first car appears 13 to 15 ahead and moves at enemySpeed × 0.02. It is gone once it has
        // fallen more than 3 behind the car.
        Seconds(5);
        Assert.Empty(Object.FindObjectsOfType<EnemyMover>());
        car.AccelerationButtonON();
        Assert.True(RunUntil(() => Object.FindObjectsOfType<EnemyMover>().Any(), 5));
        Assert.True(MainCarController.CurrentSpeed >= 150);
        EnemyMover first = Find<EnemyMover>();
        Assert.InRange(first.transform.position.y - car.transform.position.y, 13, 15);
        Host.Frame(1f / 30);
        Assert.Equal(first.enemySpeed * 0.02f, first.GetComponent<Rigidbody2D>().velocity.y, 4);
        Assert.True(RunUntil(() => !Object.FindObjectsOfType<EnemyMover>().Contains(first), 20));
        Assert.True(first.transform.position.y < car.transform.position.y - 3);
    }

    [Fact]
    public void TrafficWaitsWhileTheSafepointIsTaken()
    {
        car.GetComponent<Collider2D>().enabled = false;
        // The blocker is parented to the spawn points object and given speed 0, so it sits where
        // cars are spawned. While it stays there, no second car comes in 6 s. Once it is moved
        // away to (20, 0), traffic resumes within 5 s.
        GameObject blocker = Object.Instantiate(Scenes.Enemy(0), Find<SpawnPositionsMoveByCar>().transform);
        blocker.GetComponent<EnemyMover>().enemySpeed = 0;
        car.AccelerationButtonON();
        Seconds(6);
        Assert.Single(Object.FindObjectsOfType<EnemyMover>());
        blocker.transform.position = new Vector2(20, 0);
        Assert.True(RunUntil(() => Object.FindObjectsOfType<EnemyMover>().Length > 1, 5));
    }

    [Fact]
    public void ACarThatMeetsAnotherAheadOfItTakesItsSpeed()
    {
        // Both cars are in lane x 12, with the slower one 6 ahead. The car at 240 catches up and
        // is expected to take the other's 60.
        GameObject ahead = Object.Instantiate(Scenes.Enemy(0));
        ahead.transform.position = new Vector2(12, 8);
        ahead.GetComponent<EnemyMover>().enemySpeed = 60;
        EnemyMover behind = Object.Instantiate(Scenes.Enemy(1)).GetComponent<EnemyMover>();
        behind.transform.position = new Vector2(12, 2);
        behind.enemySpeed = 240;
        Assert.True(RunUntil(() => behind.enemySpeed == 60, 5));
    }

    [Fact]
    public void CoinTracksComeAheadAndACoinDrivenThroughCountsAndGoes()
    {
        // After 10.1 s, a coin track is expected more than 10 above the car. A track put 2 ahead
        // yields "3" coins within 3 s, and every collected coin leaves the track.
        Seconds(10.1f);
        Assert.True(Find<CoinManager>().transform.position.y > car.transform.position.y + 10);
        GameObject track = Ahead(Scenes.CoinsTrack(), car.transform, 2);
        Seconds(3);
        Assert.Equal("3", TextOf("Coins"));
        Assert.DoesNotContain(Object.FindObjectsOfType<CoinManager>(), c => c.transform.parent == track.transform);
    }

    [Fact]
    public void ThePickupGivesSpeed700AndBlinksForFiveSecondsThroughTrafficThenBackTo100()
    {
        Renderer look = car.GetComponent<Renderer>();
        // The pickup sets the speed to 700, and the car's Renderer blinks off and on. An enemy 4
        // ahead during this doesn't end the run. Within 3 more seconds the speed is back to 100
        // and the Renderer stays on.
        Ahead(Scenes.Pickup(), car.transform, 2);
        Seconds(0.5f);
        Assert.Equal(700, MainCarController.CurrentSpeed);
        Assert.True(RunUntil(() => !look.enabled, 1));
        Assert.True(RunUntil(() => look.enabled, 1));
        Ahead(Scenes.Enemy(0), car.transform, 4);
        Seconds(1);
        Assert.Equal("_0PickUp", SceneManager.activeScene);
        Assert.Equal(700, MainCarController.CurrentSpeed);
        Assert.True(RunUntil(() => MainCarController.CurrentSpeed == 100, 3));
        Assert.True(look.enabled);
    }

    [Fact]
    public void TheRoadGoesOnAndTheCameraAndSpawnPointsKeepTheirDistance()
    {
        car.GetComponent<Collider2D>().enabled = false;
        Transform at = car.transform;
        // Returns the y positions of the road copies, which start at 15, 30 and 45. Once the car
        // passes 31, the tile at 15 gives way to one at 60, while the camera and spawn points stay
        // 4 and 14 above the car.
        float[] Tiles() => Object.FindObjectsOfType<Renderer>().Where(r => r.name == "Road(Clone)").Select(r => r.transform.position.y).ToArray();
        Assert.Equal(new[] { 15f, 30f, 45f }, Tiles());
        car.AccelerationButtonON();
        Assert.True(RunUntil(() => at.position.y > 31, 20));
        Assert.Equal(new[] { 30f, 45f, 60f }, Tiles());
        Assert.Equal(4, Find<CameraFollower2>().transform.position.y - at.position.y, 3);
        Assert.Equal(14, Find<SpawnPositionsMoveByCar>().transform.position.y - at.position.y, 3);
    }

    [Fact]
    public void ACrashBanksTheCoinsKeepsTheHighScoreEndsTheGameAndShowsTheResults()
    {
        // The coins from the track are banked on the crash: 3 go to totalMoney, HighScore is set
        // to the run's score, and the results scene loads.
        Ahead(Scenes.CoinsTrack(), car.transform, 2);
        Seconds(3);
        GameManager run = GameManager.instance;
        Ahead(Scenes.Enemy(0), car.transform, 1.5f);
        Seconds(0.1f);
        Assert.True(run.GameOver);
        Assert.Equal("ReplayMenu", SceneManager.activeScene);
        Assert.Equal(3, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal(MainCarController.score, PlayerPrefs.GetFloat("HighScore"));
        Assert.Equal("Money earned: 3", TextOf("MoneyEarned"));
    }

    [Fact]
    public void TheSecondCarComesAloneAndInAnotherLane()
    {
        car.GetComponent<Collider2D>().enabled = false;
        car.AccelerationButtonON();
        // Each enemy is examined only in the frame it first appears, tracked by instance id. At
        // most two appear in one frame, never in the same lane, and at least one frame must bring
        // two.
        HashSet<int> seen = new HashSet<int>();
        int pairs = 0;
        for (int frame = 0; frame < 30 * 60; frame++)
        {
            Program.Run(1);
            float[] lanes = Object.FindObjectsOfType<EnemyMover>().Where(e => seen.Add(e.GetInstanceID())).Select(e => e.transform.position.x).ToArray();
            Assert.True(lanes.Length <= 2);
            Assert.Equal(lanes.Length, lanes.Distinct().Count());
            pairs += lanes.Length == 2 ? 1 : 0;
        }
        Assert.True(pairs > 0);
    }
}
