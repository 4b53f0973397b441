/*
 * Holds the game state that other scripts read and set, starting at mainMenu, and moves this
 * object upward at PlayerSpeed once play has begun.
 */
using UnityEngine;
using UnityEngine.UI;

public class playerControlScript : MonoBehaviour
{
    private Vector3 screenPoint;
    private Vector3 offset;
    public float PlayerSpeed;
    public enum GameStates { Gameplay, pause, over, beforeStarting, mainMenu };
    public GameStates currentGameState;
    private bool IsRayDist1, IsRayDist2;
    int layerMask;
    bool ismoving;
    public Sprite[] rectShapes;

    // Use this for initialization
    void Start()
    {
        // The mask has every layer set except layer 9.
        layerMask = 1 << 9;
        layerMask = ~layerMask;
        currentGameState = GameStates.mainMenu;

        ismoving = false;

    }

    // Update is called once per frame
    void Update()
    {

        // ismoving is never cleared here, so after the first Gameplay frame the upward move
        // continues in every later state, including pause and over.
        if (ismoving)
            transform.Translate(Vector3.up * Time.deltaTime * PlayerSpeed);

        if (currentGameState != GameStates.Gameplay)
            return;

        ismoving = true;

    }
}
