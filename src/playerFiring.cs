/*
 * Fires pooled bullets from the player. Every FireDelay seconds of Gameplay it moves the next
 * object from the pool of the current bullet type to 0.5 above the player and activates it.
 * Trigger pickups change bullet speed and fire rate, or the bullet type, for five seconds, using
 * Invoke timers to restore the saved values. Coins are counted in ValuesSettingScript. The default
 * type comes from the saved "plyr" value.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerFiring : MonoBehaviour
{
    int BLength1, BLength2, BLength3, BLength4, BLength5;
    /// <summary>
    /// One index is shared by all five pools; after a type switch it may exceed the new pool's
    /// length, and the wrap check resets it to 0.
    /// </summary>
    int currentBullet;
    public int bulletTypeNumber;
    public GameObject[] BulletCollT1, BulletCollT2, BulletCollT3, BulletCollT4, BulletCollT5;
    playerControlScript playerScript;
    public float FireDelay = 0.3f;
    float PrevBulletSpeed, prevFireDelay;
    int prevBulletPower;
    soundManager sndMgr;

    public float FireDaltaTime;
    // Use this for initialization
    void Start()
    {
        // A saved 0 selects type 1; values outside 1 to 5 fall to the default case, which uses
        // pool 1.
        bulletTypeNumber = PlayerPrefs.GetInt("plyr") + 1;

        // The value from ValuesSettingScript replaces the 0.3 initializer.
        FireDelay = gameObject.GetComponent<ValuesSettingScript>().FireDelay;

        currentBullet = 0;
        playerScript = gameObject.GetComponent<playerControlScript>();
        BLength1 = BulletCollT1.Length;
        BLength2 = BulletCollT2.Length;
        BLength3 = BulletCollT3.Length;
        BLength4 = BulletCollT4.Length;
        BLength5 = BulletCollT5.Length;
        sndMgr = GameObject.FindGameObjectWithTag("sound").GetComponent<soundManager>();


    }

    // Update is called once per frame
    void Update()
    {

        if (playerScript.currentGameState != playerControlScript.GameStates.Gameplay)
            return;

        // Time counts only during Gameplay and is reset to 0 rather than reduced, so leftover time
        // is lost: with FireDelay 0.3 and 0.1 s frames, a shot fires every third frame.
        FireDaltaTime += Time.deltaTime;

        if (FireDaltaTime >= FireDelay)
        {
            FireDaltaTime = 0f;
            sndMgr.FireSound();
            switch (bulletTypeNumber)
            {
                case 1:
                    // With a pool of 10, shots use indices 0 to 9 and then wrap, so a bullet still
                    // in flight is moved back to the player. Each pool must be non-empty.
                    if (currentBullet >= BLength1)
                        currentBullet = 0;

                    BulletCollT1[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT1[currentBullet].SetActive(true);

                    currentBullet++;

                    break;

                case 2:
                    if (currentBullet >= BLength2)
                        currentBullet = 0;

                    BulletCollT2[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT2[currentBullet].SetActive(true);

                    currentBullet++;

                    break;

                case 3:
                    if (currentBullet >= BLength3)
                        currentBullet = 0;

                    BulletCollT3[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT3[currentBullet].SetActive(true);

                    currentBullet++;

                    break;

                case 4:
                    if (currentBullet >= BLength4)
                        currentBullet = 0;

                    BulletCollT4[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT4[currentBullet].SetActive(true);

                    currentBullet++;

                    break;
                case 5:
                    if (currentBullet >= BLength5)
                        currentBullet = 0;

                    BulletCollT5[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT5[currentBullet].SetActive(true);

                    currentBullet++;

                    break;

                default:
                    if (currentBullet >= BLength1)
                        currentBullet = 0;

                    BulletCollT1[currentBullet].transform.position = new Vector2(transform.position.x, transform.position.y + 0.5f);
                    BulletCollT1[currentBullet].SetActive(true);

                    currentBullet++;

                    break;

            }



        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "speed")
        {

            // A pending revert means a boost is already active, so only the first pickup saves the
            // base speed and delay.
            bool speedBoosted = IsInvoking("BackToPrevBulletSpeed");
            if (!speedBoosted)
                PrevBulletSpeed = gameObject.GetComponent<ValuesSettingScript>().bulletSpeed;
            // Each pickup doubles speed up to 40: 15 becomes 30, then 40.
            gameObject.GetComponent<ValuesSettingScript>().bulletSpeed *= 2;
            if (gameObject.GetComponent<ValuesSettingScript>().bulletSpeed > 40)
                gameObject.GetComponent<ValuesSettingScript>().bulletSpeed = 40;

            // A second speed pickup before the first expires keeps the saved base values.
            if (!speedBoosted)
                prevFireDelay = FireDelay;
            // Each pickup halves the delay down to 0.025: 0.2 becomes 0.1, 0.05, then 0.025.
            FireDelay = FireDelay / 2;

            if (FireDelay <= 0.025f)
                FireDelay = 0.025f;

            other.gameObject.SetActive(false);

            // Effects revert 5 seconds after the latest pickup; an earlier timer is cancelled.
            CancelInvoke("BackToPrevBulletSpeed");
            Invoke("BackToPrevBulletSpeed", 5f);
        }

        else if (other.gameObject.tag == "1")
        {
            bulletTypeNumber = 1;
            other.gameObject.SetActive(false);

            CancelBulletRevert();
            Invoke("BacktoPrevBullet", 5f);
        }

        else if (other.gameObject.tag == "2")
        {
            bulletTypeNumber = 2;
            other.gameObject.SetActive(false);

            CancelBulletRevert();
            Invoke("BacktoPrevBullet", 5f);
        }

        else if (other.gameObject.tag == "3")
        {
            bulletTypeNumber = 3;
            other.gameObject.SetActive(false);

            // Type 3 also saves bulletPower, and its timer restores that power as well as the
            // type.
            prevBulletPower = gameObject.GetComponent<ValuesSettingScript>().bulletPower;

            CancelBulletRevert();
            Invoke("preBulletPower", 5f);

        }
        else if (other.gameObject.tag == "4")
        {
            bulletTypeNumber = 4;
            other.gameObject.SetActive(false);

            CancelBulletRevert();
            Invoke("BacktoPrevBullet", 5f);
        }
        else if (other.gameObject.tag == "5")
        {
            bulletTypeNumber = 5;
            other.gameObject.SetActive(false);

            CancelBulletRevert();
            Invoke("BacktoPrevBullet", 5f);
        }

        else if (other.gameObject.tag == "coin")
        {
            // Coin pickups are destroyed, while other pickups are only deactivated.
            gameObject.GetComponent<ValuesSettingScript>().setCoins();
            Destroy(other.gameObject);
            sndMgr.CoinSound();
        }

    }

    /// <summary>A new bullet-type pickup drops the revert still pending from an earlier one.</summary>
    void CancelBulletRevert()
    {
        CancelInvoke("BacktoPrevBullet");
        CancelInvoke("preBulletPower");
    }

    /// <summary>
    /// Restores the saved bulletPower, then the type.
    /// </summary>
    void preBulletPower()
    {
        gameObject.GetComponent<ValuesSettingScript>().bulletPower = prevBulletPower;
        BacktoPrevBullet();
    }

    void BacktoPrevBullet()
    {
        // Returns to the saved choice, not to whatever type was active before the pickup.
        bulletTypeNumber = PlayerPrefs.GetInt("plyr") + 1;
    }

    void BackToPrevBulletSpeed()
    {
        // Restores the values saved at the first pickup of the current boost.
        gameObject.GetComponent<ValuesSettingScript>().bulletSpeed = PrevBulletSpeed;
        FireDelay = prevFireDelay;
    }
}
