/*
 * Copies the slider's value into this object's z Euler angle in degrees and leaves the x and y
 * angles unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGunRotator : MonoBehaviour {

	public Slider uIGunRotator;

	public void RotateUIGunRotator()
	{
		Quaternion rotation = transform.rotation;
		Vector3 euler = rotation.eulerAngles;
		euler.z = uIGunRotator.value;
		rotation.eulerAngles = euler;

		transform.rotation = rotation;
	}
}
