using UnityEngine;

public class TilesDestroy : MonoBehaviour {
    bool readyToRemove;
    GameObject player;
	// Use this for initialization
	void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
        // Removes tiles once the player is more than 4 units above them.
        if (player.transform.position.y > gameObject.transform.position.y + 4f)
            Destroy(gameObject);
	}
}
