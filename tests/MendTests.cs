using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The four slips that gave wrong results in the jobs.
/// </summary>
public class MendTests : GameTest
{
    [Fact]
    public void AnEnemyThatMeetsABreakTakesTheSecondOfTheCarsSpeeds()
    {
        GameObject enemy = Scenes.Car("Enemy", "enemy");
        Scenes.Set(enemy.AddComponent<CarEnemyMove>(), ("carsSpeed", new[] { 100f, 40f }));
        enemy.AddComponent<EnemyController>();
        Scenes.Box(Scenes.Make("Break", 0, 1), 1, 1, true).tag = "break";
        Seconds(0.1f);
        Assert.Equal(40f, CarEnemyMove.speed);
    }

    [Fact]
    public void UseSavesTheCarThatWasUsedNotTheOneOnView()
    {
        PlayerPrefs.SetInt("totalMoney", 1000);
        Load("Garage");
        Find<GarageManager>().buyButtonIndex(2);
        Find<GarageManager>().useButtonIndex(2);
        Find<GarageManager>().BackButton();
        Program.Run(1);
        Find<MainMenuManager>().PlayBT();
        Program.Run(1);
        Assert.Equal("_2Audi", SceneManager.activeScene);
    }

    [Fact]
    public void ACrashBanksOnlyTheCoinsOfItsOwnRun()
    {
        CoinManager.CoinsMadeInGame = 7;
        Load("_0PickUp");
        Scenes.Car("Truck", "enemy", 0, 1.5f);
        Seconds(0.1f);
        Assert.Equal("ReplayMenu", SceneManager.activeScene);
        Assert.Equal(0, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal("Money earned: 0", TextOf("MoneyEarned"));
    }

    [Fact]
    public void TheSecondCarComesAloneAndInAnotherLane()
    {
        Load("_0PickUp");
        Find<MainCarController>().GetComponent<Collider2D>().enabled = false;
        Find<MainCarController>().AccelerationButtonON();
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
