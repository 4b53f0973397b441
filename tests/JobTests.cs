/*
 * Plays the game's scenes one frame at a time and checks each job through saved settings, the
 * panels shown, the texts and object positions. Each test seeds PlayerPrefs through NewGame or
 * StartRun from the static Play helpers, then advances time with GameScenes.Run, RunUntil or Drag
 * and taps buttons by name with Press. Engine, PlayerPrefs and the Play fields are static and
 * shared, so a test that changes a global flag sets it back. The asserts take a frame as 1/60 s:
 * six frames at bullet speed 15 move a pellet 15 * 6 / 60 = 1.5 units.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One test for each job of the game, played through the example's scene.</summary>
public class JobTests
{
    /// <summary>
    /// Saved values are read when the menu opens: a highscore of 12345 appears in thousands with
    /// two decimals as 12.35K, and snd stored as 1 means sound off, so the off button shows and the
    /// music stays stopped.
    /// </summary>
    [Fact]
    public void MainMenuShowsTotalsAndLevelsAndRestoresSound()
    {
        NewGame(("highscore", 12345), ("coins", 7), ("cssl", 3), ("cspl", 2), ("snd", 1));
        Assert.Equal("12.35K", Gui.MMHighScoreTxt.text);
        Assert.Equal("7", Gui.MMTotalCoinsTxt.text);
        Assert.Equal("3", Gui.MMShtngSpdTxt.text);
        Assert.Equal("2", Gui.MMShtngPwrTxt.text);
        Assert.False(Sounds.SoundState);
        Assert.True(Gui.SoundBtnOff.activeSelf);
        Assert.False(Sounds.BGMusic.isPlaying);
    }

    /// <summary>
    /// With plyr saved as 2 only the third of the five ship images is on, so plyr indexes plyrImgs
    /// from zero.
    /// </summary>
    [Fact]
    public void ButtonEightStartsARunWithTheChosenShip()
    {
        NewGame(("plyr", 2));
        Assert.True(Press("start"));
        Assert.False(Gui.MainMenuPannel.activeSelf);
        Assert.True(Gui.GamePlayPannel.activeSelf);
        Assert.Equal(new[] { false, false, true, false, false }, Gui.plyrImgs.Select(image => image.activeSelf));
        Assert.Equal(playerControlScript.GameStates.Gameplay, Craft.GetComponent<playerControlScript>().currentGameState);
    }

    /// <summary>
    /// Before the run starts, 60 frames leave the craft at y 0; once in gameplay the same 60 frames
    /// lift it by 2, compared to three decimals because the per-frame steps add float error.
    /// </summary>
    [Fact]
    public void CraftClimbsAtPlayerSpeedOnceInGameplay()
    {
        NewGame();
        GameScenes.Run(60);
        Assert.Equal(0, Craft.position.y);
        StartRun(world: false);
        float y = Craft.position.y;
        GameScenes.Run(60);
        Assert.Equal(y + 2, Craft.position.y, 3);
    }

    /// <summary>
    /// A drag before the run moves nothing. In the run a drag to 5 first tilts the craft to a
    /// negative rotation y, then stops it at x 2.79, the clamp's edge, while a drag to -1 lies
    /// inside the clamp and is reached to two decimals.
    /// </summary>
    [Fact]
    public void DragSteersTheCraftWithinTheClampAndTiltsIt()
    {
        NewGame();
        GameScenes.Drag(2);
        GameScenes.Run(30);
        Assert.Equal(0, Craft.position.x);
        StartRun(world: false);
        GameScenes.Drag(5);
        GameScenes.Run(5);
        Assert.True(Craft.rotation.y < 0);
        GameScenes.Run(120);
        Assert.Equal(2.79f, Craft.position.x);
        GameScenes.Drag(-1);
        GameScenes.Run(120);
        Assert.Equal(-1, Craft.position.x, 2);
    }

    /// <summary>
    /// In scene 0 the camera keeps 2.5 above the craft, and its projection m00 of 2/6 and m11 of
    /// 1/5 give an orthographic view 3 units to each side and 5 up and down. Scene 1 keeps the
    /// camera fixed at (0, 0, -10) with the same height.
    /// </summary>
    [Fact]
    public void CameraFollowsTheCraftOnlyInSceneZero()
    {
        StartRun(world: false);
        GameScenes.Run(30);
        Assert.Equal(Craft.position.y + 2.5f, Camera.main.transform.position.y, 3);
        Assert.Equal(2 / 6f, Camera.main.projectionMatrix.m00, 5);
        Assert.Equal(1 / 5f, Camera.main.projectionMatrix.m11, 5);
        GameScenes.Load(1);
        GameScenes.Run(30);
        Assert.Equal(new Vector3(0, 0, -10), Camera.main.transform.position);
        Assert.Equal(1 / 5f, Camera.main.projectionMatrix.m11, 5);
    }

    /// <summary>
    /// plyr 2 picks the third pool, BulletCollT3, in line with the third ship image; after 7 frames
    /// at a 0.1 s delay its first group is out, its second not yet, and nothing from the first
    /// pool.
    /// </summary>
    [Fact]
    public void FiringTakesTheShipsPoolAtTheStoredDelay()
    {
        StartRun(world: false, ("plyr", 2), ("shootingspeed", 0.1f));
        Assert.Equal(0.1f, Firing.FireDelay);
        GameScenes.Run(7);
        Assert.True(Firing.BulletCollT3[0].activeSelf);
        Assert.False(Firing.BulletCollT3[1].activeSelf);
        Assert.DoesNotContain(Firing.BulletCollT1, group => group.activeSelf);
        Assert.True(Sounds.FireSnd1.isPlaying);
    }

    /// <summary>
    /// A spread group starts 0.5 above the craft, with its pellets 0.7 up, 0.4 right and 0.4 left
    /// of it; six frames later the middle pellet has risen 1.5, and within 60 more frames the group
    /// and its pellets are off at the sky's edge.
    /// </summary>
    [Fact]
    public void SpreadGroupLaysOutPelletsThatRiseAndRetireAtTheSky()
    {
        StartRun(world: false);
        Transform group = Firing.BulletCollT1[0].transform;
        Assert.True(RunUntil(() => group.gameObject.activeSelf));
        Vector3 at = group.position;
        Assert.Equal(Craft.position.y + 0.5f, at.y, 3);
        Assert.Equal(at.y + 0.7f, group.GetChild(0).position.y, 3);
        Assert.Equal(at.x + 0.4f, group.GetChild(1).position.x, 3);
        Assert.Equal(at.x - 0.4f, group.GetChild(2).position.x, 3);
        GameScenes.Run(6);
        Assert.Equal(at.y + 0.7f + 15 * 6 / 60f, group.GetChild(0).position.y, 2);
        Assert.True(RunUntil(() => !group.gameObject.activeSelf, 60));
        Assert.False(group.GetChild(0).gameObject.activeSelf);

        // A group stays on while one pellet still flies.
        group = Firing.BulletCollT1[1].transform;
        Assert.True(RunUntil(() => group.gameObject.activeSelf));
        group.GetChild(0).gameObject.SetActive(false);
        group.GetChild(1).gameObject.SetActive(false);
        GameScenes.Run(1);
        Assert.True(group.gameObject.activeSelf);
        // Turning off the last pellet is what turns the group off, one frame later.
        group.GetChild(2).gameObject.SetActive(false);
        GameScenes.Run(1);
        Assert.False(group.gameObject.activeSelf);
    }

    /// <summary>
    /// With plyr 3 the base is bullet speed 15, delay 0.3 and bullet type 4. The first bonus item
    /// doubles the speed to 30 and halves the delay to 0.15, and the second switches to type 2; 310
    /// frames, just past five seconds, bring back 15, 0.3 and type 4. The third bonus item sets
    /// type 3 for the same span.
    /// </summary>
    [Fact]
    public void PickUpsBoostShotsSwitchTheTypeAndCountCoins()
    {
        StartRun(world: false, ("plyr", 3));
        Touch(Spawner.BonusItems[0]);
        Assert.Equal(30, Values.bulletSpeed);
        Assert.Equal(0.15f, Firing.FireDelay);
        Assert.False(Spawner.BonusItems[0].activeSelf);
        Touch(Spawner.BonusItems[1]);
        Assert.Equal(2, Firing.bulletTypeNumber);
        GameScenes.Run(310);
        Assert.Equal(15, Values.bulletSpeed);
        Assert.Equal(0.3f, Firing.FireDelay);
        Assert.Equal(4, Firing.bulletTypeNumber);
        Touch(Spawner.BonusItems[2]);
        Assert.Equal(3, Firing.bulletTypeNumber);
        GameScenes.Run(310);
        Assert.Equal(4, Firing.bulletTypeNumber);

        // A second speed pick-up within five seconds lasts its own five, then the base values return.
        Touch(Spawner.BonusItems[0]);
        GameScenes.Run(120);
        Touch(Spawner.BonusItems[0]);
        GameScenes.Run(240);
        // 360 frames after the first pick-up, past its five seconds, the speed is still raised, at
        // 40; the second pick-up came at frame 120, so its own five seconds end by frame 430,
        // after which the base values hold.
        Assert.Equal(40, Values.bulletSpeed);
        GameScenes.Run(70);
        Assert.Equal(15, Values.bulletSpeed);
        Assert.Equal(0.3f, Firing.FireDelay);

        // A coin cloned onto the craft is collected within two frames: the count becomes 1, the
        // coin is gone and its sound plays. The second frame is needed because destruction takes
        // effect at the end of a frame.
        UnityEngine.Object.Instantiate(CoinPrefab, Craft.position, Quaternion.identity);
        GameScenes.Run(2);
        Assert.Equal(1, Values.getCoins());
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<CoinScript>());
        Assert.True(Sounds.coinSound1.isPlaying);
    }

    /// <summary>
    /// Turns an item on, puts it on the craft and runs one frame so the physics step sends its
    /// enter message. The same item can be touched again because a picked item is turned off, which
    /// drops it from the touching pairs, so the next overlap starts a new pair.
    /// </summary>
    static void Touch(GameObject item)
    {
        item.SetActive(true);
        item.transform.position = Craft.position;
        GameScenes.Run(1);
    }

    /// <summary>
    /// Tile power is drawn from tilemin 4 and tilemax 5, and the asserts expect 4 every time. In
    /// the set, child 1 is the tile; in the tile, child 1 is the blast and child 2 the health bar.
    /// Each point lost adds one to the score, so left = 4 - score, and the bar's x scale is left /
    /// 4: 0.75 after the first hit.
    /// </summary>
    [Fact]
    public void ShotsWearATileDownForScoreThenItBlastsIntoACoin()
    {
        StartRun(world: false, ("tilemin", 4), ("tilemax", 5));
        GameObject set = UnityEngine.Object.Instantiate(Spawner.TilesSet[2], Craft.position + new Vector3(0, 4, 0), Quaternion.identity);
        EnemyTileScript tile = set.transform.GetChild(1).GetComponent<EnemyTileScript>();
        GameObject blast = tile.transform.GetChild(1).gameObject;
        GameScenes.Run(1);
        Assert.Equal("4", Shown(tile));
        Assert.True(RunUntil(() => Values.GetScore() > 0));
        int left = 4 - Values.GetScore();
        Assert.Equal(left.ToString(), Shown(tile));
        Assert.Equal(left / 4f, tile.transform.GetChild(2).localScale.x);
        Assert.True(Sounds.BulletHitSnd.isPlaying);
        Assert.False(Firing.BulletCollT1[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.True(RunUntil(() => !tile.gameObject.activeInHierarchy));
        Assert.Equal(4, Values.GetScore());
        Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<CoinScript>());
        Assert.True(Sounds.TileBlastSnd1.isPlaying);
        Assert.True(blast.activeInHierarchy);

        // A tile without a health bar is worn down all the same.
        set = UnityEngine.Object.Instantiate(Spawner.TilesSet[2], Craft.position + new Vector3(0, 4, 0), Quaternion.identity);
        tile = set.transform.GetChild(1).GetComponent<EnemyTileScript>();
        // The health bar is destroyed before any hit; the tile still falls after four points,
        // taking the score from 4 to 8.
        UnityEngine.Object.Destroy(tile.transform.GetChild(2).gameObject);
        Assert.True(RunUntil(() => !tile.gameObject.activeInHierarchy));
        Assert.Equal(8, Values.GetScore());
    }

    /// <summary>
    /// Each wait has its own frame limit. Two TilesDestroy at once means a second tile set came
    /// while the first still lived, and the first set is off within 60 frames of a bonus item
    /// appearing.
    /// </summary>
    [Fact]
    public void SpawnerSendsTileSetsEnemiesRocksAndBonusItems()
    {
        StartRun(world: true);
        Gui.plyrImgs[0].SetActive(false); // the craft can't crash
        GameObject first = UnityEngine.Object.FindObjectOfType<TilesDestroy>().gameObject;
        Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<FireRockScript>().Any(r => r.isFireRock), 150));
        Assert.True(RunUntil(() => Find<tileMovement>() != null, 100));
        Assert.True(RunUntil(() => UnityEngine.Object.FindObjectsOfType<TilesDestroy>().Length == 2, 100));
        Assert.True(RunUntil(() => Spawner.BonusItems.Any(item => item.activeSelf), 250));
        Assert.True(RunUntil(() => !first.activeInHierarchy, 60));
    }

    /// <summary>
    /// Crash folds the run into the totals: totalpts 100 + score 12 = 112, highscore 5 is beaten by
    /// 12, and coins 3 + 2 picked up = 5. Both upgrades start at level 1 and cost 50, which 112
    /// points cover, so both buttons are interactable.
    /// </summary>
    [Fact]
    public void CrashAddsTheRunToTotalsAndShowsTheGameOverPanel()
    {
        StartRun(world: false, ("totalpts", 100), ("highscore", 5), ("coins", 3));
        Values.SetScore(12);
        Values.setCoins();
        Values.setCoins();
        string log = Output(Crash);
        Assert.Contains("[vibrate] 700 ms", log);
        Assert.Equal(112, PlayerPrefs.GetInt("totalpts"));
        Assert.Equal(12, PlayerPrefs.GetInt("highscore"));
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.True(Craft.GetChild(1).gameObject.activeSelf);
        Assert.False(Gui.plyrImgs[0].activeSelf);
        Assert.True(Gui.GameOverPannel.activeSelf);
        Assert.False(Gui.GamePlayPannel.activeSelf);
        Assert.Equal(new[] { "+12", "5", "12", "112", "LEVEL: 1", "LEVEL: 1", "50", "50" },
            new[] { Gui.currentScoreTextGameOver, Gui.GOTotalCoins, Gui.HighScoreText, Gui.totalPts, Gui.csslTxt, Gui.csplTxt, Gui.csslmTxt, Gui.csplmTxt }.Select(t => t.text));
        Assert.True(Gui.shootingSpeedBtn.interactable);
        Assert.True(Gui.ShootingPowerBtn.interactable);
    }

    /// <summary>
    /// From 200 points each upgrade costs 50: speed leaves 150 and raises cssl to 2 with the next
    /// cost csslm 100, then power leaves 100 with cspl 2 and csplm 100. The next run reads them:
    /// the delay falls from 0.3 to 0.288 and the bullet speed rises from 15 to 16.4, with
    /// bulletPower 2 and tile power 4 to 17.
    /// </summary>
    [Fact]
    public void UpgradesSpendPointsAndTheNextRunReadsThem()
    {
        StartRun(world: false, ("totalpts", 200));
        Crash();
        Assert.True(Press("2"));
        Assert.Equal(150, PlayerPrefs.GetInt("totalpts"));
        Assert.Equal(2, PlayerPrefs.GetInt("cssl"));
        Assert.Equal(100, PlayerPrefs.GetInt("csslm"));
        Assert.True(Press("3"));
        Assert.Equal(100, PlayerPrefs.GetInt("totalpts"));
        Assert.Equal(2, PlayerPrefs.GetInt("cspl"));
        Assert.Equal(100, PlayerPrefs.GetInt("csplm"));
        Assert.True(Press("1"));
        Assert.Equal(0.288f, Values.FireDelay, 4);
        Assert.Equal(16.4f, Values.bulletSpeed, 3);
        Assert.Equal(2, Values.bulletPower);
        Assert.Equal(4, Values.tilePowerMin);
        Assert.Equal(17, Values.TilePowerMax);
    }

    [Fact]
    public void ShipPanelSelectsShipsAndBuysThemWithCoins()
    {
        NewGame(("coins", 200));
        Assert.True(Press("ships"));
        Assert.False(Gui.MainMenuPannel.activeSelf);
        Assert.Equal("200", Gui.PSelTotalCoinsTxt.text);
        // Buying the second ship costs 150 (200 to 50), marks p2 as 1, hides its lock, selects it
        // as plyr 1 with bullet type 2, one above plyr as in the pick-up test, and tints its
        // button cyan.
        Assert.True(Press("13"));
        Assert.Equal(1, PlayerPrefs.GetInt("p2"));
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.False(Gui.lock1.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("plyr"));
        Assert.Equal(2, Firing.bulletTypeNumber);
        Assert.Equal(Color.cyan, Gui.PBtns[1].image.color);

        Assert.True(Press("14")); // 300 coins: too few, nothing happens
        Assert.Equal(0, PlayerPrefs.GetInt("p3"));
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("plyr"));
        Assert.True(Gui.lock2.activeSelf);

        // Choosing the first ship sets plyr 0 and bullet type 1, and the second ship's button goes
        // back to white.
        Assert.True(Press("12"));
        Assert.Equal(0, PlayerPrefs.GetInt("plyr"));
        Assert.Equal(1, Firing.bulletTypeNumber);
        Assert.Equal(Color.white, Gui.PBtns[1].image.color);
        Assert.True(Press("13")); // owned: chosen again for free
        Assert.Equal(50, PlayerPrefs.GetInt("coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("plyr"));

        Assert.True(Press("18"));
        Assert.True(Gui.MainMenuPannel.activeSelf);
        Assert.False(Gui.playerSelPannle.activeSelf);
    }

    [Fact]
    public void PauseHoldsTheRunAndTheExitPanelReturnsOrQuits()
    {
        StartRun(world: false);
        // Pausing logs an interstitial ad and sets timeScale to 0, so 60 frames leave the craft
        // where it was; resume brings back timeScale 1.
        Assert.Contains("interstitial", Output(() => Press("pause")));
        Assert.True(Gui.pausedpanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        float y = Craft.position.y;
        GameScenes.Run(60);
        Assert.Equal(y, Craft.position.y);
        Assert.True(Press("resume"));
        Assert.True(Gui.GamePlayPannel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        NewGame();
        Escape();
        Assert.True(Gui.exitPannel.activeSelf);
        Assert.True(Press("10"));
        Assert.True(Gui.MainMenuPannel.activeSelf);
        Escape();
        Assert.True(Press("11"));
        Assert.True(Engine.quitRequested);
        // quitRequested is a static flag, so it is cleared here to keep it from reaching later
        // tests.
        Engine.quitRequested = false;
    }

    /// <summary>
    /// Button 1 on the game-over panel, restart and menu from the pause panel each lead back to a
    /// fresh menu, and the last also brings timeScale back from 0 to 1.
    /// </summary>
    [Fact]
    public void ButtonOneMenuAndRestartEachReloadTheScene()
    {
        StartRun(world: false);
        Crash();
        Assert.True(Press("1"));
        AssertFreshMenu();
        Assert.True(Press("start"));
        Crash();
        Assert.True(Press("restart"));
        AssertFreshMenu();
        Assert.True(Press("start"));
        Assert.True(Press("pause"));
        Assert.True(Press("menu"));
        AssertFreshMenu();
        Assert.Equal(1, Time.timeScale);
    }

    static void AssertFreshMenu()
    {
        // A scene load takes effect at the end of a frame, so one frame runs before the fresh
        // scene is checked.
        GameScenes.Run(1);
        Assert.True(Gui.MainMenuPannel.activeSelf);
        Assert.False(Gui.GameOverPannel.activeSelf);
        Assert.Equal(0, Values.GetScore());
        Assert.Equal(0, Craft.position.y);
    }

    [Fact]
    public void SoundToggleIsStoredAndEverySoundFollowsIt()
    {
        NewGame();
        Assert.True(Sounds.BGMusic.isPlaying);
        // Button 7 stores snd 1, shows the off button and stops the music, and its own click sound
        // stays silent, as does firing later in the run.
        Assert.True(Press("7"));
        Assert.Equal(1, PlayerPrefs.GetInt("snd"));
        Assert.True(Gui.SoundBtnOff.activeSelf);
        Assert.False(Sounds.BGMusic.isPlaying);
        Assert.False(Sounds.BtnSnd.isPlaying);
        Assert.True(Press("start"));
        GameScenes.Run(30);
        Assert.False(Sounds.FireSnd1.isPlaying);

        Assert.True(Press("pause"));
        Assert.True(Press("menu"));
        GameScenes.Run(1);
        // After the menu reload the sound state is read back from snd, still off; pressing 7 again
        // stores 0 and plays both the click and the music.
        Assert.False(Sounds.SoundState);
        Assert.False(Sounds.BGMusic.isPlaying);
        Assert.True(Press("7"));
        Assert.Equal(0, PlayerPrefs.GetInt("snd"));
        Assert.True(Sounds.BtnSnd.isPlaying);
        Assert.True(Sounds.BGMusic.isPlaying);
    }

    [Fact]
    public void ResetClearsEverySavedValue()
    {
        NewGame(("highscore", 500), ("coins", 40), ("cssl", 3), ("p2", 1));
        // Button 4 deletes every saved key, so the menu falls back to a highscore of 0 and a speed
        // level of 1.
        Assert.True(Press("4"));
        Assert.False(PlayerPrefs.HasKey("highscore") || PlayerPrefs.HasKey("coins") || PlayerPrefs.HasKey("cssl") || PlayerPrefs.HasKey("p2"));
        Assert.Equal("0", Gui.MMHighScoreTxt.text);
        Assert.Equal("1", Gui.MMShtngSpdTxt.text);
    }

    [Fact]
    public void ShareRateAndMoreGamesHandOnTheirLinks()
    {
        NewGame(("highscore", 999));
        string log = Output(() =>
        {
            // Button 5 logs a share message with the highscore, button 6 opens the store page of
            // the game and button 9 the developer page.
            Assert.True(Press("5"));
            Assert.True(Press("6"));
            Assert.True(Press("9"));
        });
        Assert.Contains("[share] Hello, My High Score is: 999\n Can you accept my challenge\nhttps://play.google.com/store/apps/details?id=com.example.sky.shooter.game", log);
        Assert.Contains("[open URL] https://play.google.com/store/apps/details?id=com.example.sky.shooter.game", log);
        Assert.Contains("[open URL] https://play.google.com/store/apps/developer?id=Example+Studio", log);
    }

    [Fact]
    public void ButtonSeventeenShowsAnAdThenLoadsSceneOne()
    {
        NewGame();
        // Button 17 logs an interstitial ad and loads scene 1, which has a CameraSettingRes but no
        // GameGUIController.
        Assert.Contains("interstitial", Output(() => Press("17")));
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Find<CameraSettingRes>());
        Assert.Null(Find<GameGUIController>());
    }

    [Fact]
    public void PromoButtonCyclesIconsAndOpensTheLinkOfTheOneShown()
    {
        NewGame();
        IACP promo = Find<IACP>();
        // Within 125 frames the promo logs its selected link; the sprite then shown is found in
        // Icons, and pressing promo opens the Link at the same index, so the two arrays run in
        // parallel.
        Assert.Contains("This is selected link", Output(() => GameScenes.Run(125)));
        int shown = Array.IndexOf(promo.Icons, promo.GetComponent<Image>().sprite);
        Assert.True(shown >= 0);
        Assert.Contains("[open URL] " + promo.Link[shown], Output(() => Press("promo")));
    }
}
