/*
 * Drives the race level's car frame by frame and checks what its Car component writes to the wheel
 * colliders, sounds, particles and transform. Each test starts from Race, which resets the engine
 * state, stores the car id in PlayerPrefs, builds the level and runs its first frames. The test
 * then sets the car's inputs, velocity or position directly and runs more frames before it reads
 * the results. Wheel indices follow the order of GetComponentsInChildren, so the tests depend on
 * that order staying fixed.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CarTests
{
	// the race level with car `id` (its drive type is id % 3), after its first frames
	static Car Race(int id = 0, int frames = 2)
	{
		Game.Fresh();
		// The id is written before Levels.Race builds the level, so the race starts with this car.
		PlayerPrefs.SetInt("Car ID0", id);
		Car car = Levels.Race();
		Game.Frames(frames);
		return car;
	}

	static WheelCollider[] Wheels(Car car) => car.GetComponentsInChildren(typeof(WheelCollider)).Cast<WheelCollider>().ToArray();

	/// <summary>
	/// First throws when no source has that clip name, so a renamed clip fails the test here.
	/// </summary>
	static AudioSource Sound(Car car, string clip) => car.GetComponentsInChildren(typeof(AudioSource)).Cast<AudioSource>().First(a => a.clip.name == clip);

	/// <summary>
	/// Each row gives the drive type and which of the four colliders must get motor torque. Type 0
	/// drives the last two, type 1 the first two and type 2 all four.
	/// </summary>
	[Theory]
	[InlineData(0, new[] { false, false, true, true })]
	[InlineData(1, new[] { true, true, false, false })]
	[InlineData(2, new[] { true, true, true, true })]
	public void ThrottleDrivesTheWheelsOfTheDriveType(int drivetype, bool[] driven)
	{
		Car car = Race(drivetype);
		car.throttle = 1;
		Game.Frames(5);
		Assert.Equal(driven, Wheels(car).Select(w => w.motorTorque > 0).ToArray());
		// While throttling, every wheel still carries a brake torque of 10.
		Assert.All(Wheels(car), w => Assert.Equal(10, w.brakeTorque));
		// The expected value has real_throttle, starting from 0, close 20% of its gap to throttle
		// each frame, so after 5 frames it is 1 - 0.8^5 ≈ 0.6723.
		Assert.Equal(1 - (float)System.Math.Pow(0.8, 5), car.real_throttle, 4);
	}

	[Fact]
	public void TheWheelCollidersStandAtTheWheelsAndTheCarStandsOnTarmac()
	{
		Car car = Race();
		WheelCollider[] w = Wheels(car);
		// Positions are rounded to four places so small float errors in the transform do not fail
		// the check. The colliders stand in pairs at x -0.9 and 0.9.
		Assert.Equal(new[] { -0.9f, 0.9f, -0.9f, 0.9f }, w.Select(c => (float)System.Math.Round(c.transform.localPosition.x, 4)).ToArray());
		Assert.All(w, c => Assert.Equal(0.05f, c.center.y));
		// The first two colliders get the stiffer spring, 18500 against 9000.
		Assert.Equal(new[] { 18500f, 18500f, 9000f, 9000f }, w.Select(c => c.suspensionSpring.spring).ToArray());
		// surf_i 1 is the surface at the start position. Later tests move the car to z 40 and z 80
		// to reach surfaces 2 and 3.
		Assert.Equal(1, car.surf_i);
		Assert.False(car.airborne);
	}

	[Fact]
	public void SteeringTurnsTheInnerFrontWheelMore()
	{
		Car car = Race();
		car.steer = 20;
		Game.Frames(1);
		WheelCollider[] w = Wheels(car);
		// Lerp(0, 20, 0.95) is 19, so one frame after steer 20 the first collider expects 0.95 ×
		// 19 = 18.05 and the second 1.1 × 19 = 20.9.
		Assert.Equal(0.95f * Mathf.Lerp(0, 20, 0.95f), w[0].steerAngle, 3);
		Assert.Equal(1.1f * Mathf.Lerp(0, 20, 0.95f), w[1].steerAngle, 3);
		float first = w[0].steerAngle;
		Game.Frames(1);
		// The visible wheel's parent shows the angle from the frame before, so it is compared with
		// the value saved one frame earlier.
		Assert.Equal(first, car.frontWheels[0].parent.localEulerAngles.y, 2);
		car.steer = -20;
		Game.Frames(5);
		// After steering the other way for 5 frames, both angles are negative and the first
		// collider now turns further.
		Assert.True(w[0].steerAngle < w[1].steerAngle && w[1].steerAngle < 0);
		// The third collider is never steered.
		Assert.Equal(0, w[2].steerAngle);
	}

	[Fact]
	public void TheHandbrakeBrakesWhenMovingAndReversesWhenSlow()
	{
		Car car = Race();
		car.throttle = 1;
		car.handbrake = true;
		// At 10 units forward the handbrake brakes: all four wheels get 110 brake torque, none
		// gets motor torque, and the brake light shows.
		car.rigidbody.velocity = new Vector3(0, 0, 10);
		Game.Frames(1);
		Assert.All(Wheels(car), w => Assert.Equal(110, w.brakeTorque));
		Assert.All(Wheels(car), w => Assert.Equal(0, w.motorTorque));
		Assert.True(car.brakelight.GetComponent<MeshRenderer>().enabled);
		car.rigidbody.velocity = Vector3.zero;
		car.stop = false;
		Game.Frames(1);
		WheelCollider[] w4 = Wheels(car);
		// Standing still with handbrake and throttle, drive type 0 sends negative torque to the
		// third collider only. The brakes fall back to 10 and the brake light goes off.
		Assert.True(w4[2].motorTorque < 0 && w4[0].motorTorque == 0);
		Assert.Equal(10, w4[2].brakeTorque);
		Assert.False(car.brakelight.GetComponent<MeshRenderer>().enabled);
		car.handbrake = false;
		Game.Frames(1);
		// Releasing the handbrake turns the same wheel's torque positive again.
		Assert.True(w4[2].motorTorque > 0);
	}

	[Fact]
	public void ASurfaceChangeSwitchesTheSoundsAndTheDust()
	{
		Car car = Race();
		// GAudio is read by reflection through Game.Get, which reaches non-public fields too.
		Assert.Equal("tarmac roll", Game.Get<AudioSource>(car, "GAudio").clip.name);
		Assert.False(car.pDust.enableEmission);
		// Moving the car to z 40 puts it on surface 2. That swaps the rolling and sliding clips
		// for the dirt ones and turns on dust with the "dust" texture.
		car.transform.position = new Vector3(0, 0.5f, 40);
		Game.Frames(1);
		Assert.Equal(2, car.surf_i);
		Assert.Equal("dirt roll", Game.Get<AudioSource>(car, "GAudio").clip.name);
		Assert.Equal("dirt slide", Game.Get<AudioSource>(car, "SAudio").clip.name);
		Assert.True(car.pDust.enableEmission);
		Assert.Equal("dust", car.pDust.renderer.material.mainTexture.name);
		// At height 5 the car counts as airborne and dust stops.
		car.transform.position = new Vector3(0, 5, 40);
		Game.Frames(1);
		Assert.True(car.airborne);
		Assert.False(car.pDust.enableEmission);
	}

	[Fact]
	public void SlidingOnTarmacSmokesAndRaisesTheSlideSound()
	{
		Car car = Race();
		// A sideways slip of -7 on all wheels makes no smoke, while -9 does.
		foreach (WheelCollider w in Wheels(car)) w.sidewaysSlip = -7;
		Game.Frames(1);
		Assert.False(car.pSmoke.enableEmission);
		foreach (WheelCollider w in Wheels(car)) w.sidewaysSlip = -9;
		Game.Frames(1);
		Assert.True(car.pSmoke.enableEmission);
		Assert.False(car.pDust.enableEmission);
		// At slip -9 the slide sound's volume is expected at 0.9 × 0.9 = 0.81.
		Assert.Equal(0.9f * 0.9f, Sound(car, "tarmac slide").volume, 3);
	}

	[Fact]
	public void GripFollowsTheSurface()
	{
		Car car = Race();
		float tarmac = Wheels(car)[0].sidewaysFriction.stiffness;
		car.transform.position = new Vector3(0, 0.5f, 80);
		Game.Frames(1);
		Assert.Equal(3, car.surf_i);
		// Surface 3 expects the tarmac stiffness scaled by 0.5 / 1.1, about 0.4545 of it.
		Assert.Equal(tarmac * 0.5f / 1.1f, Wheels(car)[0].sidewaysFriction.stiffness, 3);
	}

	[Fact]
	public void TheEngineIsPausedWhileTheRaceIsPaused()
	{
		Car car = Race();
		Assert.True(Sound(car, "high engine").isPlaying && Sound(car, "low engine").isPlaying);
		// GameState 10 must stop both engine sounds and the rolling sound. Setting it back to 1
		// restarts the engine and the tarmac slide sound.
		car.GCtrl.GameState = 10;
		Game.Frames(1);
		Assert.False(Sound(car, "high engine").isPlaying || Sound(car, "low engine").isPlaying || Sound(car, "tarmac roll").isPlaying);
		car.GCtrl.GameState = 1;
		Game.Frames(1);
		Assert.True(Sound(car, "high engine").isPlaying && Sound(car, "tarmac slide").isPlaying);
	}

	[Fact]
	public void AHardCrashPlaysTheCrashSound()
	{
		Game.Fresh();
		// The sfx volume is written before the level is built so the crash volume picks it up: 0.8
		// × 0.5 = 0.4 is expected.
		PlayerPrefs.SetFloat("volume_sfx", 0.5f);
		Car car = Levels.Race();
		Game.Frames(1);
		var hit = new Collision { contacts = new[] { new ContactPoint { normal = Vector3.forward } }, relativeVelocity = new Vector3(0, 0, 0.4f) };
		// OnCollisionEnter is called directly with a made-up hit. A relative speed of 0.4 along
		// the contact normal plays nothing, while 4 plays the crash.
		car.OnCollisionEnter(hit);
		Assert.False(Sound(car, "crash").isPlaying);
		hit.relativeVelocity = new Vector3(0, 0, 4);
		car.OnCollisionEnter(hit);
		Assert.True(Sound(car, "crash").isPlaying);
		Assert.Equal(0.8f * 0.5f, Sound(car, "crash").volume, 4);
	}

	[Fact]
	public void AFlippedCarIsPutBackOnItsWheelsAfterFiveSeconds()
	{
		Car car = Race();
		car.transform.rotation = Quaternion.Euler(0, 30, 180);
		car.rigidbody.velocity = new Vector3(1, 2, 3);
		// After 200 frames upside down the car is still flipped. By 260 frames it is upright,
		// keeps its yaw of 30, sits at height 1 and has no velocity left.
		Game.Frames(200);
		Assert.Equal(180, car.transform.localEulerAngles.z, 2);
		Game.Frames(60);
		Assert.Equal(0, car.transform.up.y - 1, 3);
		Assert.Equal(30, car.transform.localEulerAngles.y, 2);
		Assert.Equal(1f, car.transform.position.y, 3);
		Assert.Equal(0, car.rigidbody.velocity.magnitude, 3);
	}

	[Fact]
	public void TheEngineSoundFollowsTheWheels()
	{
		Car car = Race();
		float idle = Sound(car, "low engine").pitch;
		// Setting every collider's rpm to 150 must, within 20 frames, raise the low engine's pitch
		// above idle and give the high engine some volume.
		foreach (WheelCollider w in Wheels(car)) w.rpm = 150;
		Game.Frames(20);
		Assert.True(Sound(car, "low engine").pitch > idle);
		Assert.True(Sound(car, "high engine").volume > 0);
	}
}
