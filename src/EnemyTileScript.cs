/*
 * Gives each enemy tile random hit points drawn from the player's ValuesSettingScript, shows them
 * on the first child's TextMesh and takes the player's bullet power off them on each bullet hit.
 * Each hit adds points to the score and shrinks the optional health bar. When the power runs out,
 * the tile plays a blast sound, spawns a coin, detaches its blast child and destroys itself.
 * Touching the ground, by trigger or by collision, removes the tile with no reward.
 */
using UnityEngine;

public class EnemyTileScript : MonoBehaviour
{
    public GameObject RockObj;
    /// <summary>
    /// The inspector value is always overwritten in Start by a random draw, so the default of 30
    /// only matters before Start runs.
    /// </summary>
    public int TilePower = 30;
    /// <summary>
    /// Power at spawn (after the rock adjustment), used as the denominator for the health bar
    /// width.
    /// </summary>
    float maxTilePwr;
    public Color[] TileColors;
    GameObject Player;
    soundManager sndMgr;
    public GameObject Coin;
    bool isTempObj;
    GameObject parentObj;

    public bool IsRock;

    // Use this for initialization
    void Start()
    {
        isTempObj = false;

        Player = GameObject.FindGameObjectWithTag("Player");
        // Integer Random.Range excludes its upper bound, so TilePowerMax itself is never drawn;
        // with min 3 and max 10 the power is 3 to 9.
        TilePower = Random.Range(Player.GetComponent<ValuesSettingScript>().tilePowerMin,
                                Player.GetComponent<ValuesSettingScript>().TilePowerMax);
        maxTilePwr = TilePower;
        sndMgr = GameObject.FindGameObjectWithTag("sound").GetComponent<soundManager>();
        // Rocks keep at least 2 power and are halved above 3, so 1 becomes 2, values 2 and 3 stay,
        // and 9 becomes 4 by integer division.
        if (IsRock == true)
        {
            if (TilePower < 2)
            {
                TilePower = 2;
            }
            else if (TilePower > 3)
            {
                TilePower = TilePower / 2;
            }
            maxTilePwr = TilePower;
        }
        gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = TilePower + string.Empty;
       
    }
    
    // Update is called once per frame
    void Update()
    {
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            Destroy(gameObject);
        }

        // The power check ignores bullets that arrive after the tile is already depleted but
        // before Destroy takes effect at the end of the frame.
        if (other.gameObject.tag == "bullet" && TilePower > 0)
        {
            sndMgr.BulletHitSound();

            // points is the score earned: the full bullet power, or only the power left before the
            // hit when the shot overkills. With 5 power left and bullet power 8, points is 5.
            int points =0, powerBefore = TilePower;
            TilePower -= Player.GetComponent<ValuesSettingScript>().bulletPower;
            if(TilePower>=0)
            {
                points = Player.GetComponent<ValuesSettingScript>().bulletPower;
            }
            else
            {
                points = powerBefore;
            }
            Player.GetComponent<ValuesSettingScript>().SetScore(points);
            gameObject.transform.GetChild(0).gameObject.GetComponent<TextMesh>().text = TilePower + string.Empty;
            // Clamped copy of the power so that an overkill hit draws an empty bar rather than a
            // negative width.
            float powerLeft = TilePower;
            if (powerLeft < 0)
            {
                powerLeft = 0;
            }
            // Child 2 is the optional health bar, scaled on x by the remaining fraction: with max
            // 10 and 4 left the width is 0.4, while the height is kept.
            if (gameObject.transform.childCount > 2)
            {
                gameObject.transform.GetChild(2).gameObject.transform.localScale = new Vector2(powerLeft / maxTilePwr, gameObject.transform.GetChild(2).gameObject.transform.localScale.y);
            }
            if (TilePower <= 0)
            {
                TilePower = 0;
                sndMgr.tileBlastSound();

                Instantiate(Coin, gameObject.transform.position, Quaternion.identity);

                if (gameObject.transform.GetChild(1) != null)
                {
                    gameObject.transform.GetChild(1).transform.gameObject.SetActive(true);
                }

                // The blast child is moved under the tile's parent before Destroy, because
                // destroying the tile would otherwise destroy the blast effect with it.
                GameObject blastObj = gameObject.transform.GetChild(1).transform.gameObject;
                if (IsRock==true)
                {
                    RockObj.SetActive(false);
                }
                if (gameObject.transform.parent != null)
                {
                    parentObj = gameObject.transform.parent.gameObject;
                    if (gameObject.transform.GetChild(1) != null)
                    {
                        blastObj.transform.parent = parentObj.transform;
                    }
                }
                Destroy(gameObject);
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "ground")
        {
            Destroy(gameObject);
        }
    }
}
