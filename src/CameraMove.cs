/*
 * Moves this object with the arrow keys at camera_velocity (10) units per second. The position is
 * kept in three floats that are read once in Start, so any change made to the transform elsewhere
 * is overwritten on the next key press. Left and right move diagonally across the X-Z plane, and
 * up and down change only the height.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	float posX;
	float posZ;
	float posY;
	int camera_velocity=10;

	// Use this for initialization
	void Start () {
		posX = gameObject.transform.position.x;
		posY = gameObject.transform.position.y;
		posZ = gameObject.transform.position.z;

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.LeftArrow))
		{
					posX -= camera_velocity * Time.deltaTime;
		posZ += camera_velocity * Time.deltaTime;
		gameObject.transform.position = new Vector3(posX,posY,posZ);
		}

		if(Input.GetKey(KeyCode.RightArrow))
		{
					posX += camera_velocity * Time.deltaTime;
		posZ -= camera_velocity * Time.deltaTime;
		gameObject.transform.position = new Vector3(posX,posY,posZ);
		}

		if(Input.GetKey(KeyCode.UpArrow))
		{
					posY += camera_velocity * Time.deltaTime;
		gameObject.transform.position = new Vector3(posX,posY,posZ);
		}
		if(Input.GetKey(KeyCode.DownArrow))
		{
					posY -= camera_velocity * Time.deltaTime;
		gameObject.transform.position = new Vector3(posX,posY,posZ);
		}
	
	}

}
