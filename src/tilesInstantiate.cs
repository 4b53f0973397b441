/*
 * Spawns level content during play. Three timers, which advance only in Gameplay, spawn enemies[0]
 * and enemies[1] and place bonus items, each then choosing a random next interval. A new tile set
 * is created each time the player passes a height threshold that rises 8 units per spawn. The tile
 * count is derived from the saved speed and power levels.
 */
using UnityEngine;

public class tilesInstantiate : MonoBehaviour {
    public GameObject[] TilesSet, enemies,BonusItems;
    GameObject Player;
    float playerNextPos;
	int NumberOfTiles = 1;
    float daltaTime,forNextTime, enemiesDaltaTime,forNextEnemy,rockDaltaTime,forNextRock;
    int speedLevel, powerLevel;
	// Use this for initialization
	void Start () {
        // The first bonus comes after 7 s of Gameplay, the first enemy after 3 s and the first
        // rock after 2 s.
        forNextTime = 7f;
        forNextEnemy = 3f;
        forNextRock = 2f;
        speedLevel = PlayerPrefs.GetInt("cssl", 1);
        powerLevel = PlayerPrefs.GetInt("cspl", 1);
        Player = GameObject.FindGameObjectWithTag("Player");
		// Checks run from the top level down, so the higher of the two levels decides: speed 2 and
		// power 4 give 4.
		if (speedLevel >= 6 || powerLevel>=6)
			NumberOfTiles = 11;
		else if (speedLevel == 5 || powerLevel == 5)
			NumberOfTiles = 6;
		else if (speedLevel == 4 || powerLevel == 4)
			NumberOfTiles = 4;
		else if (speedLevel == 3 || powerLevel == 3)
			NumberOfTiles = 3;
		else if (speedLevel == 2 || powerLevel == 2)
			NumberOfTiles = 2;
		else
			NumberOfTiles = 1;
	}

    // Update is called once per frame
    void Update()
    {
        if (Player.GetComponent<playerControlScript>().currentGameState == playerControlScript.GameStates.Gameplay)
        {
            daltaTime += Time.deltaTime;
            enemiesDaltaTime += Time.deltaTime;
            rockDaltaTime += Time.deltaTime;
        }

        if (enemiesDaltaTime >= forNextEnemy)
        {
            enemiesDaltaTime = 0f;
            forNextEnemy = Random.Range(0.2f, 2.5f);
            // Spawns 10 units above the player at a random x within plus or minus 2.6.
            Instantiate(enemies[0], new Vector2(Random.Range(-2.6f, 2.6f), Player.transform.position.y + 10f), Quaternion.identity);
        }

        if (rockDaltaTime >= forNextRock)
        {
            rockDaltaTime = 0f;
            forNextRock = Random.Range(0.5f, 2f);
            Instantiate(enemies[1], new Vector2(Random.Range(-2.6f, 2.6f), Player.transform.position.y + 10f), Quaternion.identity);
        }

        if (daltaTime >= forNextTime)
        {
            daltaTime = 0f;
            forNextTime = Random.Range(13f, 19f);
            // The integer range excludes 5, giving indices 0 to 4, so BonusItems needs five
            // entries. Existing objects are reused and placed 7.5 above the next tile threshold.
            int bonusIndex = Random.Range(0, 5);
            BonusItems[bonusIndex].SetActive(true);
            BonusItems[bonusIndex].transform.position = new Vector2(Random.Range(-2.6f, 2.6f), playerNextPos + 7.5f);
        }

        // The threshold starts at 0, so the first set spawns at once. TilesSet needs at least
        // three entries.
        if (Player.transform.position.y >= playerNextPos)
        {
            playerNextPos += 8;
            Instantiate(TilesSet[Random.Range(0, 3)], new Vector2(0, Player.transform.position.y + 10f), Quaternion.identity);
        }
    }
}
