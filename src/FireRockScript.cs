/*
 * Moves a rock down the screen at a fixed speed when it is a fire rock, and spins it when it is a
 * rock. Each instance picks one of six rotation axes and a spin rate once in Start, so different
 * rocks tumble differently, but each one keeps the same motion for its whole life.
 */
using UnityEngine;

public class FireRockScript : MonoBehaviour
{
    public float speed;
    public float rockRotationSpeed;

    public bool isFireRock;
    public bool isRock;
    public bool isRockEnemy;

    int RandomRotation;
    // Use this for initialization
    void Start ()
    {
        // Start always overrides the inspector speed, so all fire rocks fall at 1.5 units per
        // second.
        speed = 1.5f;
        RandomRotation = Random.Range(0, 6);
        // The integer draw excludes 200, so spin rates run from 50 to 199 degrees per second.
        rockRotationSpeed = Random.Range(50, 200);
	}
	
    // Update is called once per frame
	void Update ()
    {
 
        if(isFireRock == true)
        {
            transform.Translate(Vector2.down * Time.deltaTime * speed);
        }
        
        if(isRock==true)
        {
            // RandomRotation is 0 to 5, because the upper bound 6 is excluded, so exactly one of
            // these six branches applies.
            if (RandomRotation == 0)
            {
                transform.Rotate(Vector3.right * Time.deltaTime * rockRotationSpeed);
            }
            else if (RandomRotation == 1)
            {
                transform.Rotate(Vector3.left * Time.deltaTime * rockRotationSpeed);
            }
            else if (RandomRotation == 2)
            {
                transform.Rotate(Vector3.up * Time.deltaTime * rockRotationSpeed);
            }
            else if (RandomRotation == 3)
            {
                transform.Rotate(Vector3.down * Time.deltaTime * rockRotationSpeed);
            }
            else if (RandomRotation == 4)
            {
                transform.Rotate(Vector3.back * Time.deltaTime * rockRotationSpeed);
            }
            else if (RandomRotation == 5)
            {
                transform.Rotate(Vector3.forward * Time.deltaTime * rockRotationSpeed);
            }
        }  
 }
}
