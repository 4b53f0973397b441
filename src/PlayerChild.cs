/*
 * Ends the run when this object touches anything tagged "enemy" or "fire". It plays the game-over
 * sound and marks the GUI controller as game over. It adds the run's score and coins from the
 * parent's ValuesSettingScript to the saved totals, raises the saved high score if beaten, and
 * swaps which children of the player are shown. Objects tagged "Player" and "sound" must exist
 * when Start runs, because both are looked up only there.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerChild : MonoBehaviour {

	private bool isScoreAdded;
    private soundManager sndMgr;
    private GameObject player;
    public static bool adsShow;

	// Use this for initialization
	void Start () {
		isScoreAdded = false;
        player = GameObject.FindGameObjectWithTag("Player");
        sndMgr = GameObject.FindGameObjectWithTag("sound").GetComponent<soundManager>();
	}

	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other)
	{

		if(other.gameObject.tag == "enemy" || other.gameObject.tag=="fire")
        {
            sndMgr.GameOverSound();
            // Turns the player's circle collider into a trigger, so from now on it reports
            // overlaps instead of colliding physically.
            player.GetComponent<CircleCollider2D> ().isTrigger = true;
            FindObjectOfType<GameGUIController>().IsGameOver = true;

            // The flag keeps a second hit from adding the same score and coins to the totals again.
            if (!isScoreAdded) {
                isScoreAdded = true;
                PlayerPrefs.SetInt("totalpts", PlayerPrefs.GetInt("totalpts") + transform.parent.GetComponent<ValuesSettingScript>().GetScore());
                PlayerPrefs.SetInt ("coins", PlayerPrefs.GetInt ("coins") + transform.parent.GetComponent<ValuesSettingScript> ().getCoins ());
                PlayerPrefs.Save();
            }
			// Unlike the totals, this check runs on every hit, but it writes only when the score
			// is strictly greater than the saved one.
			if (transform.parent.GetComponent<ValuesSettingScript> ().GetScore () > PlayerPrefs.GetInt ("highscore")) {
				PlayerPrefs.SetInt ("highscore", transform.parent.GetComponent<ValuesSettingScript> ().GetScore ());
				PlayerPrefs.Save ();
			}
			// The player needs at least six children: child 1 is shown, and children 0 and 2 to 5
			// are hidden.
			player.transform.GetChild (0).gameObject.SetActive (false);
			player.transform.GetChild (2).gameObject.SetActive (false);
			player.transform.GetChild (3).gameObject.SetActive (false);
			player.transform.GetChild (4).gameObject.SetActive (false);
			player.transform.GetChild (5).gameObject.SetActive (false);
			player.transform.GetChild (1).gameObject.SetActive (true);
			Viberation.Vibrate (700);
			
		}

	}
}
