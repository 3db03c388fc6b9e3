/*
 * Each physics step, moves the camera so its x sits ahead of the vehicle transform that
 * GameManager stores in the static field.
 */
using UnityEngine;

public class CameraFollowingVehical : MonoBehaviour {

	public static Transform vehicalTransform;

	float screenWidth;

	// Use this for initialization
	void Start () {
		screenWidth = Camera.main.orthographicSize;
	}
	
	void FixedUpdate () {
		if (vehicalTransform != null) {
			Vector3 temp = transform.position;
			// The lead scales with the orthographic size: with a size of 10, the camera stays 7
			// units to the right of the vehicle.
			temp.x=vehicalTransform.position.x+screenWidth*0.7f;
			transform.position = temp;
		}
	}
}
