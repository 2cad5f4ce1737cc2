/*
 * Plays the game scene through the lobby with the host's input lines (click, press, release, wait,
 * touch, part) and checks the scene afterwards: time scale, panels, car inputs, how road sections
 * spawn, pool and add distance, cops, the skull, earnings and ads. Play, Sections and Drive build
 * on GameTest's Load, Run and Find, so each test starts from the fresh save folder and fixed
 * random seed that the base constructor sets. Drive fires the car's contact with a section,
 * expects exactly one new section from it, then leaves and advances a frame; most section tests
 * chain it to walk along the road.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameSceneTests : GameTest
{
    /// <summary>
    /// Looked up by tag each time, so it is whichever car the scene spawned; its name tells which
    /// car was equipped.
    /// </summary>
    static GameObject Car => GameObject.FindWithTag("Player");

    static SpawnManager Spawner => Find("SpawnManager").GetComponent<SpawnManager>();

    /// <summary>
    /// Through the lobby, as the game goes (it saves the shop and colours that the game scene reads).
    /// </summary>
    static void Play(params string[] lobby)
    {
        // The lobby is loaded first so that its scripts save the shop and colour state before Play
        // loads the game scene; closing the tutorial afterwards leaves time running, as the
        // tutorial test checks.
        Load("Lobby");
        Run(lobby);
        Run("click Play", "click CloseTutorial");
    }

    static List<GameObject> Sections()
    {
        // Only sections on active objects are counted, so a section that has been put away drops
        // out of the list.
        return UnityEngine.Object.FindObjectsOfType<GroundSpawn>().Select(g => g.gameObject).ToList();
    }

    /// <summary>
    /// Drives onto the section and off it again; gives the section that this spawned.
    /// </summary>
    static GameObject Drive(GameObject section)
    {
        // Single throws unless entering the section made exactly one new section appear, so every
        // Drive also checks that one section spawns one next.
        List<GameObject> before = Sections();
        Program.Contact(Car, section, true);
        GameObject next = Sections().Except(before).Single();
        // The exit and a frame follow, so the car's stay on this section has ended before the next
        // Drive.
        Program.Contact(Car, section, false);
        Engine.Frame();
        return next;
    }

    [Fact]
    public void GameStartsWithTheEquippedCarAndColourAndTheTutorial()
    {
        // Two hundred covers Sky, which costs 120 (the lobby tests take 150 to 30); the first Sky
        // click buys it and the second equips it, while the car stays the default Sedan.
        SaveSystem.SavePlayer(200);
        Load("Lobby");
        Run("click Shop", "click Sky", "click Sky", "click Back", "click Play");

        Assert.Equal("Sedan", Car.name);
        Assert.Equal(Colour("#87CEEB"), Camera.main.backgroundColor);
        Assert.NotNull(Find("TutorialPanel"));
        // Time is frozen while the tutorial panel is up.
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TutorialClosesAndStaysAwayOnlyWhenTicked()
    {
        // Play closes the tutorial without ticking it, so reloading the scene still shows it.
        Play();
        Assert.Equal(1f, Time.timeScale);
        Load("SampleScene");
        Assert.NotNull(Find("TutorialPanel"));

        // Ticking DontShowAgain before closing saves the toggle; from then on the scene starts
        // with no tutorial and with time running.
        Run("click DontShowAgain", "click CloseTutorial");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(SaveSystem.LoadToggle().clicked);
        Load("SampleScene");
        Assert.Null(Find("TutorialPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRestartsIt()
    {
        Play();
        Run("click Pause");
        Assert.Equal(0f, Time.timeScale);
        Assert.NotNull(Find("PausePanel"));

        Run("click Resume");
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(Find("PausePanel"));
    }

    [Fact]
    public void GasComesHalfASecondIntoPlayAndButtonsSteerWhileHeld()
    {
        Load("Lobby");
        // Waiting a second before closing the tutorial leaves gas at 0, so the half second counts
        // from the close: 0.4 s after it gas is still 0, and at 0.5 s it is 1.
        Run("click Play", "wait 1");
        RCC_CarControllerV3 car = Car.GetComponent<RCC_CarControllerV3>();
        Assert.Equal(0f, car.gasInput);
        Run("click CloseTutorial", "wait 0.4");
        Assert.Equal(0f, car.gasInput);
        Run("wait 0.1");
        Assert.Equal(1f, car.gasInput);

        // Steering is -1 while LeftButton is held, 0 once it is released and 1 while RightButton
        // is held.
        Run("press LeftButton");
        Assert.Equal(-1f, car.steerInput);
        Run("release LeftButton");
        Assert.Equal(0f, car.steerInput);
        Run("press RightButton");
        Assert.Equal(1f, car.steerInput);
    }

    [Fact]
    public void EachSectionSpawnsTheNextAddsToTheDistanceAndIsPutAwayBehind()
    {
        Play();
        GameObject first = Find("FirstGround");
        GameObject second = Drive(first);
        Vector3 a = first.transform.position;
        Vector3 b = second.transform.position;
        // The next section lies one step of 20 along x or along z, so |dx| + |dz| is 20 either
        // way.
        Assert.Equal(20f, Math.Abs(b.x - a.x) + Math.Abs(b.z - a.z));
        // Each section driven adds 50 metres: one Drive gives 50M, three give 150M.
        Assert.Equal("50M", Text("EscapedText"));

        Drive(Drive(second));
        Assert.Equal("150M", Text("EscapedText"));
        // The first section is still active right after three more Drives and is put away only
        // once a second has passed, while the second is still active.
        Assert.True(first.activeInHierarchy);
        Run("wait 1");
        Assert.False(first.activeInHierarchy);
        Assert.True(second.activeInHierarchy);
    }

    [Fact]
    public void SectionThatComesRoundAgainAddsToTheDistance()
    {
        Play();
        // Five Drives in all along this path, so 250M at the end shows the returning section
        // counts like any other.
        GameObject section = Drive(Find("FirstGround"));
        Drive(Drive(Drive(section)));
        Run("wait 1");
        // A second after the car has moved on, the section is back in its pool and inactive.
        Assert.False(section.activeInHierarchy);

        // The pool tag is the name without Ground and (Clone); a name such as Ground12(Clone)
        // gives 12.
        string tag = section.name.Replace("Ground", "").Replace("(Clone)", "");
        // A spawn may hand out another object with the same tag, so up to three spawns far ahead
        // at z 500 are tried until this very section is active again.
        for (int i = 0; i < 3 && !section.activeInHierarchy; i++)
        {
            ObjectPooler.Instance.SpawnFromPool(tag, new Vector3(0f, 0f, 500f), Quaternion.identity);
        }
        Drive(section);
        Assert.Equal("250M", Text("EscapedText"));
    }

    [Fact]
    public void NextSectionNeverGoesBackTheWayItCame()
    {
        Play();
        // Every pooled section, active or not, so the loop can move them all out of the way.
        List<GameObject> pooled = ObjectPooler.Instance.poolDictionary.Values.SelectMany(q => q).ToList();
        GameObject current = Find("FirstGround");
        // The section before the first is taken to lie 20 behind it on z.
        Vector3 previous = new Vector3(0f, 0f, -20f);
        for (int i = 0; i < 500; i++)
        {
            Vector3 here = current.transform.position;
            // All pooled sections go to y -1 and current is put back, so after the spawn the only
            // other section at y 0 is the new one, which Single finds.
            pooled.ForEach(s => s.transform.position = new Vector3(0f, -1f, 0f));
            current.transform.position = here;
            Spawner.objectSpawn(current);
            current = pooled.Single(s => s.transform.position.y == 0f && !s.transform.position.Equals(here));
            // Across 500 steps the new section must never land where the car came from.
            Assert.NotEqual(previous, current.transform.position);
            previous = here;
        }
    }

    /// <summary>
    /// Where the rolled way is closed after a section, the way and the section are fixed by the way it came.
    /// </summary>
    [Theory]
    [InlineData(5, 1, 1, 20f, 0f, 2)]
    [InlineData(6, 1, 2, -20f, 0f, 1)]
    [InlineData(7, 4, 3, 0f, -20f, 7)]
    public void ClosedWayTurnsOntoTheSectionFixedForIt(int lastObj, int lastPos, int rolled, float x, float z, int shape)
    {
        Play();
        // The three ways open after lastPos, each list leaving out one of 1 to 4: lastPos 1 leaves
        // out 4, 2 leaves out 3, 3 leaves out 2 and 4 leaves out 1.
        int[] ahead = new[] { new[] { 1, 2, 3 }, new[] { 1, 2, 4 }, new[] { 1, 3, 4 }, new[] { 2, 3, 4 } }[lastPos - 1];
        // Finds the first seed whose second draw, an index from 0 to 2 taken after one draw from 1
        // to 4, picks the wanted way; the test relies on the spawner drawing in the same order, so
        // reseeding makes objectSpawn roll that way.
        int seed = 0;
        do
        {
            UnityEngine.Random.InitState(++seed);
            UnityEngine.Random.Range(1, 5);
        }
        while (ahead[UnityEngine.Random.Range(0, 3)] != rolled);
        UnityEngine.Random.InitState(seed);
        // The private last object and last way are set by reflection, so the spawn starts from the
        // case under test; in the first row, lastObj 5 after way 1 with way 1 rolled must put the
        // section at x 20.
        typeof(SpawnManager).GetField("lastrandomObj", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Spawner, lastObj);
        typeof(SpawnManager).GetField("lastrandomPos", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Spawner, lastPos);

        Spawner.objectSpawn(Find("FirstGround"));
        GameObject next = Sections().Single(s => s.transform.position.Equals(new Vector3(x, 0f, z)));
        // Section names carry a number: up to 8 it is the shape itself, and higher numbers map in
        // groups of five, so 9 to 13 give 1 and 14 gives (14 - 9) / 5 + 1 = 2.
        int variant = int.Parse(next.name.Replace("Ground", "").Replace("(Clone)", ""));
        Assert.Equal(shape, variant <= 8 ? variant : (variant - 9) / 5 + 1);
    }

    [Fact]
    public void ThreeSecondsInACopsColliderLoseAndLeavingResetsTheTimer()
    {
        Play();
        // Setting ateSkull lets the next section bring a police car without the skull being
        // touched first.
        Spawner.ateSkull = true;
        Drive(Find("FirstGround"));
        // Leaving the cop's collider after 2.9 s blanks HitTimeText to a single space, and the
        // second stay loses only at the full 3 s, so the timer started again from zero.
        Run("touch Sedan PoliceCar(Clone)", "wait 2.9", "part Sedan PoliceCar(Clone)");
        Assert.Equal(" ", Text("HitTimeText"));

        Run("touch Sedan PoliceCar(Clone)", "wait 2.9");
        Assert.Null(Find("LosePanel"));
        Run("wait 0.1");
        Assert.NotNull(Find("LosePanel"));
    }

    [Fact]
    public void DestroyZoneRemovesCopsAndSkullsAndLoses()
    {
        Play();
        Spawner.ateSkull = true;
        Drive(Find("FirstGround"));
        // The destroy zone removes the cop and the skull without ending the game; only the
        // player's car touching it brings up the lose panel.
        Run("touch PoliceCar(Clone) Destroy", "touch Skull Destroy");
        Assert.Null(Find("PoliceCar(Clone)"));
        Assert.Null(Find("Skull"));
        Assert.Null(Find("LosePanel"));

        Run("touch Sedan Destroy");
        Assert.NotNull(Find("LosePanel"));
    }

    [Fact]
    public void NoCopsChaseAPlayerInTheCopCar()
    {
        // 300 buys the Cop exactly: in the lobby tests Sport, Sky and Cop take 1000 to 480, with
        // Sport at 100 and Sky at 120.
        SaveSystem.SavePlayer(300);
        Play("click Shop", "click Cop", "click Cop", "click Back");
        Spawner.ateSkull = true;
        Drive(Find("FirstGround"));

        Assert.Equal("Cop", Car.name);
        // Even with ateSkull set, the section brings no police car, because the player drives the
        // Cop.
        Assert.Null(Find("PoliceCar(Clone)"));
    }

    [Fact]
    public void SkullTurnsAndOnceTouchedBringsCopsOnEverySectionForTenSeconds()
    {
        Play();
        // The skull model turns within a tenth of a second.
        Quaternion before = Find("SkullModel").transform.rotation;
        Run("wait 0.1");
        Assert.NotEqual(before, Find("SkullModel").transform.rotation);

        // Touching the skull hides its model and turns off its collider while the object stays;
        // each of the next two sections then brings one cop.
        Run("touch Sedan Skull");
        Assert.False(Find("SkullModel").GetComponent<MeshRenderer>().enabled);
        Assert.False(Find("SkullModel").GetComponent<BoxCollider>().enabled);
        Drive(Drive(Find("FirstGround")));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<AIController>().Length);

        // After ten seconds the skull object is gone and ateSkull is false again.
        Run("wait 10");
        Assert.Null(Find("Skull"));
        Assert.False(Spawner.ateSkull);
    }

    [Fact]
    public void LosePanelCountsTheEarningsAndCollectOrDoubleAddsThemToTheBalance()
    {
        // Two Drives make 100 metres and earn 100 dollars, shown after a short count, and Collect
        // takes 40 to 140; one more Drive earns 50, and Double adds 100, taking 140 to 240.
        SaveSystem.SavePlayer(40);
        Play();
        Drive(Drive(Find("FirstGround")));
        Run("touch Sedan Destroy", "wait 0.2");
        Assert.Equal("YOU EARNED 100 DOLLAR", Text("EarnText"));

        Run("click Collect", "click Shop");
        Assert.Equal("140", Text("MoneyText"));
        Run("click Play", "click CloseTutorial");
        Drive(Find("FirstGround"));
        Run("touch Sedan Destroy", "click Double");
        Assert.Equal(240, SaveSystem.LoadPlayer().money);
    }

    [Fact]
    public void AdsShowWhenTheServiceIsReadyAndSayErrorWhenNot()
    {
        Play();
        AdsManager ads = Find("AdsManager").GetComponent<AdsManager>();
        // Thirty tries of the plain video: a video is shown exactly when the printed output ends
        // in 2, and both outcomes must occur.
        string[] videos = Enumerable.Range(0, 30).Select(_ => Output(ads.playVideo)).ToArray();
        Assert.All(videos, output => Assert.Equal(output.Contains("Ad shown: video"), output.Trim().EndsWith("2")));
        Assert.Contains(videos, output => output.Contains("Ad shown: video"));
        Assert.Contains(videos, output => !output.Contains("Ad shown"));
        Assert.Contains("Ad shown: rewardedVideo", Output(ads.playRewardVideo));

        // With the service not ready, the rewarded video prints the error, and the plain video
        // never shows and prints the error at least once in thirty tries.
        Advertisement.initialized = false;
        Assert.Contains("Ads Error!", Output(ads.playRewardVideo));
        string[] failed = Enumerable.Range(0, 30).Select(_ => Output(ads.playVideo)).ToArray();
        Assert.Contains(failed, output => output.Contains("Ads Error!"));
        Assert.DoesNotContain(failed, output => output.Contains("Ad shown"));
    }
}
