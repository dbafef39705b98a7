using UnityEngine;

// This script is to resize the camera's ortho size to 1/2 our of screen height

public class ResizeCamera : MonoBehaviour 
{
	void Start () 
	{
		// At 1080 pixels high this gives a size of 5.4.
		camera.orthographicSize = Screen.height/200f;
	}
}
