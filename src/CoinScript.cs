using UnityEngine;

public class CoinScript : MonoBehaviour
{
    Rigidbody2D rb;
    
    // Use this for initialization
    void Start ()
    {
        // Requires a Rigidbody2D on the same object; the upward impulse makes the coin pop before
        // it falls.
        rb = gameObject.GetComponent<Rigidbody2D>();
        rb.AddForce(Vector2.up * 80f, ForceMode2D.Impulse);
    }
    
    // Update is called once per frame
	void Update ()
    {
       
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Touching the ground trigger removes the coin.
        if (other.gameObject.tag == "ground")
        {
            Destroy(gameObject);
        }
    }
}
