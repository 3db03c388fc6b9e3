/*
 * Aims the gun each physics step at the static angle, which the UI writes through GameManager, and
 * fires missiles along the spawn point's right direction. Holding the on-screen button in the
 * lower-left of the screen fires while the game is not over. The step counter limits shots to one
 * every nine physics steps.
 */
using UnityEngine;
using UnityEngine.UI;

public class GunController : MonoBehaviour {

	Transform spawnPos;
	public Rigidbody2D missile;
	int counter=0;
	public Texture fireButton;
	public static float angle = 30;
	int screenWidth, screenHeight;
	Rect fireButtonRect;
	float missileSpeed=50;
	
	// Use this for initialization
	void Start () {
		// GetComponentsInChildren lists this object's own transform first, so index 1 is the first
		// child, used as the muzzle.
		spawnPos = gameObject.GetComponentsInChildren<Transform> () [1];

		screenWidth = Screen.width;
		screenHeight = Screen.height;
		fireButtonRect = new Rect (0, screenHeight*50/100, screenWidth*50/100, screenHeight);
	}

	void OnGUI(){
		if (GUI.RepeatButton (fireButtonRect, fireButton, "")) {
			if(!GameManager.GameOverFlag)
			LaunchMissile ();
		}
	}

	void FixedUpdate () {


		Quaternion rot = transform.rotation;
		Vector3 tmpAngle = rot.eulerAngles;
		tmpAngle.z = angle;
		rot.eulerAngles = tmpAngle;
		transform.rotation = rot;
		++counter;



	}

	public void RotateGun(float ang){
		angle = ang;
		// Moving the slider also fires, subject to the same cooldown as the button.
		LaunchMissile ();
	}
	void LaunchMissile(){
		// The counter resets to 0 on each shot, so it needs 9 physics steps to exceed 8 again.
		if (counter > 8) {
			Rigidbody2D bullet = Instantiate (missile, spawnPos.position, spawnPos.rotation);
			bullet.isKinematic = false;
			bullet.velocity=spawnPos.right*missileSpeed;
			counter = 0;
		}

	}


}
