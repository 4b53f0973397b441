/*
 * Moves this object upward each frame at the player's configured bullet speed. Each physics step
 * casts a ray upward from 0.2 above it and stores the point it hits. When the ray hits nothing,
 * the object is snapped to the last stored point and halted for 0.1 seconds. Touching a collider
 * tagged sky or enemy deactivates it, and also its parent when is2ndBullet is set.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour
{
    Vector2 otherObjectPos;
    bool isMoving;
    public bool is2ndBullet;
    GameObject Player;
    public bool isBigBullet;
    float BulletSpeed = 1;
    int layerMask;

    // Start is called before the first frame update
    void Start()
    {
        // 1 << 8 is 256; inverting it makes the ray test every layer except layer 8.
        layerMask = 1 << 8;
        layerMask = ~layerMask;
        Player = GameObject.FindGameObjectWithTag("Player");
        BulletSpeed = Player.GetComponent<ValuesSettingScript>().bulletSpeed;
        isMoving = true;

    }
    void OnEnable()
    {
        Player = GameObject.FindGameObjectWithTag("Player");
        // Refetching the speed here lets a reused object pick up the player's current value.
        BulletSpeed = Player.GetComponent<ValuesSettingScript>().bulletSpeed;
        isMoving = true;
    }
    // Update is called once per frame
    void Update()
    {
        if (isMoving)
        {
            this.gameObject.transform.Translate(Vector3.up * Time.deltaTime * BulletSpeed);
        }
    }
    void FixedUpdate()
    {
        RaycastHit2D hit = Physics2D.Raycast(new Vector2(this.transform.position.x, (this.transform.position.y)+0.2f), Vector2.up * 30, 50.0f, layerMask);
        if (hit.collider != null)
        {
            float distance = hit.point.y - this.transform.position.y;
            Debug.DrawRay(this.transform.position, Vector2.up, Color.green);
            if (distance>=0 )
            {
                otherObjectPos=hit.point;
            }
        }
     
        else
        {
            isMoving = false;
            // Before any hit has been stored, otherObjectPos is still (0, 0).
            this.gameObject.transform.position = otherObjectPos;
            Invoke("tomoving",0.1f);
        }
      }
    void tomoving()
    {
        isMoving = true;
    }
    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.tag == "sky")
        {
            isMoving = true;
            this.gameObject.SetActive(false);
            if (is2ndBullet)
            {
                this.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }
        if (other.gameObject.tag == "enemy")
        {
            isMoving = true;
            this.gameObject.SetActive(false);
            if (is2ndBullet)
            {
                this.gameObject.transform.parent.gameObject.SetActive(false);
            }
        }

    }
}
