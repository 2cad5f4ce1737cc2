/*
 * Runs the lobby with the host's input lines and checks the shop, balance, sound toggle, model and
 * scene buttons against the save files and what the lobby shows. The prices follow from the
 * numbers: Sport 100 (250 to 150), Sky 120 (150 to 30) and Cop 300, which the 1000 to 480 test
 * confirms.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LobbyTests : GameTest
{
    [Fact]
    public void CarShopBuysWhatTheBalanceCoversAndEquipsWhatIsBought()
    {
        SaveSystem.SavePlayer(250);
        Load("Lobby");
        Run("click Shop", "click Sport");

        // The purchase is saved at once, while MoneyText still shows 200 and counts down to 150
        // within 0.1 s; the Price label under Sport is hidden.
        Assert.Equal(150, SaveSystem.LoadPlayer().money);
        Assert.Equal("200", Text("MoneyText"));
        Assert.False(Shown("Sport", "Price"));
        Run("wait 0.1");
        Assert.Equal("150", Text("MoneyText"));

        // Cop costs more than 150, so the no-money sound plays, the panel shows for under two
        // seconds and the balance stays.
        Assert.Contains("Sound: NoMoneySound", Output(() => Run("click Cop")));
        Assert.NotNull(Find("NoMoneyPanel"));
        Assert.Equal(150, SaveSystem.LoadPlayer().money);
        Run("wait 2");
        Assert.Null(Find("NoMoneyPanel"));

        // Clicking a car already bought equips it: only Sport shows its EquippedPanel, and after
        // leaving the shop the single lobby model is SportBody.
        Run("click Sport");
        Assert.True(Shown("Sport", "EquippedPanel"));
        Assert.False(Shown("Sedan", "EquippedPanel"));
        Run("click Back");
        Assert.Equal("SportBody", Find("LobbyAnimation").transform.GetChild(0).name);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<LobbyAnimation>());
        Assert.Contains(SaveSystem.LoadShop().shopItems, car => car.itemTag == "Sport" && car.bought && car.equipped);
    }

    [Fact]
    public void ColourShopBuysWhatTheBalanceCoversAndEquipsWhatIsBought()
    {
        SaveSystem.SavePlayer(150);
        Load("Lobby");
        Run("click Shop", "click Sky", "wait 0.2");

        Assert.Equal(30, SaveSystem.LoadPlayer().money);
        Assert.Equal("30", Text("MoneyText"));
        // Night is not affordable with 30 left, and buying Sky alone leaves the background white
        // until Sky is clicked again to equip it.
        Run("click Night");
        Assert.NotNull(Find("NoMoneyPanel"));
        Assert.Equal(Colour("#FFFFFF"), Camera.main.backgroundColor);

        Run("click Sky", "click Back");
        Assert.Equal(Colour("#87CEEB"), Camera.main.backgroundColor);
        Assert.Contains(SaveSystem.LoadColor().colorItems, colour => colour.colorTag == "Sky" && colour.bought && colour.equipped);
    }

    [Fact]
    public void PurchasesInOneVisitAreAllTakenFromTheSavedBalance()
    {
        SaveSystem.SavePlayer(1000);
        Load("Lobby");
        Run("click Shop", "click Sport", "click Sky", "click Cop", "wait 1");

        // All three prices come off the one saved balance: 1000 - 100 - 120 - 300 = 480.
        Assert.Equal(480, SaveSystem.LoadPlayer().money);
        Assert.Equal("480", Text("MoneyText"));
    }

    [Fact]
    public void LobbyShowsTheBalanceAndShowsHidesAndTurnsTheModel()
    {
        SaveSystem.SavePlayer(750);
        Load("Lobby");
        Quaternion before = Find("LobbyAnimation").transform.rotation;
        Run("wait 0.5");
        // The lobby model turns within half a second and is hidden while the shop is open.
        Assert.NotEqual(before, Find("LobbyAnimation").transform.rotation);

        Run("click Shop");
        Assert.Equal("750", Text("MoneyText"));
        Assert.Null(Find("LobbyAnimation"));
        Run("click Back");
        Assert.NotNull(Find("LobbyAnimation"));
    }

    [Fact]
    public void SoundToggleIsSavedAndRestoredInTheNextScene()
    {
        Load("Lobby");
        // Muting saves sound as true, and the next scene reads it and starts paused even though
        // the test had unpaused audio by hand.
        Run("click Sound");
        Assert.True(AudioListener.pause);
        Assert.Null(Find("SoundOnIcon"));
        Assert.True(SaveSystem.LoadSound().sound);

        AudioListener.pause = false;
        Run("click Play");
        Assert.True(AudioListener.pause);
        Assert.Null(Find("SoundOnIcon"));
        Run("click Sound");
        Assert.False(AudioListener.pause);
        Assert.NotNull(Find("SoundOnIcon"));
    }

    [Fact]
    public void FirstRunIsNotMuted()
    {
        Load("Lobby");
        Run("click Play");

        // With no saved sound choice, audio plays.
        Assert.False(AudioListener.pause);
        Assert.NotNull(Find("SoundOnIcon"));
    }

    [Fact]
    public void PlayLoadsTheGameAndQuitEndsIt()
    {
        Load("Lobby");
        bool quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed again, so it doesn't outlive this test.
        Application.quitting += onQuit;
        Run("click Quit");
        Application.quitting -= onQuit;
        Assert.True(quit);

        Run("click Play");
        Assert.Equal("SampleScene", SceneManager.GetActiveScene().name);
    }
}
