/*
 * Plays scene 0 through the typed commands that Host.Do takes (clicks, waits, swipes, keys) and
 * checks the text that Host.Screen returns, while Enemy, Count and Player reach into the scene's
 * objects directly. FreshStart's constructor wipes the saved values and then starts the program,
 * so every test begins with nothing saved. Restart on its own keeps PlayerPrefs, which lets a test
 * check what outlasts a new start. Parallel runs are switched off because all tests share
 * PlayerPrefs' file and dictionary and other static fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the program afresh, with nothing saved.</summary>
public abstract class FreshStart
{
    protected FreshStart()
    {
        // PlayerPrefs keeps its values in a static dictionary that outlives each test, so it is
        // cleared, and its file rewritten empty, before the program starts.
        PlayerPrefs.DeleteAll();
        Restart();
    }

    /// <summary>Starts the program again: the saved values stay, the statics do not.</summary>
    protected static void Restart()
    {
        // A static field lives as long as the process, so it is cleared here for the new start to
        // drop what the last one left in it.
        ParamsScript.BoughtCharacters = null;
        Host.Start();
    }

    protected static void Do(params string[] commands)
    {
        // The command is the failure message, so a command that Host.Do refuses fails the test and
        // names itself.
        foreach (var command in commands) Assert.True(Host.Do(command), command);
    }
}

/// <summary>Play in scene 0, driven through the start's typed commands.</summary>
public class GameTests : FreshStart
{
    /// <summary>
    /// x picks the lane (-2, 0 or 2, as the spawn test expects) and z the distance ahead; y 0.5
    /// sets the copy at that height.
    /// </summary>
    static GameObject Enemy(float x, float z) => Object.Instantiate(Scenes.Enemies[0], new Vector3(x, 0.5f, z), Quaternion.identity);
    static Count Count => GameObject.FindGameObjectWithTag("Count").GetComponent<Count>();
    static Transform Player => GameObject.FindGameObjectWithTag("Player").transform;

    [Fact]
    public void StartingARunShowsTheRunAndSpawnsWalkingEnemies()
    {
        Do("click start");
        // Removing carriage returns and adding a newline lets the whole buttons line be matched,
        // so pause must be the only button whatever the line endings.
        Assert.Contains("buttons: pause (pause)\n", Host.Screen().Replace("\r", "") + "\n");
        Assert.Contains("Score \"0\"", Host.Screen());
        Assert.Contains("hearts: 3", Host.Screen());
        Assert.DoesNotContain("StartText", Host.Screen());
        Do("wait 3.1");
        var enemies = GameObject.FindGameObjectsWithTag("Enemy");
        Assert.Equal(new[] { -2f, 0f, 2f }, enemies.Select(e => (float)System.Math.Round(e.transform.position.x)).Distinct().OrderBy(x => x));
        Assert.All(enemies, e => Assert.True(e.transform.position.z < 40));
        // With the score forced to 40, an enemy is expected to cover 10 units in one second,
        // checked to one decimal place.
        Count.count = 40;
        float z = enemies[0].transform.position.z;
        Do("wait 1");
        Assert.Equal(z - 10, enemies[0].transform.position.z, 1);
    }

    [Fact]
    public void SwipesMoveOneLaneAtMostToTheOuterLanesAndJumpOnce()
    {
        // Two right swipes end at x 2 and three left ones at -2, so a swipe moves one lane and
        // stops at the outer lanes.
        Do("click start", "swipe right", "swipe right", "wait 0.5");
        Assert.Equal(2, Player.position.x, 3);
        Do("swipe left", "swipe left", "swipe left", "wait 0.5");
        Assert.Equal(-2, Player.position.x, 3);
        Do("swipe up");
        Assert.Contains("sounds: Music, JumpSound", Host.Screen());
        Assert.Contains("jump particle", Host.Screen());
        Do("wait 0.2");
        float speed = Player.GetComponent<Rigidbody>().velocity.y;
        Do("swipe up");
        // A second swipe up in the air adds no upward speed; the vertical speed keeps falling.
        Assert.True(Player.GetComponent<Rigidbody>().velocity.y < speed);
        Assert.Contains("spinning", Host.Screen());
        Do("wait 0.4");
        Assert.DoesNotContain("jump particle", Host.Screen());
        Do("wait 5");
        // After landing the player rests at y 1 on the ground, and the spin has stopped.
        Assert.Equal(1, Player.position.y, 3);
        Assert.DoesNotContain("spinning", Host.Screen());
    }

    /// <summary>Three enemies run into the player head-on, one after another.</summary>
    static void LoseThreeHearts()
    {
        // The three enemies start in the player's lane at 2, 4 and 6 units ahead, so they arrive
        // one after another within 1.2 seconds.
        Enemy(0, 2); Enemy(0, 4); Enemy(0, 6);
        Do("wait 1.2");
    }

    [Fact]
    public void KickingAnEnemyOffTheFieldScoresAPointAndACoinAndPassingOnesGoAtFinish()
    {
        Do("click start");
        Enemy(2, 0.4f);
        var passing = Enemy(-2, 3);
        Do("swipe right", "wait 1");
        Assert.Equal(1, Count.count);
        Assert.Equal(1, ParamsScript.money);
        Assert.Contains("hearts: 3", Host.Screen());
        // An Object's bool conversion tells whether it still exists, so this passing enemy is
        // alive now and gone one second later.
        Assert.True(passing);
        Do("wait 1");
        Assert.False(passing);
        Assert.Equal(1, Count.count);
    }

    [Fact]
    public void AKickedEnemyStrikingAnotherScoresAComboPoint()
    {
        Do("click start", "swipe right", "wait 0.3");
        // The player stands in lane 2; the swipe left kicks the enemy just ahead toward lane -2,
        // where the second enemy stands.
        Enemy(0, 0.6f);
        Enemy(-2, 2.3f);
        Do("swipe left", "wait 0.4");
        Assert.Contains("ComboText \"Combo!\"", Host.Screen());
        Assert.Contains("ComboSound", Host.Screen());
        Do("wait 1");
        // The asserts expect three points yet only two coins.
        Assert.Equal(3, Count.count);
        Assert.Equal(2, ParamsScript.money);
        Assert.Contains("ComboText \"Combo!\" (faded)", Host.Screen());
        Do("wait 0.3");
        Assert.DoesNotContain("ComboText", Host.Screen());
    }

    [Fact]
    public void HeadOnHitsTakeHeartsAndTheThirdOpensTheContinueOfferAtARisingPrice()
    {
        // Key Q adds 2000 coins, so every later offer can be paid.
        Do("click start", "key Q");
        Enemy(0, 2);
        Do("wait 0.5");
        Assert.Contains("hearts: 2", Host.Screen());
        // The enemy that hit head-on is removed along with the heart.
        Assert.Contains("enemies: 0", Host.Screen());
        var far = Enemy(2, 20);
        LoseThreeHearts();
        float z = far.transform.position.z;
        Do("wait 1");
        // While the offer is open the far enemy does not move.
        Assert.Equal(z, far.transform.position.z);
        Assert.Contains("buttons: continue\n", Host.Screen().Replace("\r", "") + "\n");
        Assert.Contains("Price \"50\"", Host.Screen());
        Assert.Contains("bars: Fill 0.", Host.Screen());
        Do("click continue");
        LoseThreeHearts();
        // Each further offer in one run doubles the price: 50, then 100, then 200.
        Assert.Contains("Price \"100\"", Host.Screen());
        Do("wait 4"); // the first offer's 5 s are over, the second's are not
        Assert.Contains("buttons: continue\n", Host.Screen().Replace("\r", "") + "\n");
        Do("click continue");
        LoseThreeHearts();
        Assert.Contains("Price \"200\"", Host.Screen());
    }

    [Fact]
    public void TwoEnemiesTakingTheLastHeartInOneStepStillOpenTheOffer()
    {
        Do("click start");
        // Together with the third enemy of LoseThreeHearts, this makes two enemies at the same
        // spot that reach the player in the same step.
        Enemy(0, 6);
        LoseThreeHearts();
        Assert.Contains("buttons: continue\n", Host.Screen().Replace("\r", "") + "\n");
    }

    [Fact]
    public void ContinuingTakesThePriceAndResumesTheRunOnlyWithEnoughCoins()
    {
        Do("click start");
        var far = Enemy(2, 20);
        LoseThreeHearts();
        // With no coins the first click changes nothing and the offer stays; after key Q the same
        // click takes 50 of the 2000 coins.
        Do("click continue");
        Assert.Contains("Price \"50\"", Host.Screen());
        Do("key Q", "click continue");
        Assert.Equal(1950, PlayerPrefs.GetInt("MoneyCount"));
        Assert.Contains("Money \"1950\"", Host.Screen());
        Assert.Contains("hearts: 3", Host.Screen());
        Assert.Contains("buttons: pause (pause)", Host.Screen());
        float z = far.transform.position.z;
        Do("wait 3");
        // The run goes on: the far enemy moves again and new enemies spawn.
        Assert.True(far.transform.position.z < z - 10);
        Assert.True(GameObject.FindGameObjectsWithTag("Enemy").Length > 1);
    }

    [Fact]
    public void WhenTheOfferRunsOutTheRunEndsAndRecordAndCoinsAreKept()
    {
        // The record is set before Restart, so the new start reads 5 from the store.
        PlayerPrefs.SetInt("SaveCount", 5);
        Restart();
        Do("wait 1.5", "click start");
        Enemy(2, 0.4f);
        Do("swipe right", "wait 1", "swipe left");
        LoseThreeHearts();
        Do("wait 5");
        Assert.Contains("enemies: 0", Host.Screen());
        Assert.Contains("Cube: x 0.00", Host.Screen());
        Assert.Contains("buttons: start, store", Host.Screen());
        // This run's single point is below the record of 5, so the record stays at 5 while the
        // coin is kept.
        Assert.Contains("Record \"5\"", Host.Screen());
        Assert.Contains("Money \"1\"", Host.Screen());
        string pulse = Host.Screen();
        Do("wait 1");
        // The faded mark flips within a second, so something on the menu screen pulses.
        Assert.NotEqual(pulse.Contains("(faded)"), Host.Screen().Contains("(faded)"));
        Restart();
        Assert.Contains("Money \"1\"", Host.Screen());
        Do("wait 1", "click start");
        // Six kicked enemies give 6 points, beating the record of 5, and 6 coins on top of the one
        // kept, giving 7.
        for (int i = 0; i < 6; i++) { Enemy(2, 0.4f); Do("swipe right", "wait 1", "swipe left", "wait 0.2"); }
        LoseThreeHearts();
        Do("wait 5");
        Restart();
        Assert.Contains("Record \"6\"", Host.Screen());
        Assert.Contains("Money \"7\"", Host.Screen());
    }

    [Fact]
    public void EveryThirdEndedRunShowsAnAd()
    {
        // With 2 saved, the run that ends next is the third, so it shows the ad.
        PlayerPrefs.SetInt("AdvCount", 2);
        Restart();
        Do("click start");
        LoseThreeHearts();
        Do("wait 5");
        // During the ad there are no buttons and the music is off; three seconds later both return
        // and the count is back at 0.
        Assert.Contains("buttons: \n", Host.Screen().Replace("\r", "") + "\n");
        Assert.DoesNotContain("Music", Host.Screen());
        Do("wait 3");
        Assert.Contains("buttons: start, store", Host.Screen());
        Assert.Contains("Music", Host.Screen());
        Assert.Equal(0, PlayerPrefs.GetInt("AdvCount"));
    }

    [Fact]
    public void PauseFreezesTheRunAndResumesIt()
    {
        Do("click start", "wait 3.1", "click pause");
        Assert.Contains("buttons: pause (play)", Host.Screen());
        // While paused, a drag is refused.
        Assert.False(Engine.Drag(new Vector2(100, 0)));
        // Only the text before the clouds part is compared, so whatever follows it may change
        // during the pause.
        string frozen = Host.Screen().Split("clouds")[0];
        Do("wait 3");
        Assert.Equal(frozen, Host.Screen().Split("clouds")[0]);
        Do("click pause");
        Assert.Contains("buttons: pause (pause)", Host.Screen());
        Assert.True(Engine.Drag(new Vector2(100, 0)));
        Do("wait 1");
        Assert.NotEqual(frozen, Host.Screen().Split("clouds")[0]);
    }

    [Fact]
    public void CloudsDriftTowardThePlayerAndGoPastZMinusSix()
    {
        // Scene 0 starts with exactly one cloud, at x 5.
        var cloud = Object.FindObjectsOfType<CloudScript>().Single().transform;
        Do("wait 1");
        Assert.True(cloud.position.z < 30);
        Assert.Equal(5, cloud.position.x, 3);
        Do("wait 8.5");
        Assert.False(cloud);
    }

    [Fact]
    public void KeyQAddsAndSavesCoinsAndKeyAWipesEverySavedValue()
    {
        // The record goes straight into the store without a restart, so key A has a saved value to
        // wipe.
        PlayerPrefs.SetInt("SaveCount", 9);
        Do("key Q");
        Assert.Equal(2000, PlayerPrefs.GetInt("MoneyCount"));
        Assert.Contains("Money \"2000\"", Host.Screen());
        Do("key A");
        Assert.False(PlayerPrefs.HasKey("SaveCount"));
        Assert.Contains("Record \"0\", Money \"0\"", Host.Screen());
    }
}
