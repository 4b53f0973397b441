using UnityEngine;

/// <summary>
/// Each cloud drifts horizontally between XPos1 and XPos2, turning back at either edge with a new
/// height, speed and size, and is moved above the player when left too far below.
/// </summary>
public class CloudMovement : MonoBehaviour {

	float size;
	bool toggle;
	float YPos1 = 5.5f;
	float YPos2 = 1.6f;

	float XPos1 = -5.2f;
	float XPos2 = 5.2f;
    private GameObject Player;
	float speed = 1;
	// Use this for initialization
	void Start () {



		if (Random.Range (0, 2) == 0) {
			toggle = false;
		} else {
			toggle = true;
		}
		speed = Random.Range (0.5f, 1.2f);
		size = Random.Range (0.2f, 0.5f);

		transform.localScale = new Vector2 (size, size);

        Player = GameObject.FindGameObjectWithTag("Player");
    }
	


	// Update is called once per frame
	void Update () {
	
        // A cloud more than 4 units below the player jumps to 9 units above it, so the player
        // keeps meeting clouds while climbing.
        if(transform.position.y + 4 < Player.transform.position.y)
        {
            transform.position = new Vector3(transform.position.x, Player.transform.position.y + 9, 1);
        }


		if (toggle) {
			transform.Translate (Vector2.right * Time.deltaTime * speed);
			if (transform.position.x > XPos2) {
				toggle = false;
				// At each turn the height is drawn between YPos2 and YPos1 above the player, so
				// clouds stay in the 1.6 to 5.5 band ahead of it.
				transform.position = new Vector2 (transform.position.x, Player.transform.position.y + Random.Range (YPos2, YPos1));
				speed = Random.Range (0.5f, 1.2f);
				// Clouds turned at an edge are drawn 0.4 to 1.2, larger than the 0.2 to 0.5 chosen
				// in Start.
				size = Random.Range (0.4f, 1.2f);
				transform.localScale = new Vector2 (size, size);
			}
		} else {
			transform.Translate (Vector2.left * Time.deltaTime * speed);
			if (transform.position.x <XPos1) {
				toggle = true;
				transform.position = new Vector2 (transform.position.x, Player.transform.position.y + Random.Range (YPos2, YPos1));
				speed = Random.Range (0.5f, 1.2f);
				size =Random.Range (0.4f, 1.2f);
				transform.localScale = new Vector2 (size, size);
			}
		}
	}
}
