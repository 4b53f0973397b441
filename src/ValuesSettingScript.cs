using UnityEngine;

/// <summary>
/// The run's values on the craft: the upgrades bought between runs, read from PlayerPrefs before
/// any Start, and the score and coins earned in this run.
/// </summary>
public class ValuesSettingScript : MonoBehaviour
{
    public float FireDelay;
    public float bulletSpeed;
    public int bulletPower;
    public int tilePowerMin;
    public int TilePowerMax;
    int score;
    int coins;

    void Awake()
    {
        // Keys not yet set get their starting value stored, so the upgrades in GameGUIController
        // grow from it.
        if (!PlayerPrefs.HasKey("shootingspeed"))
            PlayerPrefs.SetFloat("shootingspeed", 0.3f);
        if (!PlayerPrefs.HasKey("bulletspeed"))
            PlayerPrefs.SetFloat("bulletspeed", 15f);
        if (!PlayerPrefs.HasKey("shootingpower"))
            PlayerPrefs.SetInt("shootingpower", 1);
        if (!PlayerPrefs.HasKey("tilemin"))
            PlayerPrefs.SetInt("tilemin", 1);
        if (!PlayerPrefs.HasKey("tilemax"))
            PlayerPrefs.SetInt("tilemax", 10);

        FireDelay = PlayerPrefs.GetFloat("shootingspeed");
        bulletSpeed = PlayerPrefs.GetFloat("bulletspeed");
        bulletPower = PlayerPrefs.GetInt("shootingpower");
        tilePowerMin = PlayerPrefs.GetInt("tilemin");
        TilePowerMax = PlayerPrefs.GetInt("tilemax");
    }

    /// <summary>Adds the points earned by one hit.</summary>
    public void SetScore(int points)
    {
        score += points;
    }

    public int GetScore()
    {
        return score;
    }

    /// <summary>One coin more this run.</summary>
    public void setCoins()
    {
        coins++;
    }

    public int getCoins()
    {
        return coins;
    }
}
