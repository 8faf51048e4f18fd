using UnityEngine;

//The basement's door: locked until the boss is killed
public class Door : MonoBehaviour {

	private bool isLocked;
	private bool isOpen;
	private Quaternion closedRotation;

	void Start () {
		isLocked = true;
		isOpen = false;
		closedRotation = transform.rotation;
	}

	public void doorUnlocked () {
		isLocked = false;
	}

	//swing the door open, only once it is unlocked
	public void doorOpen () {
		if (!isLocked && !isOpen) {
			transform.rotation = closedRotation * Quaternion.Euler (new Vector3 (0f, 90f, 0f));
			isOpen = true;
		}
	}

	//shut the door and lock it again
	public void doorClose () {
		transform.rotation = closedRotation;
		isOpen = false;
		isLocked = true;
	}
}
