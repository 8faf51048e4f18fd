/*
 * Moves the PlayerCollision object onto the main camera every frame, so collision triggers follow
 * the camera.
 */
using UnityEngine;

public class playerFollower : MonoBehaviour {

	Transform mainCamera;
	Transform PlayerCol;

	void Start () {
		mainCamera = Camera.main.transform;
		PlayerCol = GameObject.Find ("PlayerCollision").transform;
	}
	


	void Update () {
		PlayerCol.position = mainCamera.position;
	}
}
