/*
 * Rotates a button's image among randomly chosen icons every TimeDelay seconds. A click opens the
 * link at the currently selected index, so Link needs an entry for every Icons index. With no
 * icons, Start leaves the sprite unchanged and Update does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class IACP : MonoBehaviour
{
    public float TimeDelay = 2.0f;
    public Sprite[] Icons;
    public string[] Link;
    int lengthOfArray;
    int selectLink;
    float daltatime;
    
    Button IACPBtn;

    // Use this for initialization
    void Start ()
    {
        IACPBtn = gameObject.GetComponent<Button>();
        IACPBtn.onClick.AddListener(OnBtnClick);
        lengthOfArray = Icons.Length;
        print("lengths of array "+ lengthOfArray);
        selectLink = Random.Range(0, lengthOfArray);
        if (lengthOfArray == 0)
        {
            return;
        }
        gameObject.GetComponent<Image>().sprite = Icons[selectLink];   
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (lengthOfArray == 0)
        {
            return;
        }
        // The timer adds frame time and resets to 0 on reaching TimeDelay, so with the default 2.0
        // a new random icon, which may be the same one, is picked about every two seconds.
        if (daltatime <= TimeDelay + 1)
        {
            daltatime += Time.deltaTime;
            if (daltatime >= TimeDelay)
            {
                daltatime = 0;
                selectLink = Random.Range(0, lengthOfArray);
                print("This is selected link  ____: " + selectLink);
                gameObject.GetComponent<Image>().sprite = Icons[selectLink];                         
            }
        }      
    }

    void OnBtnClick()
    {
        // selectLink was last set with the icon shown, so the click follows the visible icon.
        Application.OpenURL(Link[selectLink]);
    }
}
