/*
 * Drives RiderDismount, RotatePedals and ScrollTexture by sending engine messages by hand, then
 * checks the built objects and the shared statics. BuildVehicle and BuildPedals assemble objects
 * as the example does and send Start. Each test then sends OnJointBreak, FixedUpdate or Update
 * itself. Because the statics are shared, parallel runs are off and the constructor resets them.
 */
using UnityEngine;
using Xunit;

// RiderDismount's counters, Time and Cursor are static and shared by every test here.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class VehicleTests
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this reset runs before every test and a
	/// dismount in one test can't leak into the next.
	/// </summary>
	public VehicleTests()
	{
		RiderDismount.coreJointCounter = 0;
		RiderDismount.handsLeftCounter = 0;
		RiderDismount.handsRightCounter = 0;
		RiderDismount.feetLeftCounter = 0;
		RiderDismount.feetRightCounter = 0;
		RiderDismount.riderHealth = 100;
		RiderDismount.riderIsDismounted = false;
		Time.timeScale = 1f;
		// Hidden here so the core test can see the dismount make it visible.
		Cursor.visible = false;
	}

	// The vehicle as the example builds it; the rider is a child of the vehicle.
	static RiderDismount BuildVehicle(bool withBalanceAndWheels = true)
	{
		GameObject vehicle = new GameObject();
		RiderDismount dismount = vehicle.AddComponent<RiderDismount>();
		vehicle.AddComponent<VehicleAssist>();
		vehicle.AddComponent<FlipControl>();
		vehicle.AddComponent<StuntDetect>();
		GameObject engine = new GameObject();
		// GetComponentInChildren checks the vehicle first, then its children depth first, so it
		// finds the engine's GasMotor and SteeringControl.
		engine.transform.parent = vehicle.transform;
		engine.AddComponent<GasMotor>();
		engine.AddComponent<SteeringControl>().steerRate = 2f;
		dismount.rider = new GameObject();
		dismount.rider.transform.parent = vehicle.transform;
		dismount.vehicle = vehicle;
		dismount.fixedJointsToDestroy = new[] { dismount.rider.AddComponent<FixedJoint>() };
		dismount.hingeJointsToDestroy = new[] { dismount.rider.AddComponent<HingeJoint>() };
		dismount.springJointsToDestroy = new[] { dismount.rider.AddComponent<SpringJoint>() };
		// Leaving these out lets a test check a dismount with no VehicleBalance and null wheel
		// colliders.
		if (withBalanceAndWheels)
		{
			vehicle.AddComponent<VehicleBalance>();
			dismount.customWheelCollider1 = new GameObject();
			dismount.customWheelCollider1.AddComponent<Collider>();
			dismount.customWheelCollider2 = new GameObject();
			dismount.customWheelCollider2.AddComponent<Collider>();
		}
		// Start reaches only the vehicle's own components, since SendMessage doesn't descend to
		// children.
		vehicle.SendMessage("Start");
		return dismount;
	}

	/// <summary>
	/// Sets each type before its OnJointBreak, then sends a single FixedUpdate, where the dismount
	/// is judged.
	/// </summary>
	static void BreakJoints(RiderDismount dismount, params string[] riderJointTypes)
	{
		foreach (string riderJointType in riderJointTypes)
		{
			dismount.riderJointType = riderJointType;
			dismount.gameObject.SendMessage("OnJointBreak", 1000f);
		}
		dismount.gameObject.SendMessage("FixedUpdate");
	}

	[Fact]
	public void BrokenCoreJointDismountsTheRider()
	{
		RiderDismount dismount = BuildVehicle();
		GameObject vehicle = dismount.gameObject;
		BreakJoints(dismount, "core");

		Assert.True(RiderDismount.riderIsDismounted);
		Assert.True(dismount.dismountCameraChange);
		Assert.Null(dismount.rider.GetComponent<FixedJoint>());
		Assert.Null(dismount.rider.GetComponent<HingeJoint>());
		Assert.Null(dismount.rider.GetComponent<SpringJoint>());
		Assert.Null(dismount.rider.transform.parent);
		Assert.False(vehicle.GetComponent<VehicleAssist>().enabled);
		Assert.False(vehicle.GetComponent<FlipControl>().enabled);
		Assert.False(vehicle.GetComponent<StuntDetect>().enabled);
		Assert.False(vehicle.GetComponent<VehicleBalance>().enabled);
		Assert.False(vehicle.GetComponentInChildren<GasMotor>().ignition);
		Assert.Equal(0f, vehicle.GetComponentInChildren<SteeringControl>().steerRate);
		// Both colliders start at 0.6, so these values show that the dismount changed them.
		Assert.Equal(0.13f, dismount.customWheelCollider1.GetComponent<Collider>().material.dynamicFriction);
		Assert.Equal(0.145f, dismount.customWheelCollider2.GetComponent<Collider>().material.dynamicFriction);
		Assert.True(Cursor.visible);
	}

	[Theory]
	[InlineData("core", 0)]
	[InlineData("handsLeft", 1)]
	[InlineData("handsRight", 2)]
	[InlineData("feetLeft", 3)]
	[InlineData("feetRight", 4)]
	public void BrokenJointFeedsTheCounterOfItsType(string riderJointType, int counter)
	{
		RiderDismount dismount = BuildVehicle();
		dismount.riderJointType = riderJointType;
		dismount.gameObject.SendMessage("OnJointBreak", 1000f);

		// The counters are floats, so they are compared against 1f and 0f.
		float[] counters = { RiderDismount.coreJointCounter, RiderDismount.handsLeftCounter,
			RiderDismount.handsRightCounter, RiderDismount.feetLeftCounter, RiderDismount.feetRightCounter };
		// Exactly one counter, the one for the given type, is expected to be 1 after a single
		// break with no FixedUpdate.
		for (int i = 0; i < counters.Length; i++)
			Assert.Equal(i == counter ? 1f : 0f, counters[i]);
	}

	[Theory]
	[InlineData(false, "handsLeft")]
	[InlineData(false, "feetRight")]
	[InlineData(true, "handsLeft", "handsRight")]
	[InlineData(true, "feetLeft", "feetRight")]
	[InlineData(true, "hands")]
	[InlineData(true, "feet")]
	public void HandsAndFeetDismountOnlyWhenBothSidesBreak(bool dismounted, params string[] riderJointTypes)
	{
		BreakJoints(BuildVehicle(), riderJointTypes);

		Assert.Equal(dismounted, RiderDismount.riderIsDismounted);
	}

	[Fact]
	public void NoHealthLeftDismountsWithoutBalanceOrWheelColliders()
	{
		RiderDismount dismount = BuildVehicle(withBalanceAndWheels: false);
		// With no joint broken, zero health alone is enough for the next FixedUpdate to dismount.
		RiderDismount.riderHealth = 0;
		dismount.gameObject.SendMessage("FixedUpdate");

		Assert.True(RiderDismount.riderIsDismounted);
		Assert.True(dismount.dismountCameraChange);
	}

	[Fact]
	public void HighestSlowMotionFrequencyAlwaysSlowsTime()
	{
		RiderDismount dismount = BuildVehicle();
		// At 10, slow motion is expected on every run, so the assertion doesn't depend on a random
		// draw.
		dismount.slowMotionFrequency = 10;
		BreakJoints(dismount, "core");

		Assert.Equal(dismount.slowMotionSpeed, Time.timeScale);
		Assert.True(dismount.slowMoActive);
	}

	static RotatePedals BuildPedals(float accelAxis, float brakeAxis, bool boostButton)
	{
		GameObject pedals = new GameObject();
		BasicInput input = pedals.AddComponent<BasicInput>();
		input.accelAxis = accelAxis;
		input.brakeAxis = brakeAxis;
		input.boostButton = boostButton;
		pedals.AddComponent<AudioSource>();
		RotatePedals rotate = pedals.AddComponent<RotatePedals>();
		rotate.hinge = pedals.AddComponent<HingeJoint>();
		// JointMotor is a struct, so the motor is assigned whole; setting a field through
		// hinge.motor would change only a copy.
		rotate.hinge.motor = new JointMotor { force = 500f };
		rotate.torque = 200f;
		pedals.SendMessage("Start");
		return rotate;
	}

	/// <summary>
	/// With torque 200: accelerate gives -200, boost makes it -300 (1.5 times), brake gives 200,
	/// brake with boost 250 (1.25 times), and no key gives 0 with the sound muted.
	/// </summary>
	[Theory]
	[InlineData(1f, 0f, false, -200f, false)]
	[InlineData(1f, 0f, true, -300f, false)]
	[InlineData(0f, 1f, false, 200f, false)]
	[InlineData(0f, 1f, true, 250f, false)]
	[InlineData(0f, 0f, false, 0f, true)]
	public void PedalsTurnWithTheKeysPressed(float accelAxis, float brakeAxis, bool boostButton, float targetVelocity, bool muted)
	{
		RotatePedals rotate = BuildPedals(accelAxis, brakeAxis, boostButton);
		rotate.gameObject.SendMessage("FixedUpdate");

		Assert.Equal(targetVelocity, rotate.hinge.motor.targetVelocity);
		Assert.Equal(muted, rotate.GetComponent<AudioSource>().mute);
	}

	[Fact]
	public void DismountCutsThePedalMotorOnce()
	{
		RotatePedals rotate = BuildPedals(1f, 0f, false);
		// Only the static flag is set; no vehicle is needed for the pedals to react.
		RiderDismount.riderIsDismounted = true;
		rotate.gameObject.SendMessage("FixedUpdate");

		Assert.Equal(0f, rotate.hinge.motor.force);
		Assert.True(rotate.GetComponent<AudioSource>().mute);

		// A force set again after the cut survives the next FixedUpdate, so the cut happens just
		// once.
		rotate.hinge.motor = new JointMotor { force = 300f };
		rotate.gameObject.SendMessage("FixedUpdate");
		Assert.Equal(300f, rotate.hinge.motor.force);
	}

	[Fact]
	public void TextureScrollsWithTime()
	{
		GameObject plane = new GameObject();
		Renderer renderer = plane.AddComponent<Renderer>();
		ScrollTexture scroll = plane.AddComponent<ScrollTexture>();
		// 0.25 × 4 s = 1 for x; y = 2 comes from the component's own Y speed, which is left as is.
		scroll.scrollSpeedX = 0.25f;
		plane.SendMessage("Start");
		Time.time = 4f;
		plane.SendMessage("Update");

		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		Assert.Equal(1f, offset.x);
		Assert.Equal(2f, offset.y);
	}
}
