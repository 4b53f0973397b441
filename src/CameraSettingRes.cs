/*
 * Gives the main camera a fixed orthographic projection. In the scene at build index 0, it also
 * keeps this object at x 0 and 2.5 above the tagged player.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraSettingRes : MonoBehaviour
{
    GameObject Player;
    public Camera camera;
    public float orthographicSize = 0.3f;
    public float aspect = 1.33333f;
    float shake = 1f;
    float shakeAmount = 0.7f;
    // Start is called before the first frame update
    void Start()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }

        // Example: size 0.3 and aspect 1.33333 give left and right at -0.2 and 0.2, and bottom and
        // top at -0.3 and 0.3.
        Camera.main.projectionMatrix = Matrix4x4.Ortho(-orthographicSize * aspect / 2, orthographicSize * aspect / 2, -orthographicSize, orthographicSize, 0.3f, 100f);
    }

    // Update is called once per frame
    void Update()
    {
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            this.gameObject.transform.position = new Vector3(0, (Player.transform.position.y) + 2.5f, -10f);
        }
    }
}
