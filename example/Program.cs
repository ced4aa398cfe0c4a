// The start: does the engine's and the game's part (creates the objects, sends the engine's
// messages, calls the loader) and prints what came back.
using System;
using System.Collections.Generic;
using Lovatto.SceneLoader;
using UnityEngine;
using Loader = GnGLoader.GnGLoader;

class Program
{
	/// <summary>
	/// Nothing runs frames here, so Main sends each engine message itself, and Start always goes
	/// out before any FixedUpdate or Update.
	/// </summary>
	static void Main()
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;

		// The vehicle, as a scene holds it.
		GameObject vehicle = new GameObject();
		// RiderDismount sits on the vehicle root, and SendMessage reaches only that object's own
		// components, not the engine's or the rider's.
		RiderDismount dismount = vehicle.AddComponent<RiderDismount>();
		vehicle.AddComponent<VehicleAssist>();
		vehicle.AddComponent<FlipControl>();
		vehicle.AddComponent<StuntDetect>();
		vehicle.AddComponent<VehicleBalance>();
		GameObject engine = new GameObject();
		// The engine is a child so that a lookup from the vehicle through GetComponentInChildren
		// finds GasMotor and SteeringControl, as the tests do.
		engine.transform.parent = vehicle.transform;
		GasMotor gasMotor = engine.AddComponent<GasMotor>();
		SteeringControl steering = engine.AddComponent<SteeringControl>();
		steering.steerRate = 2f;
		GameObject rider = new GameObject();
		// After both hands break, the rider is expected to be unparented, which the later "rider
		// parent" print shows.
		rider.transform.parent = vehicle.transform;
		GameObject wheel1 = new GameObject();
		GameObject wheel2 = new GameObject();
		// Each collider's material starts at dynamicFriction 0.6, so the friction print shows
		// whether the dismount changed it.
		wheel1.AddComponent<Collider>();
		wheel2.AddComponent<Collider>();
		dismount.rider = rider;
		dismount.vehicle = vehicle;
		dismount.customWheelCollider1 = wheel1;
		dismount.customWheelCollider2 = wheel2;
		// Object.Destroy removes a component from its list at once, so the joint checks after the
		// dismount read null right away.
		dismount.fixedJointsToDestroy = new[] { rider.AddComponent<FixedJoint>() };
		dismount.hingeJointsToDestroy = new[] { rider.AddComponent<HingeJoint>() };
		dismount.springJointsToDestroy = new[] { rider.AddComponent<SpringJoint>() };

		GameObject pedals = new GameObject();
		BasicInput input = pedals.AddComponent<BasicInput>();
		AudioSource sound = pedals.AddComponent<AudioSource>();
		HingeJoint crank = pedals.AddComponent<HingeJoint>();
		// JointMotor is a struct, so the whole motor is assigned, and each read of crank.motor
		// below sees the value currently stored on the hinge.
		crank.motor = new JointMotor { force = 500f };
		RotatePedals rotate = pedals.AddComponent<RotatePedals>();
		rotate.hinge = crank;
		// With torque 200, the tests expect targetVelocity -200 for accelerate, -300 with boost,
		// 200 for brake, 250 with boost, and 0 with the sound muted when nothing is pressed.
		rotate.torque = 200f;

		GameObject plane = new GameObject();
		Renderer renderer = plane.AddComponent<Renderer>();
		plane.AddComponent<ScrollTexture>();

		vehicle.SendMessage("Start");
		pedals.SendMessage("Start");
		plane.SendMessage("Start");
		// The cursor starts hidden so the later print shows whether the dismount made it visible.
		Cursor.visible = false;

		// Pedal drive: the player presses keys.
		foreach ((float accel, float brake, bool boost, string keys) in new[] {
			(1f, 0f, false, "accelerate"), (1f, 0f, true, "accelerate + boost"),
			(0f, 1f, false, "brake"), (0f, 1f, true, "brake + boost"), (0f, 0f, false, "nothing") })
		{
			input.accelAxis = accel;
			input.brakeAxis = brake;
			input.boostButton = boost;
			// One FixedUpdate per key row is enough because the axes are set on BasicInput just
			// before it.
			pedals.SendMessage("FixedUpdate");
			Console.WriteLine($"pedals, {keys}: targetVelocity {crank.motor.targetVelocity}, muted {sound.mute}");
		}

		// Rider dismount: the left hand's joint breaks, then the right hand's.
		dismount.riderJointType = "handsLeft";
		// riderJointType must be set before OnJointBreak, which takes 900 as its one argument; one
		// hand alone is expected to leave the rider mounted.
		vehicle.SendMessage("OnJointBreak", 900f);
		// The dismount is judged in FixedUpdate after the breaks, as the tests also do.
		vehicle.SendMessage("FixedUpdate");
		Console.WriteLine($"left hand off: dismounted {RiderDismount.riderIsDismounted}");
		dismount.riderJointType = "handsRight";
		vehicle.SendMessage("OnJointBreak", 900f);
		vehicle.SendMessage("FixedUpdate");
		Console.WriteLine($"both hands off: dismounted {RiderDismount.riderIsDismounted}, camera change {dismount.dismountCameraChange}");
		// Prints true only for joints still on the rider; after the dismount all three are
		// expected gone.
		Console.WriteLine($"  joints left on rider {rider.GetComponent<FixedJoint>() != null}/{rider.GetComponent<HingeJoint>() != null}/{rider.GetComponent<SpringJoint>() != null}, rider parent {(rider.transform.parent == null ? "none" : "vehicle")}");
		Console.WriteLine($"  assist {vehicle.GetComponent<VehicleAssist>().enabled}, flip {vehicle.GetComponent<FlipControl>().enabled}, stunts {vehicle.GetComponent<StuntDetect>().enabled}, balance {vehicle.GetComponent<VehicleBalance>().enabled}");
		// Expected after the dismount: ignition off, steerRate 0, and friction 0.13 and 0.145.
		Console.WriteLine($"  ignition {gasMotor.ignition}, steerRate {steering.steerRate}, wheel friction {wheel1.GetComponent<Collider>().material.dynamicFriction}/{wheel2.GetComponent<Collider>().material.dynamicFriction}");
		// timeScale depends on slow motion; the tests pin it down only with slowMotionFrequency
		// set to 10.
		Console.WriteLine($"  cursor visible {Cursor.visible}, timeScale {Time.timeScale}");
		input.accelAxis = 1f;
		// riderIsDismounted is static and now true, so this FixedUpdate is expected to zero the
		// motor force and mute the sound.
		pedals.SendMessage("FixedUpdate");
		Console.WriteLine($"pedals after dismount: force {crank.motor.force}, muted {sound.mute}");

		// Texture scroll at 4 s.
		Time.time = 4f;
		// Update reads the Time.time just set; in the tests, scrollSpeedX 0.25 at 4 s gives x = 1.
		plane.SendMessage("Update");
		// An offset that was never set reads back as (0, 0).
		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		Console.WriteLine($"texture offset at {Time.time} s: ({offset.x}, {offset.y})");

		// The translation loader, called as the game calls it.
		bl_SceneLoaderManager manager = bl_SceneLoaderUtils.GetSceneLoaderManager();
		// The manager is one shared static object, so Load sees exactly these scenes.
		foreach (string name in new[] { "Happy Valley", "Outdoors", "Warehouse", "Test Room" })
			manager.SceneList.Add(new bl_SceneLoaderInfo { DisplayName = name, Description = name + " scene" });
		// Load rewrites names and descriptions in place and replaces the tips, so the loops below
		// print the results.
		Loader.Load();
		foreach (bl_SceneLoaderInfo scene in manager.SceneList)
			Console.WriteLine($"scene: {scene.DisplayName} / {scene.Description}");
		Console.WriteLine("tips: " + string.Join(" | ", manager.TipsList));

		VehicleMenu menu = new VehicleMenu { victoryPhrases = new[] { "Well done!" } };
		// Load2 replaces the whole array; the tests expect three phrases from a one-phrase input.
		Loader.Load2(menu);
		Console.WriteLine("victory phrases: " + string.Join(" | ", menu.victoryPhrases));

		List<ScrollerData> tracks = new List<ScrollerData>
		{
			new ScrollerData { trackName = "First Ride", trackDescription = "Easy", trackDescription2 = "Learn the keys." },
			new ScrollerData { trackName = "Park Loop", trackDescription = "Easy", trackDescription2 = "A calm lap." },
		};
		// Load3 reads the controller's private list by reflection and edits these same objects by
		// position, so printing tracks shows the translations.
		Loader.Load3(new ScrollerController(tracks));
		foreach (ScrollerData track in tracks)
			Console.WriteLine($"track: {track.trackName} / {track.trackDescription} / {track.trackDescription2}");
		// tracks[1].trackName now holds the translated title, so Load4 maps it back to "Park
		// Loop".
		Console.WriteLine($"Load4({tracks[1].trackName}) = {Loader.Load4(tracks[1].trackName)}");
		// A title Load4 has no entry for comes back unchanged.
		Console.WriteLine($"Load4(Never Translated) = {Loader.Load4("Never Translated")}");
	}
}
