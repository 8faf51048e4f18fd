using System.Collections;

using UnityEngine;

public class autowalker : MonoBehaviour {
	/// <summary>
	/// Static, so every autowalker shares one walking flag through IsWalkingNow. Start resets it on
	/// each load.
	/// </summary>
	private static bool isWalking;
	private bool isAbleToWalk;
	private float speed;
	bool wallCollision;
	private bool once;
	private bool lookedDown;
	private double thresholdAngle;
	private float yOffset;
	private Transform mainCamera;

	//float maxClickTime: Time allowed between 2 clicks to detect a fake gvr trigger.
	//Cardboard.SDK.Triggered will get false randomly and is not reliable.
	private float lastClick;
	private double maxClickTime = 0.25;




	void Start() {
		mainCamera = Camera.main.transform;

		wallCollision = false;	
		isWalking = false;
		isAbleToWalk = false;

		once = true;
		lastClick = 0.0f;
		maxClickTime = 0.25;

		yOffset = 1.78f;
		speed = 3.0f;


	}

	void Update() {
		//We have cardboard enabled game controller! Activate trigger pressing!
		if (menuNavigatorScript.gameController == 1) {

			//Checking for fake double click for GVR and starting coroutine
			if (GvrViewer.Instance.Triggered) {
				// A trigger counts only when it comes within maxClickTime of the previous one. The
				// once flag blocks a second reload until LookDownReload clears it after 3 s.
				if (Time.time - lastClick < maxClickTime)	{
					//It's a double click, check if it's finally over and start Coroutine 
					if (once) {
						StartCoroutine("LookDownReload");
						once = false;
					} else {
						// Returning here skips movement and the lookedDown update for this frame.
						return;
					}
				}
				lastClick = Time.time;
			}


            //We can look around in 60-90 grades in the x axle. Thats where we asume the player is looking at the feet.
            if (mainCamera.transform.eulerAngles.x >= 60.0f) {
                if (mainCamera.transform.eulerAngles.x <= 90) {
                	//isAbleToWalk is false at menu and at player's death 
                	if (isAbleToWalk) {
                		//Defining the dest direction, if player is still looking at his feet, set to standing position
                		if (!lookedDown)
                    		IsWalkingNow = !IsWalkingNow;
                	} else {
                		//Do absolutely nothing, player is not supposed to move at these areas
                	}
                }
            }
				
			if (IsWalkingNow) {
				// The vertical part is dropped so pitch does not change speed: 3 units per second
				// along the camera heading. Translate works in local space, so the vector is first
				// turned by the inverse yaw.
				Vector3 forward = new Vector3(mainCamera.transform.forward.x, 0, mainCamera.transform.forward.z).normalized * speed * Time.deltaTime;   
				Quaternion q = Quaternion.Euler(new Vector3(0, -transform.rotation.eulerAngles.y, 0));
				transform.Translate(q * forward); 
			}

			if (wallCollision) {
				// Moves backward at the same speed; while also walking, the two cancel out.
				Vector3 forward = new Vector3(mainCamera.transform.forward.x, 0, mainCamera.transform.forward.z).normalized * -speed * Time.deltaTime;   
				Quaternion q = Quaternion.Euler(new Vector3(0, -transform.rotation.eulerAngles.y, 0));
				transform.Translate(q * forward); 
			}

			// Height is pinned to yOffset every frame.
			transform.position = new Vector3(transform.position.x, yOffset, transform.position.z);

		} else {
            //Defining the dest direction, if player is still looking at his feet, set to standing position
            if (mainCamera.transform.eulerAngles.x >= 60.0f) {
                if (mainCamera.transform.eulerAngles.x <= 90) {
                	//isAbleToWalk is false at menu and at player's death 
                	if (isAbleToWalk) {
                		//Defining the dest direction, if player is still looking at his feet, set to standing position
                		if (!lookedDown)
                    		IsWalkingNow = !IsWalkingNow;
                	} else {
                		//Do absolutely nothing, player is not supposed to move at these areas
                	}
                }
            }
		}
		//Toggle only when the look reaches the feet, not in every frame it stays there
		lookedDown = mainCamera.transform.eulerAngles.x >= 60.0f && mainCamera.transform.eulerAngles.x <= 90;
	}

	IEnumerator LookDownReload() {
			//Start previously invoked Coroutine after all other commands are finished. (this wont work with normal methods called from Coroutine)
		GameObject.Find ("Player").GetComponent<playerScript> ().startReloading ();
		yield return new WaitForSeconds (3);

		// Excution continues after 3 seconds
		GameObject.Find ("Player").GetComponent<playerScript> ().EnableShooting ();
		once = true;
	}
		
		

	public void stopWalking() {
		isWalking = false;
	}

	public void enableReposing() {
		wallCollision = true;
	}

	public void disableReposing() {
		wallCollision = false;
	}

	public void enableWalking() {
		isAbleToWalk = true;
	}

	public void disableWalking() {
		// Walking stops before the permission is removed, so no walk state outlives it.
		stopWalking();
		isAbleToWalk = false;
	}

	public static bool IsWalkingNow {
		get {
			return isWalking;
		}
		set {
			isWalking = value;
		}
	}
}
