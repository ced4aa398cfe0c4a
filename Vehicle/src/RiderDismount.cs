using UnityEngine;
using Rewired;

public class RiderDismount : MonoBehaviour 
{	
	[Range(0, 10)]
	public float slowMotionFrequency = 0;
	public float slowMotionSpeed = 0.1f;
	public bool slowMoActive = false;

	public GameObject rider;
	public GameObject vehicle;
	public GameObject customWheelCollider1;
	public GameObject customWheelCollider2;

	public static bool riderIsDead = false;
	/// <summary>
	/// These fields are static, so every RiderDismount instance shares and resets the same values.
	/// </summary>
	public static float coreJointCounter = 0;
	public static float handsLeftCounter = 0;
	public static float handsRightCounter = 0;
	public static float feetLeftCounter = 0;
	public static float feetRightCounter = 0;
	public static float riderHealth = 100;
	public static bool riderIsDismounted = false;
	public bool dismountCameraChange = false;

	// USE THIS VARIABLE TO DETERMINE KILL-TYPE (FOR UI DISPLAY OF TEXT)
	// possible values are:
	//								 "core"
	//								 "hands", "handsLeft", "handsRight"
	//								 "feet", "feetLeft", "feetRight"
	public string riderJointType = "";

	public FixedJoint[] fixedJointsToDestroy;
	public HingeJoint[] hingeJointsToDestroy;
	public SpringJoint[] springJointsToDestroy;
	VehicleBalance vehicleBalance;

	public void DismountRider ()
	{
		// This guard makes the teardown run only once. Nothing here sets riderIsDismounted back to
		// false.
		if (!riderIsDismounted)
		{
				
			// The integer Random.Range returns 1 to 10, so slowMotionFrequency 5 triggers on 5 of
			// 10 rolls, 0 never and 10 always.
			if (Random.Range(1, 11) <= slowMotionFrequency && slowMoActive == false)
			{
				Time.timeScale = slowMotionSpeed;
				slowMoActive = true;
			}

			
			// destroy all joints holding rider to the sled
			foreach (FixedJoint joint in fixedJointsToDestroy) 
			{
				Destroy(joint);
			}
			foreach (HingeJoint joint in hingeJointsToDestroy)
			{
				Destroy(joint);
			}
			foreach (SpringJoint joint in springJointsToDestroy)
			{
				Destroy(joint);
			}

			// unparent rider from sled (fixes collider bug where it still pushes car around w/ no rider)
			rider.transform.parent = null;

			// disable brains for car to prevent odd behaviour
			GetComponent<VehicleAssist>().enabled = false;
			GetComponent<FlipControl>().enabled = false;
			GetComponent<StuntDetect>().enabled = false;

			// prevent gas motor from revving and sounding unrealistic
			GetComponentInChildren<GasMotor>().ignition = false;
			// prevent sled from abruptly changing directions while driverless
			GetComponentInChildren<SteeringControl>().steerRate = 0f;

			vehicleBalance = GetComponent<VehicleBalance>();
			// VehicleBalance may be absent, so it is null-checked before being disabled.
			if (vehicleBalance) { vehicleBalance.enabled = false; }

			if (customWheelCollider1 != null && customWheelCollider2 != null)
			{
				// Reading Collider.material gives each collider its own copy, so the shared physic
				// material stays unchanged.
				customWheelCollider1.GetComponent<Collider>().material.dynamicFriction 	= 0.13f;
				customWheelCollider2.GetComponent<Collider>().material.dynamicFriction 	= 0.145f;
			}

			riderIsDismounted = true;

			Cursor.visible = true;
		}
	}
	
	void FixedUpdate () 
	{
		// Core needs only one broken joint, while hands or feet need both sides broken before the
		// rider dismounts.
		if (coreJointCounter > 0)
		{
			DismountRider();
			coreJointCounter = 0;
		}
		else if (handsLeftCounter > 0 && handsRightCounter > 0)
		{
			DismountRider();
			handsLeftCounter = 0;
			handsRightCounter = 0;
		}
		else if (feetLeftCounter > 0 && feetRightCounter > 0)
		{
			DismountRider();
			feetLeftCounter = 0;
			feetRightCounter = 0;
		}

		if (riderHealth <= 0)
		{
			DismountRider();
		}

		if (riderIsDismounted == true)
		{
			dismountCameraChange = true;
		}
	}

	// this function determines what happens to the counters when joints break based on the rider joint type
	void OnJointBreak(float breakForce)
	{
		// Unity calls this when a joint on this GameObject breaks. riderJointType picks the
		// counter it feeds; "hands" and "feet" feed both sides.
		if (riderJointType == "core")
		{
			coreJointCounter += 1;
		}
		else if (riderJointType == "handsLeft" || riderJointType == "hands")
		{
			handsLeftCounter += 1;
		}
		if (riderJointType == "handsRight" || riderJointType == "hands")
		{
			handsRightCounter += 1;
		}
		else if (riderJointType == "feetLeft" || riderJointType == "feet")
		{
			feetLeftCounter += 1;
		}
		if (riderJointType == "feetRight" || riderJointType == "feet")
		{
			feetRightCounter += 1;
		}
	}
}
