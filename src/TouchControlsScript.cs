/*
 * Turns drags on this object's collider into a horizontal target, and each frame eases the player
 * toward it within x of -2.79 to 2.79. OnMouseDown records the offset between pointer and player,
 * so OnMouseDrag moves the player by the drag rather than snapping it under the pointer. The first
 * touch also moves the game from beforeStarting to Gameplay. Update tilts the player by how far it
 * moved sideways, and the tilt decays back to zero.
 */
using UnityEngine;

public class TouchControlsScript : MonoBehaviour 
{
	GameObject MyPlayer;
	private Vector3 screenPoint;
	private Vector3 offset;
	private Vector2 dragTarget;
	private float easedX;
	private float prevPos,currentPos;
	private float currentRotation, tilt;

	void Start()
	{
		MyPlayer=GameObject.FindGameObjectWithTag("Player");
	}

	void Update () 

	{
		prevPos = MyPlayer.transform.position.x;
		// Keeps this object at x 0 and level with the player, so the touch area moves up with it.
		transform.position=new Vector3(0,MyPlayer.transform.position.y,-2f);
		// The blend factor is deltaTime*20, so at 60 fps about a third of the gap closes per
		// frame: from 0 toward a target of 1.5 gives 0.5.
		easedX=Mathf.Lerp(MyPlayer.transform.position.x,dragTarget.x,Time.deltaTime*20);

		if(easedX<-2.79f)
			easedX=-2.79f;
		else if(easedX>2.79f)
			easedX=2.79f;

		MyPlayer.transform.position= new Vector2(easedX,MyPlayer.transform.position.y);

		currentPos = MyPlayer.transform.position.x;

		// Tilt grows by twice this frame's sideways move, is clamped to plus or minus 1.3, and
		// then decays toward 0 below.
		tilt+=(currentPos- prevPos)*2;
		if(tilt<-1.3f)
			tilt=-1.3f;
		else if(tilt>1.3f)
			tilt=1.3f;

		MyPlayer.transform.rotation = Quaternion.Slerp(MyPlayer.transform.rotation, Quaternion.EulerRotation(MyPlayer.transform.rotation.x, -tilt,MyPlayer.transform.rotation.z),Time.deltaTime*10);
		tilt=Mathf.Lerp(tilt,0,Time.deltaTime*6);
	}

	void OnMouseDown()
	{
		if(MyPlayer.transform.position.x >= -2.8f && MyPlayer.transform.position.x <= 2.8f)
		{
				// Only beforeStarting or Gameplay accept a touch; in any other state the method
				// returns before the offset is recorded.
				if(MyPlayer.GetComponent<playerControlScript>().currentGameState == playerControlScript.GameStates.beforeStarting || MyPlayer.GetComponent<playerControlScript>().currentGameState == playerControlScript.GameStates.Gameplay)
					MyPlayer.GetComponent<playerControlScript>().currentGameState = playerControlScript.GameStates.Gameplay;
				else 
					return;
				screenPoint = Camera.main.WorldToScreenPoint (MyPlayer.transform.position);
				offset = MyPlayer.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x,MyPlayer.transform.position.y, screenPoint.z));
		}
	}

	void OnMouseDrag() 
	{
		if (MyPlayer.GetComponent<playerControlScript> ().currentGameState == playerControlScript.GameStates.beforeStarting || MyPlayer.GetComponent<playerControlScript> ().currentGameState == playerControlScript.GameStates.Gameplay) 
		{
			if(MyPlayer.transform.position.x >= -2.81f && MyPlayer.transform.position.x <= 2.81f)
			{
				Vector3 curScreenPoint= new Vector3 (Input.mousePosition.x, MyPlayer.transform.position.y, screenPoint.z);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint (curScreenPoint) + offset;
				dragTarget=new Vector2(curPosition.x,MyPlayer.transform.position.y);

				// Once the player sits at or past an edge, the target is pinned to that edge.
				if (MyPlayer.transform.position.x <= -2.8f)
					dragTarget = new Vector3 (-2.8f, MyPlayer.transform.position.y, curPosition.z);
				else if (MyPlayer.transform.position.x >= 2.8f)
						dragTarget = new Vector3 (2.8f, MyPlayer.transform.position.y, curPosition.z);
			}
		}
	}
}
