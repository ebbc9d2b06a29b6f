/*
 * Moves this object once, on Start, to an edge or corner of the main camera's orthographic view,
 * shifted by the two offsets. The half-width is aspect times orthographicSize and the half-height
 * is orthographicSize, both measured from the world origin rather than from the camera's position.
 * The four single-edge cases also store the resulting coordinate on GameManager.instance.
 */
using UnityEngine;

public class PushWallsToCameraSides : MonoBehaviour
{
	public enum ScreenEdge {LEFT,RIGHT,TOP,BOTTOM,TOPLEFT,TOPRIGHT};
	public ScreenEdge screenEdge=ScreenEdge.LEFT;
	public float yOffset=0f;
	public float xOffset=0f;

	// Use this for initialization
	void Start () {
		Vector3 newPos=transform.position;
		Camera cam=Camera.main;
		switch (screenEdge)
		{
				// With orthographicSize 5 and aspect 1.6 the half-width is 8, so an xOffset of 0.5
				// puts this object at x = 8.5.
				case ScreenEdge.RIGHT: float w=cam.aspect*cam.orthographicSize;
					newPos.x=w+xOffset; 
					newPos.y=transform.position.y; 
					GameManager.instance.rightItem = newPos.x;
					break;
				case ScreenEdge.TOP:float h=cam.orthographicSize;
					newPos.y=h+yOffset; 
					newPos.x=transform.position.x; 
					GameManager.instance.upperItem = newPos.y;
					break;
				case ScreenEdge.LEFT:float w1=cam.aspect*cam.orthographicSize;
					newPos.x=-w1+xOffset; 
					newPos.y=transform.position.y; 
					GameManager.instance.leftItem = newPos.x;
					break;
				case ScreenEdge.BOTTOM:float h1=cam.orthographicSize;
					newPos.y=-h1+yOffset; 
					newPos.x=transform.position.x; 
					GameManager.instance.lowerItem = newPos.y;
					break;
				// The corner cases set both axes and record nothing on GameManager.
				case ScreenEdge.TOPLEFT:float w2=cam.aspect*cam.orthographicSize;
					float h2=cam.orthographicSize;
					newPos.x=-w2+xOffset; 
					newPos.y=h2+yOffset; 
					break;
				case ScreenEdge.TOPRIGHT:float w3=cam.aspect*cam.orthographicSize;
					float h3=cam.orthographicSize;
					newPos.x=w3+xOffset; 
					newPos.y=h3+yOffset; 
					break;
				default :break;
		}
		transform.position=newPos;
	}
}
