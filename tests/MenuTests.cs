/*
 * Drives the menu scripts through the named scenes. Each test seeds PlayerPrefs or static run
 * values, loads a scene with the GameTest helpers, calls the managers' button methods directly,
 * and checks the labels and images the scenes show. A button that changes scene only marks the
 * scene as pending, so each such press is followed by Program.Run(1) before
 * SceneManager.activeScene is read. The garage's purchases and choices reach the main menu through
 * PlayerPrefs keys, which the reload in each test reads again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu, the garage and the results screen, through the scenes the game loads.
/// </summary>
public class MenuTests : GameTest
{
    [Fact]
    public void TheMainMenuShowsTheChosenCarAndTheMoney()
    {
        // The main menu reads "totalMoney" and "masinaSelectata" when it is built, so they are set
        // before Load. With car 3 chosen, Car3 is expected to be the car image shown and Car0
        // hidden.
        PlayerPrefs.SetInt("totalMoney", 300);
        PlayerPrefs.SetInt("masinaSelectata", 3);
        Load("MainMenuScene");
        Assert.Equal("300", TextOf("Money"));
        Assert.True(Shown("Car3"));
        Assert.False(Shown("Car0"));
    }

    [Fact]
    public void PlayLoadsTheChosenCarsRunGarageTheGarageAndQuitEndsTheGame()
    {
        PlayerPrefs.SetInt("masinaSelectata", 4);
        Load("MainMenuScene");
        Find<MainMenuManager>().PlayBT();
        // Play only marks the next scene as pending, and this frame builds it. With car 4 chosen,
        // Play is expected to load "_4Viper".
        Program.Run(1);
        Assert.Equal("_4Viper", SceneManager.activeScene);
        // Each button is pressed from a freshly loaded main menu, because the previous press
        // replaced the scene.
        Load("MainMenuScene");
        Find<MainMenuManager>().GarageBT();
        Program.Run(1);
        Assert.Equal("Garage", SceneManager.activeScene);
        Load("MainMenuScene");
        Find<MainMenuManager>().QuitBT();
        // No frame runs after QuitBT, so Application.quitting is expected to be set during the
        // call itself.
        Assert.True(Application.quitting);
    }

    [Fact]
    public void TheRewardedAdPaysOnlyWhenWatchedToTheEnd()
    {
        Load("MainMenuScene");
        // GameTest sets Advertisement.result to Finished, so the first ad pays 200 into an empty
        // balance. Skipped and Failed ads must leave the balance at 200.
        Find<MainMenuManager>().PlayADMoney();
        Assert.Equal(200, PlayerPrefs.GetInt("totalMoney"));
        Advertisement.result = ShowResult.Skipped;
        Find<MainMenuManager>().PlayADMoney();
        Advertisement.result = ShowResult.Failed;
        Find<MainMenuManager>().PlayADMoney();
        Assert.Equal(200, PlayerPrefs.GetInt("totalMoney"));
    }

    [Fact]
    public void ATapOnACarInTheGarageShowsIt()
    {
        Load("Garage");
        Find<GarageManager>().masinaIndex(3);
        Assert.True(Shown("Car3"));
        Assert.False(Shown("Car0"));
    }

    [Fact]
    public void BuyingWithEnoughMoneyKeepsTheCarOwnedOnTheNextVisit()
    {
        PlayerPrefs.SetInt("totalMoney", 600);
        Load("Garage");
        // Car 1 costs 500, so 600 - 500 leaves the "100" shown. Loading the garage again rebuilds
        // every object, so Buy1 staying hidden shows that the purchase was saved.
        Find<GarageManager>().buyButtonIndex(1);
        Program.Run(1);
        Assert.Equal("100", TextOf("Money"));
        Assert.False(Shown("Buy1"));
        Assert.True(Shown("Use1"));
        Load("Garage");
        Assert.False(Shown("Buy1"));
        Assert.True(Shown("Use1"));
    }

    [Fact]
    public void BuyingWithTooLittleMoneyShowsTheNoMoneyImageForThreeSeconds()
    {
        PlayerPrefs.SetInt("totalMoney", 600);
        Load("Garage");
        Find<GarageManager>().buyButtonIndex(2);
        Assert.True(Shown("NoMoney"));
        // At 60 frames a second, 2.9 s is 174 frames. The extra 0.2 s brings the total to 186
        // frames, just past the 180 frames in three seconds.
        Seconds(2.9f);
        Assert.True(Shown("NoMoney"));
        Seconds(0.2f);
        Assert.False(Shown("NoMoney"));
        Assert.True(Shown("Buy2"));
        // Car 2 costs more than 600, so the failed purchase leaves the balance unchanged.
        Assert.Equal(600, PlayerPrefs.GetInt("totalMoney"));
    }

    [Fact]
    public void UseMarksTheCarInUseAndTheMainMenuShowsIt()
    {
        PlayerPrefs.SetInt("totalMoney", 600);
        Load("Garage");
        Find<GarageManager>().buyButtonIndex(1);
        Find<GarageManager>().useButtonIndex(1);
        Assert.True(Shown("InUse1"));
        Find<GarageManager>().useButtonIndex(0);
        Assert.True(Shown("InUse0"));
        Assert.False(Shown("InUse1"));
        // Car 1 is put back in use before leaving, so the main menu should show Car1 instead of
        // the default Car0.
        Find<GarageManager>().useButtonIndex(1);
        Find<GarageManager>().BackButton();
        Program.Run(1);
        Assert.Equal("MainMenuScene", SceneManager.activeScene);
        Assert.True(Shown("Car1"));
        Assert.False(Shown("Car0"));
    }

    [Fact]
    public void TheResultsShowTheRunAndReplayOrMainMenuGoOn()
    {
        // The results screen reads the run's static values and the saved high score. The distance
        // 12.34 is shown to one decimal as "12.3", and the saved 30 stays as the high score over
        // the run's 25.
        MainCarController.distanceTravelled = 12.34f;
        MainCarController.score = 25;
        CoinManager.CoinsMadeInGame = 4;
        PlayerPrefs.SetFloat("HighScore", 30);
        PlayerPrefs.SetInt("masinaSelectata", 1);
        Load("ReplayMenu");
        Assert.Equal("12.3", TextOf("Distance"));
        Assert.Equal("Money earned: 4", TextOf("MoneyEarned"));
        Assert.Equal("25", TextOf("Score"));
        Assert.Equal("HighScore: 30", TextOf("HighScore"));
        Find<ReplayManager>().ReplayBT();
        Program.Run(1);
        Assert.Equal("_1MuscleCar", SceneManager.activeScene);
        Load("ReplayMenu");
        Find<ReplayManager>().MainMenuBT();
        Program.Run(1);
        Assert.Equal("MainMenuScene", SceneManager.activeScene);
    }

    [Fact]
    public void ACrashBanksOnlyTheCoinsOfItsOwnRun()
    {
        // Coins left over from an earlier run must not be banked. Loading the run starts a new
        // count, so the crash banks 0 and reports "Money earned: 0".
        CoinManager.CoinsMadeInGame = 7;
        Load("_0PickUp");
        // An enemy-tagged car is added to the run, and within a tenth of a second the run is
        // expected to end in the results scene.
        Scenes.Car("Truck", "enemy", 0, 1.5f);
        Seconds(0.1f);
        Assert.Equal("ReplayMenu", SceneManager.activeScene);
        Assert.Equal(0, PlayerPrefs.GetInt("totalMoney"));
        Assert.Equal("Money earned: 0", TextOf("MoneyEarned"));
    }
}
