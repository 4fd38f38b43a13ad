using UnityEngine;

public class FollowCar : MonoBehaviour
{
	private GlobalController globalController;
	public Transform target;
	public Transform bike;
	public float distance;
	public float height;
	public float heightDamping;
	public float rotationDamping;
	public float acc;
	public float zoomRatio=.5f;
	public float defaultFov = 30f;
	
	void Start()
	{
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}
		distance = 10.0f;
		height = 2.0f;
		heightDamping = 2.0f;
		rotationDamping = 3.0f;
	}

	void FixedUpdate () {
		// The field of view widens with speed: at 20 m/s and ratio 0.5 it is 30 + 10 = 40.
		acc = bike.rigidbody.velocity.magnitude;
		camera.fieldOfView = defaultFov + acc  *  zoomRatio;
	}

	void LateUpdate() {
		// Early out if we don't have a target
		if (!target)
			return;

		float wantedRotationAngle = target.eulerAngles.y;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
		
		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Uses the damped yaw rather than the target's own, so the camera swings behind it
		// smoothly.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3(transform.position.x,currentHeight,transform.position.z);
		
		// Always look at the target	
		transform.LookAt (target);

	
	}
}
