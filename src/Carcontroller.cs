/*
 * Drives the player's boat with wheel colliders: each physics step sets rear torque from the
 * vertical axis, derives speed from the rear-left wheel, cuts torque at top speed and steers the
 * front wheels from tilt or the horizontal axis, while Update leans the body model by the same
 * steering value. Speed and flags pass through the tagged GlobalController.
 */
using UnityEngine;

public class Carcontroller : MonoBehaviour
{
	private GlobalController globalController;
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	public GameObject boatBodyModel;
	private float forwardXvalue;
	private float rotationZvalue;
	public float tilt;
	private float rotateXAmount;
	private float maxtorque = 50f;
	private float accMultiplier = 0.4f;
	
	void Start() {
		GameObject globalControllerObj = GameObject.FindWithTag ("GlobalController");
		if (globalControllerObj != null) {
			globalController = globalControllerObj.GetComponent<GlobalController>();
		}

		globalController.boatTopSpeed=200f;
	}

	void FixedUpdate()
	{
		// Until startgame is set, forwardXvalue keeps its last value, which starts at 0.
		if(globalController.startgame==true)
		{
			if(Input.GetAxis("Vertical") != 0)
			{
				forwardXvalue = Input.GetAxis("Vertical");
			}else
			{
				forwardXvalue = 1;
			}
		}
	
		// Example: radius 0.5 and 300 rpm give 6 * 0.5 * 300 * 60 / 1000 = 54, which is then
		// rounded.
		globalController.currentSpeed=(6 * wheelRL.radius * wheelRL.rpm * 60 / 1000);
		globalController.currentSpeed=(Mathf.Round (globalController.currentSpeed));
		if(globalController.currentSpeed < globalController.boatTopSpeed)
		{
			if(globalController.reverseBtnPressed==true)
			{
				forwardXvalue=-1;
			}
			wheelRR.motorTorque = maxtorque * forwardXvalue;
			wheelRL.motorTorque = maxtorque * forwardXvalue;
		}else
		{
			wheelRR.motorTorque = 0;
			wheelRL.motorTorque = 0;
		}
		
		if(Screen.dpi > 0)
		{
			rotationZvalue = Input.acceleration.x;
			// Tilt past the 0.01 dead zone is pushed 0.4 further out, so x = 0.2 gives 0.6 and a
			// steer angle of 6.
			if(Input.acceleration.x > 0.01)
			{
				rotationZvalue = Input.acceleration.x + accMultiplier;
			}else if(Input.acceleration.x < -0.01)
			{
				rotationZvalue = Input.acceleration.x - accMultiplier;
			}
		}else
		{
			rotationZvalue = Input.GetAxis("Horizontal");
		}
		wheelFL.steerAngle = 10 * rotationZvalue;
		wheelFR.steerAngle = 10 * rotationZvalue;
	}

	void Update()
	{
		rotateXAmount=10 * rotationZvalue * 0.7f;
		if(rotateXAmount>0)
		{
			rotateXAmount=-rotateXAmount;
		}

		iTween.RotateTo(boatBodyModel, iTween.Hash("z", 10 * rotationZvalue * -1.9, "x",rotateXAmount,"time", 1, "islocal", true));
	}

}
