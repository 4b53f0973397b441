/*
 * Drives the game's screens: main menu, gameplay, pause, game over, player select and exit
 * confirmation. It switches panels on button clicks and Escape, and sets Time.timeScale to freeze
 * and resume play. Each frame it refreshes the visible texts from the player's ValuesSettingScript
 * and from PlayerPrefs. PlayerPrefs holds all persistent state: coins, total points, upgrade
 * levels and costs, shooting and tile values, ship unlocks, the selected ship and the sound
 * setting. Game over starts from Update once IsGameOver is true while the playerControlScript
 * state is Gameplay, and the game-over panel appears after a short delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;


public class GameGUIController : MonoBehaviour {


	GameObject Player;

	public Text currentScoreText;
    public Text currentScoreTextGameOver;

    public Text HighScoreText;
    public Text totalPts;

    public Text csslTxt;  

    public Text csplTxt;
    public Text csslmTxt;
    public Text csplmTxt;

    public Text MMShtngSpdTxt;
    public Text MMShtngPwrTxt ;
    public Text MMHighScoreTxt;


    public Text currentCoinsTxt;
    public Text MMTotalCoinsTxt;
    public Text PSelTotalCoinsTxt;
    public Text GOTotalCoins;

    public Button shootingSpeedBtn;
    public Button ShootingPowerBtn;

    public Button[] PBtns;


    public GameObject GameOverPannel;
    public GameObject MainMenuPannel;
    public GameObject GamePlayPannel;
    public GameObject soundBtnOn;
    public GameObject SoundBtnOff;
    public GameObject MainBGAndClouds;
    public GameObject exitPannel;
    public GameObject playerSelPannle;
    public GameObject lock1;
    public GameObject lock2;
    public GameObject lock3;
    public GameObject lock4;
    public GameObject pausedpanel;
    public GameObject[] plyrImgs;

    /// <summary>
    /// Read each frame in Update, where it starts the game-over sequence once, and only while the
    /// player state is Gameplay.
    /// </summary>
    public bool IsGameOver;

    playerControlScript playerContrlScript;
    string formattedScore;
    float scaledScore;
    soundManager sndMgr;
    int currentPlayer = 1;
    public static bool soundState;

    int p2Price;
    int p3Price;
    int p4Price;
    int p5Price;

    // Use this for initialization
    void Start()
    {
        // Costs in coins for ships 2 to 5, each stored under its own key, "p2" to "p5".
        p2Price = 150;
        p3Price = 300;
        p4Price = 500;
        p5Price = 1000;

        Player = GameObject.FindGameObjectWithTag("Player");
        playerContrlScript = Player.GetComponent<playerControlScript>();
        IsGameOver = false;

        for (int i = 0; i < plyrImgs.Length; i++)
        {
            plyrImgs[i].SetActive(false);
        }
        MainMenuPannel.SetActive(true);
        GamePlayPannel.SetActive(false);
        GameOverPannel.SetActive(false);
        exitPannel.SetActive(false);
        playerSelPannle.SetActive(false);
        sndMgr = GameObject.FindGameObjectWithTag("sound").GetComponent<soundManager>();
        // A stored 0, which is also the value when the key is missing, means sound on, and 1 means
        // off, matching what case 7 writes; SoundState is set before BGMusicSound is called in
        // both branches.
        if(PlayerPrefs.GetInt("snd") == 0)
        {
            sndMgr.SoundState = true;
            soundBtnOn.SetActive(true);
            SoundBtnOff.SetActive(false);
            sndMgr.BGMusicSound();
        }
        else
        {
            sndMgr.SoundState = false;
            soundBtnOn.SetActive(false);
            SoundBtnOff.SetActive(true);
            sndMgr.BGMusicSound();
        }
        // Time.timeScale is global and survives scene reloads, so it is reset here in case the
        // scene was reloaded from the paused state at timeScale 0.
        Time.timeScale = 1;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the first active panel in this chain is refreshed, in the order gameplay, main
        // menu, player select.
        if(GamePlayPannel.activeInHierarchy == true)
        {
            currentScoreText.text = NumbrCnvrt(Player.GetComponent<ValuesSettingScript>().GetScore()) + string.Empty;
            currentCoinsTxt.text = Player.GetComponent<ValuesSettingScript>().getCoins() + string.Empty;
        }
        else if(MainMenuPannel.activeInHierarchy == true)
        {
             // Upgrade levels default to 1 when never bought, the same default the upgrade buttons
             // use.
             MMShtngSpdTxt.text = PlayerPrefs.GetInt("cssl", 1) + string.Empty;
            MMShtngPwrTxt.text = PlayerPrefs.GetInt("cspl", 1) + string.Empty;
            MMHighScoreTxt.text = NumbrCnvrt(PlayerPrefs.GetInt("highscore")) + string.Empty;
            MMTotalCoinsTxt.text = PlayerPrefs.GetInt("coins") + string.Empty;
        }
        else if (playerSelPannle.activeInHierarchy == true)
        {
            PSelTotalCoinsTxt.text = PlayerPrefs.GetInt("coins") + string.Empty;
        }

        // Escape works as a back button, and the first matching branch wins: gameplay pauses,
        // pause resumes, player select returns to the main menu, the main menu opens the exit
        // panel, and any other state without pause or game over closes the exit panel back to the
        // menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if ((GamePlayPannel.activeInHierarchy == true) && (GameOverPannel.activeInHierarchy == false)&& (pausedpanel.activeInHierarchy == false))
            {
                pausedpanel.SetActive(true);
                GamePlayPannel.SetActive(false);
                MainMenuPannel.SetActive(false);
                print("Time dasss na yaraaaaaaaaaaaaaaaa");
                Time.timeScale = 0;
            }
            else if((GamePlayPannel.activeInHierarchy == false) && (GameOverPannel.activeInHierarchy == false) && (pausedpanel.activeInHierarchy == true))
            {
                pausedpanel.SetActive(false);
                GamePlayPannel.SetActive(true);
                MainMenuPannel.SetActive(false);
                print("Time dasss na yaraaaaaaaaaaaaaaaa");
                Time.timeScale = 1;
            }
            else if ((playerSelPannle.activeInHierarchy == true) && (pausedpanel.activeInHierarchy == false) && (GameOverPannel.activeInHierarchy == false))
            {
                playerSelPannle.SetActive(false);
                MainMenuPannel.SetActive(true);
            }
            else if ((MainMenuPannel.activeInHierarchy == true) && (pausedpanel.activeInHierarchy == false) && (GameOverPannel.activeInHierarchy == false))
            {
                MainMenuPannel.SetActive(false);
                exitPannel.SetActive(true);
            }
            else if ((pausedpanel.activeInHierarchy == false) && (GameOverPannel.activeInHierarchy == false))
            {
                 exitPannel.SetActive(false);
                 MainMenuPannel.SetActive(true);
            }
        }        

        // The upgrade buttons are enabled only when the stored total points cover the current
        // cost, which defaults to 50: with 40 points both stay disabled, and with 60 both are
        // enabled.
        if (GameOverPannel.activeInHierarchy == true)
        {
            currentScoreTextGameOver.text = "+"+NumbrCnvrt(Player.GetComponent<ValuesSettingScript>().GetScore());
            GOTotalCoins.text = PlayerPrefs.GetInt("coins") + string.Empty;
            HighScoreText.text = PlayerPrefs.GetInt("highscore") + string.Empty;
            totalPts.text = NumbrCnvrt(PlayerPrefs.GetInt("totalpts")) + string.Empty;

            csslTxt.text = "LEVEL: "+ PlayerPrefs.GetInt("cssl", 1);
            csplTxt.text ="LEVEL: "+  PlayerPrefs.GetInt("cspl", 1);
            csslmTxt.text = NumbrCnvrt(PlayerPrefs.GetInt("csslm", 50));
            csplmTxt.text = NumbrCnvrt(PlayerPrefs.GetInt("csplm", 50));

            if (PlayerPrefs.GetInt("csslm", 50) <= PlayerPrefs.GetInt("totalpts"))
            {
                shootingSpeedBtn.interactable = true;
            }
            else
            {
                shootingSpeedBtn.interactable = false;
            }

            if (PlayerPrefs.GetInt("csplm", 50) <= PlayerPrefs.GetInt("totalpts"))
            {
                ShootingPowerBtn.interactable = true;
            }
            else
            {
                ShootingPowerBtn.interactable = false;
            }
        }

        // Setting the state to over before the Invoke makes this condition false on later frames,
        // so GameOverMthod is scheduled only once.
        if ((IsGameOver == true) && (playerContrlScript.currentGameState != playerControlScript.GameStates.over) 
            && (playerContrlScript.currentGameState != playerControlScript.GameStates.pause) && (playerContrlScript.currentGameState == playerControlScript.GameStates.Gameplay))
        {
            playerContrlScript.currentGameState = playerControlScript.GameStates.over;
            Invoke("GameOverMthod", 0.75f);
        }

    }
    /// <summary>
    /// Undoes pause: hides the pause panel, shows gameplay and restarts time.
    /// </summary>
    public void Resume()
    {
        pausedpanel.SetActive(false);
        GamePlayPannel.SetActive(true); 
        Time.timeScale = 1;
    }
    /// <summary>
    /// Reloading the active scene reruns Start, which shows the main menu again and resets
    /// timeScale.
    /// </summary>
    public void Menu()
    {      
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    /// <summary>
    /// Same panel and timeScale changes as the Escape pause branch, with an interstitial shown
    /// first.
    /// </summary>
    public void pause()
    {
        admobdemo.instance.ShowIntersitail();
        pausedpanel.SetActive(true);
        GamePlayPannel.SetActive(false);
        MainMenuPannel.SetActive(false);
        Time.timeScale = 0;
        print("Time dasss na yaraaaaaaaaaaaaaaaa");
    }
    public void Restart()
    {
        Application.LoadLevel(Application.loadedLevel);
    }


    /// <summary>
    /// Called only by name through Invoke in Update, so renaming it would break that call without a
    /// compile error.
    /// </summary>
    void GameOverMthod()
    {
        GameOverPannel.SetActive(true);
        GamePlayPannel.SetActive(false);
        admobdemo.instance.ShowIntersitail();
    }

    /// <summary>
    /// Receives a number from the UI buttons: 1 and 17 reload scenes, 2 and 3 buy upgrades, 4
    /// resets saved data, 5, 6 and 9 share or open pages, 7 toggles sound, 8 starts play, 10 and 11
    /// answer the exit prompt, 12 to 16 pick ships and 18 leaves player select.
    /// </summary>
    public void OnButtonClick(int BtnNmbr)
    {
        switch (BtnNmbr)
        {
            case 1:
                sndMgr.BtnSound();
                SceneManager.LoadScene(SceneManager.GetActiveScene().name);
                break;

            case 2:
                sndMgr.LevelUpSound();
                // Each speed upgrade shortens the delay by 0.012 from a default of 0.3, down to
                // 0.03: 0.3 becomes 0.288. No funds check happens here, so the points can only be
                // kept from going negative by the button's interactable state set in Update.
                float shotDelay = PlayerPrefs.GetFloat("shootingspeed", 0.3f) - 0.012f;
                if (shotDelay < 0.03f)
                {
                    shotDelay = 0.03f;
                }
                PlayerPrefs.SetFloat("shootingspeed", shotDelay);
                // The cost is deducted before it doubles at the end of the case, so the next level
                // costs twice as much: 50, then 100, then 200.
                PlayerPrefs.SetInt("totalpts", PlayerPrefs.GetInt("totalpts") - PlayerPrefs.GetInt("csslm", 50));
                PlayerPrefs.SetInt("cssl", PlayerPrefs.GetInt("cssl", 1) + 1);
               
                // Each upgrade also makes tiles tougher and bullets faster, so the difficulty
                // rises with the player's power.
                setPowerOfTiles();

                PlayerPrefs.SetInt("csslm", PlayerPrefs.GetInt("csslm", 50) * 2);
                PlayerPrefs.Save();
                break;

            case 3:
                sndMgr.LevelUpSound();
                // Same cost pattern as case 2, using the cspl level and csplm cost.
                setShootingPower();
                PlayerPrefs.SetInt("totalpts", PlayerPrefs.GetInt("totalpts") - PlayerPrefs.GetInt("csplm", 50));
                PlayerPrefs.SetInt("cspl", PlayerPrefs.GetInt("cspl", 1) + 1);
                setPowerOfTiles();
                PlayerPrefs.SetInt("csplm", PlayerPrefs.GetInt("csplm", 50) * 2);
                PlayerPrefs.Save();
                break;

            case 4: // Reset settings 
                sndMgr.BtnSound();
                // Deletes every key, including coins, ship unlocks and sound, so all reads fall
                // back to their defaults afterwards.
                PlayerPrefs.DeleteAll();
                break;

            case 5: // share high score
                sndMgr.BtnSound();

                 SocialNetworks.ShareURL("Hello, My High Score is: " + NumbrCnvrt( PlayerPrefs.GetInt("highscore")) + "\n Can you accept my challenge\n", "https://play.google.com/store/apps/details?id=com.example.sky.shooter.game");
                break;

            case 6: // rate the game
                sndMgr.BtnSound();
                Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.sky.shooter.game");
                break;

            case 7: // sound button 
                if (sndMgr.SoundState)
                {
                    sndMgr.SoundState = false;
                    soundBtnOn.SetActive(false);
                    SoundBtnOff.SetActive(true);
                    PlayerPrefs.SetInt("snd", 1);
                    sndMgr.BtnSound();
                    sndMgr.BGMusicSound();
                }
                else
                {
                    sndMgr.SoundState = true;
                    soundBtnOn.SetActive(true);
                    SoundBtnOff.SetActive(false);
                    PlayerPrefs.SetInt("snd", 0);
                    sndMgr.BtnSound();
                    sndMgr.BGMusicSound();
                }
                break;
            case 8: // start game
                sndMgr.BtnSound();
                MainMenuPannel.SetActive(false);
                GamePlayPannel.SetActive(true);
                // Only the image whose index equals the stored plyr value is shown; plyr is 0 when
                // it was never set.
                for (int i = 0; i < plyrImgs.Length; i++)
                {
                    if (i == PlayerPrefs.GetInt("plyr"))
                    {
                        plyrImgs[i].SetActive(true);
                    }
                    else
                    {
                        plyrImgs[i].SetActive(false);
                    }
                }
                // Entering Gameplay is what lets Update's game-over check fire later.
                playerContrlScript.currentGameState = playerControlScript.GameStates.Gameplay;
                break;

            case 9: // more game button
                sndMgr.BtnSound();
                Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
                break;

            case 10: // no exit button pressed
                sndMgr.BtnSound();
                exitPannel.SetActive(false);
                MainMenuPannel.SetActive(true);
                break;

            case 11: // yes exit button pressed
                sndMgr.BtnSound();
                Application.Quit();
                break;

            case 12: //player 1
                // Ship 1 is free. Its button is highlighted in cyan and the others reset to white.
                // The bullet type number is always the plyr index plus one.
                for (int i = 0; i < PBtns.Length; i++)
                {
                    if (i == 0)
                    {
                        PBtns[i].image.color = Color.cyan;
                    }
                    else
                    {
                        PBtns[i].image.color = Color.white;
                    }
                }
                sndMgr.BtnSound();
                PlayerPrefs.SetInt("plyr", 0);
                Player.GetComponent<playerFiring>().bulletTypeNumber = 1;
                break;

            case 13: //player 2
                // Cases 13 to 16 share one pattern: a 0 unlock flag means locked, and the price is
                // paid once from coins (200 coins buying ship 2 at 150 leaves 50). Too few coins
                // returns at once, with no sound and no change of selection.
                if(PlayerPrefs.GetInt("p2") == 0)
                {
                    if(PlayerPrefs.GetInt("coins") >= p2Price)
                    {
                        PlayerPrefs.SetInt("p2",1);
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") -p2Price);
                        lock1.SetActive(false);
                    }
                    else
                    {
                        return;
                    }
                }
                

                for (int i = 0; i < PBtns.Length; i++)
                {
                    if (i == 1)
                    {
                        PBtns[i].image.color = Color.cyan;
                    }
                    else
                    {
                        PBtns[i].image.color = Color.white;
                    }
                }
                sndMgr.BtnSound();
                PlayerPrefs.SetInt("plyr", 1);
                Player.GetComponent<playerFiring>().bulletTypeNumber = 2;
                break;

            case 14: //player 3
                if (PlayerPrefs.GetInt("p3") == 0)
                {
                    if (PlayerPrefs.GetInt("coins") >= p3Price)
                    {
                        PlayerPrefs.SetInt("p3", 1);
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - p3Price);
                        lock2.SetActive(false);
                    }
                    else
                    {
                        return;
                    }
                }
                for (int i = 0; i < PBtns.Length; i++)
                {
                    if (i == 2)
                    {
                        PBtns[i].image.color = Color.cyan;
                    }
                    else
                    {
                        PBtns[i].image.color = Color.white;
                    }
                }
                sndMgr.BtnSound();
                PlayerPrefs.SetInt("plyr", 2);
                Player.GetComponent<playerFiring>().bulletTypeNumber = 3;
                break;

            case 15: //player 4
                if (PlayerPrefs.GetInt("p4") == 0)
                {
                    if (PlayerPrefs.GetInt("coins") >= p4Price)
                    {
                        PlayerPrefs.SetInt("p4", 1);
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - p4Price);
                        lock3.SetActive(false);
                    }
                    else
                    {
                        return;
                    }
                }

                for (int i = 0; i < PBtns.Length; i++)
                {
                    if (i == 3)
                    {
                        PBtns[i].image.color = Color.cyan;
                    }
                    else
                    {
                        PBtns[i].image.color = Color.white;
                    }
                }
                sndMgr.BtnSound();
                PlayerPrefs.SetInt("plyr", 3);
                Player.GetComponent<playerFiring>().bulletTypeNumber = 4;
                break;

            case 16: //player 5
                if (PlayerPrefs.GetInt("p5") == 0)
                {
                    if (PlayerPrefs.GetInt("coins") >= p5Price)
                    {
                        PlayerPrefs.SetInt("p5", 1);
                        PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - p5Price);
                        lock4.SetActive(false);
                    }
                    else
                    {
                        return;
                    }
                }


                for (int i = 0; i < PBtns.Length; i++)
                {
                    if (i == 4)
                    {
                        PBtns[i].image.color = Color.cyan;
                    }
                    else
                    {
                        PBtns[i].image.color = Color.white;
                    }
                }
                sndMgr.BtnSound();
                PlayerPrefs.SetInt("plyr", 4);
                Player.GetComponent<playerFiring>().bulletTypeNumber = 5;
                break;

            case 17:

                admobdemo.instance.ShowIntersitail();
                sndMgr.BtnSound();
                // Loads the scene at build index 1 rather than reloading the current one.
                SceneManager.LoadScene(1);
                break;
            case 18:
                MainMenuPannel.SetActive(true);
                playerSelPannle.SetActive(false);
                break;
            default:
                print("invalid button number : " + BtnNmbr);
                break;
        }
    }

    /// <summary>
    /// Scores below 1000 are shown as they are, and larger ones in thousands rounded to two
    /// decimals: 1500 shows as 1.5K and 2750 as 2.75K. The fields scaledScore and formattedScore
    /// only hold intermediate values.
    /// </summary>
    public string NumbrCnvrt(int score)
    {
        if (score < 1000)
        {
            scaledScore = score;
            formattedScore = scaledScore + string.Empty;
        }
        else if (score >= 1000)
        {
            scaledScore = score / 1000f;
            formattedScore = Math.Round(scaledScore, 2) + "K";
        }



        return formattedScore;
    }

    /// <summary>
    /// Raises the stored shooting power by a step that depends on its size: 0 goes to 2, then 4,
    /// then 6 and 9 (adding half), then 13 and 19, and above 14 it adds a quarter, so 19 becomes
    /// 23.
    /// </summary>
    void setShootingPower()
    {
        if(PlayerPrefs.GetInt("shootingpower") > 14)
        {
            PlayerPrefs.SetInt("shootingpower", PlayerPrefs.GetInt("shootingpower") + PlayerPrefs.GetInt("shootingpower") / 4);
        }
        else if(PlayerPrefs.GetInt("shootingpower") > 3)
        {
            PlayerPrefs.SetInt("shootingpower", PlayerPrefs.GetInt("shootingpower") + PlayerPrefs.GetInt("shootingpower") / 2);
        }
        else if (PlayerPrefs.GetInt("shootingpower") == 2)
        {
            PlayerPrefs.SetInt("shootingpower", 4);

        }
        else
        {
            PlayerPrefs.SetInt("shootingpower", 2);
        }
    }

    /// <summary>
    /// Raises the tile minimum through 3 and 4, then by a third with integer division (4, 5, 6, 8),
    /// and raises the maximum by a third (30 to 40). Bullet speed goes up by 0.7 from a default of
    /// 15 and is capped at 30.
    /// </summary>
    void setPowerOfTiles()
    {
        if (PlayerPrefs.GetInt("tilemin") > 3)
        {
            PlayerPrefs.SetInt("tilemin", PlayerPrefs.GetInt("tilemin") + PlayerPrefs.GetInt("tilemin") / 3);
        }
        else if(PlayerPrefs.GetInt("tilemin") == 3)
        {
            PlayerPrefs.SetInt("tilemin", 4);
        }
        else
        {
            PlayerPrefs.SetInt("tilemin", 3);
        }
        PlayerPrefs.SetInt("tilemax", PlayerPrefs.GetInt("tilemax") + PlayerPrefs.GetInt("tilemax") / 3);

        float bulletSpeed = PlayerPrefs.GetFloat("bulletspeed", 15);
        bulletSpeed += 0.7f;
        if (bulletSpeed > 30)
        {
            bulletSpeed = 30;
        }
        PlayerPrefs.SetFloat("bulletspeed", bulletSpeed);
    }
}
