using UnityEngine;
using Rewired;

public class RotatePedals : MonoBehaviour
{
	private BasicInput playerInput;
	public HingeJoint hinge;
	private JointMotor motor;

	public float torque;

	AudioSource pedalSounds;
	
	bool motorStopPending;

	void Start ()
	{
		playerInput = GetComponent<BasicInput>();
		pedalSounds = GetComponent<AudioSource>();
		motor = hinge.motor;
		motorStopPending = true;
	}

	void FixedUpdate () 
	{
		// if the rider isn't dead...
		if (RiderDismount.riderIsDismounted == false)
		{
			// if the accel button is down and the boost button isn't...
			if (playerInput.accelAxis > 0 && playerInput.boostButton == false)
			{
				// apply a normal acceleration torque to the pedals
				motor.targetVelocity = (-torque);
				// JointMotor is a struct, so the edited copy must be written back to hinge.motor
				// to take effect. Accelerate is tested before brake, so holding both accelerates.
				hinge.motor = motor;
				pedalSounds.mute = false;
			}
			// else if the accel button is down and the boost button is also down...
			else if (playerInput.accelAxis > 0 && playerInput.boostButton == true)
			{
				// apply a boosted acceleration torque to the pedals
				motor.targetVelocity = (-torque * 1.5f);
				// With torque 200, boost gives -300 when accelerating and 250 when braking.
				hinge.motor = motor;
				pedalSounds.mute = false;
			}
			// else if the brake button is down and the boost button isn't...
			else if (playerInput.brakeAxis > 0 && playerInput.boostButton == false)
			{
				// apply a normal braking torque to the pedals
				motor.targetVelocity = (torque);
				hinge.motor = motor;
				pedalSounds.mute = false;
			}
			// else if the brake button is down and the boost button is also down...
			else if (playerInput.brakeAxis > 0 && playerInput.boostButton == true)
			{
				// apply a boosted braking torque to the pedals
				motor.targetVelocity = (torque * 1.25f);
				hinge.motor = motor;
				pedalSounds.mute = false;
			}
			else
			{
				// if no buttons are down, make sure no torque is applied, causing the cranks to stop moving
				motor.targetVelocity = 0;
				hinge.motor = motor;
				pedalSounds.mute = true;
			}
		}
		else
		{
			// hotfix for pedals spinning after rider death
			if (motorStopPending == true)
			{
				// This runs only once after dismount. With force zeroed, the motor can no longer
				// drive the pedals.
				motor.force = 0;
				hinge.motor = motor;
				pedalSounds.mute = true;
				motorStopPending = false;
			}
		}
	}
}
