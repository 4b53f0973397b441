/*
 * Each fact starts a fresh run through Play, usually without the world so only the objects it
 * places exist. It then steps frames and checks values read from components and PlayerPrefs.
 * Because the engine state is static, the facts depend on running one at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and limits that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void TilePowerRollsBelowTheMaxRocksFollowTheirRuleAndOverkillScoresWhatWasLeft()
    {
        StartRun(world: false, ("tilemin", 4), ("tilemax", 5), ("shootingpower", 5));
        // Each pair is the start of a one-wide power range and the power the rock must show after
        // one frame: 1 expects 2, 3 expects 3 and 10 expects 5.
        foreach (var (roll, power) in new[] { (1, 2), (3, 3), (10, 5) })
        {
            Values.tilePowerMin = roll;
            Values.TilePowerMax = roll + 1;
            // The rock is placed 20 units above the craft, so it is checked long before it could
            // fall that far.
            EnemyTileScript rock = UnityEngine.Object.Instantiate(Spawner.enemies[1], Craft.position + new Vector3(0, 20, 0), Quaternion.identity).GetComponent<EnemyTileScript>();
            GameScenes.Run(1);
            Assert.Equal(power, rock.TilePower);
            Assert.Equal(power.ToString(), Shown(rock));
        }

        Values.tilePowerMin = 2;
        Values.TilePowerMax = 3;
        // With shooting power 5 and a tile power range of 2 to 3, the score must come out at
        // exactly 2, the power the tile had left, not the power of the shot.
        UnityEngine.Object.Instantiate(Spawner.TilesSet[2], Craft.position + new Vector3(0, 3, 0), Quaternion.identity);
        Assert.True(RunUntil(() => Values.GetScore() > 0));
        // The extra frames confirm that the tile scores only once.
        GameScenes.Run(5);
        Assert.Equal(2, Values.GetScore());
    }

    [Fact]
    public void SpeedPickUpCapsBulletSpeedAndFloorsTheDelay()
    {
        StartRun(world: false, ("bulletspeed", 25f), ("shootingspeed", 0.04f));
        GameObject speed = Spawner.BonusItems[0];
        // The pickup is activated and moved onto the craft, so it is collected on the next frame.
        // Bullet speed goes from 25 to the cap of 40, and the delay stops at 0.025 instead of
        // dropping further.
        speed.SetActive(true);
        speed.transform.position = Craft.position;
        GameScenes.Run(1);
        Assert.Equal(40, Values.bulletSpeed);
        Assert.Equal(0.025f, Firing.FireDelay);
    }

    [Fact]
    public void PoolWrapsBackToSlotZero()
    {
        StartRun(world: false, ("shootingspeed", 0.04f));
        GameScenes.Run(22); // seven shots from a pool of six
        GameObject[] pool = Firing.BulletCollT1;
        // Slot 0 ending up higher than slot 5 is what shows that the seventh shot reused slot 0.
        Assert.True(pool[0].transform.position.y > pool[5].transform.position.y);
    }

    [Fact]
    public void BackKeyTakesItsBranchesInOrder()
    {
        StartRun(world: false);
        // During a run, the first Escape pauses with timeScale 0 and the second resumes with
        // timeScale 1.
        Escape();
        Assert.True(Gui.pausedpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Escape();
        Assert.False(Gui.pausedpanel.activeSelf);
        Assert.True(Gui.GamePlayPannel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        // A fresh menu checks the branch order: ship selection goes back to the main menu, the
        // main menu opens the exit panel, and the exit panel goes back to the main menu.
        NewGame();
        Assert.True(Press("ships"));
        Escape();
        Assert.False(Gui.playerSelPannle.activeSelf);
        Assert.True(Gui.MainMenuPannel.activeSelf);
        Escape();
        Assert.True(Gui.exitPannel.activeSelf);
        Assert.False(Gui.MainMenuPannel.activeSelf);
        Escape();
        Assert.False(Gui.exitPannel.activeSelf);
        Assert.True(Gui.MainMenuPannel.activeSelf);
    }

    [Fact]
    public void UpgradePricesDoubleWhilePowerAndTilesGrowInSteps()
    {
        StartRun(world: false, ("totalpts", 800), ("shootingspeed", 0.035f), ("bulletspeed", 29.9f));
        // Crash ends the run so the upgrade buttons can be pressed with the 800 points.
        Crash();
        var power = new List<int>();
        var price = new List<int>();
        var tiles = new List<(int, int)>();
        for (int i = 0; i < 4; i++)
        {
            Assert.True(Press("3"));
            // The values are read after each press, so each list holds the state after one to four
            // upgrades.
            power.Add(PlayerPrefs.GetInt("shootingpower"));
            price.Add(PlayerPrefs.GetInt("csplm"));
            tiles.Add((PlayerPrefs.GetInt("tilemin"), PlayerPrefs.GetInt("tilemax")));
        }
        Assert.Equal(new[] { 2, 4, 6, 9 }, power);
        Assert.Equal(new[] { 100, 200, 400, 800 }, price);
        Assert.Equal(new[] { (3, 13), (4, 17), (5, 22), (6, 29) }, tiles);
        // The stored bullet speed starts at 29.9 and must read 30 after the four upgrades.
        Assert.Equal(30, PlayerPrefs.GetFloat("bulletspeed"));

        Assert.True(Press("2"));
        Assert.Equal(0.03f, PlayerPrefs.GetFloat("shootingspeed"));
        // Once the points reach zero, the speed button is disabled and the power upgrade can no
        // longer be pressed.
        Assert.Equal(0, PlayerPrefs.GetInt("totalpts"));
        Assert.False(Gui.shootingSpeedBtn.interactable);
        Assert.False(Press("3"));
    }

    [Fact]
    public void RocksFallAndSpinMovingTilesSwingCoinsPopAndCloudsKeepUp()
    {
        StartRun(world: false);
        Vector3 above = Craft.position + new Vector3(2, 6, 0);
        GameObject rock = UnityEngine.Object.Instantiate(Spawner.enemies[1], above, Quaternion.identity);
        GameObject moving = UnityEngine.Object.Instantiate(Spawner.enemies[0], Craft.position + new Vector3(0, 20, 0), Quaternion.identity);
        // The coin starts 4 units to the left of the rock, at the same height.
        GameObject coin = UnityEngine.Object.Instantiate(CoinPrefab, above - new Vector3(4, 0, 0), Quaternion.identity);
        GameScenes.Run(30);
        // In 30 frames the rock must have fallen 0.75 units, checked to two decimal places.
        Assert.Equal(above.y - 0.75f, rock.transform.position.y, 2);
        Quaternion spin = rock.GetComponent<EnemyTileScript>().RockObj.transform.rotation;
        // A nonzero vector part means the rock has turned away from the identity rotation.
        Assert.NotEqual(0, spin.x * spin.x + spin.y * spin.y + spin.z * spin.z);
        Assert.InRange(moving.transform.position.x, -2.65f, -0.6645f);
        Assert.True(coin.transform.position.y > above.y);
        // The rock and the coin must eventually disappear, while the moving tile 20 units up is
        // still active.
        Assert.True(RunUntil(() => !rock.activeInHierarchy && !coin.activeInHierarchy));
        Assert.True(moving.activeInHierarchy);

        CloudMovement[] clouds = UnityEngine.Object.FindObjectsOfType<CloudMovement>();
        Assert.True(RunUntil(() => Craft.position.y > 12));
        // Once the craft has climbed past y 12, no cloud may be more than 4 units below it.
        Assert.All(clouds, cloud => Assert.True(cloud.transform.position.y + 4 >= Craft.position.y));
    }
}
