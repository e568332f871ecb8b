// The effects on the bus, in the storm, in the LightningGun scene and on the water.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static DriveTests;

public class EffectsTests
{
	/// <summary>
	/// Each read looks the bus up again by its tag, so Step and the assertions follow whichever bus
	/// the current engine holds.
	/// </summary>
	static Rigidbody Body { get { return GameObject.FindWithTag("Bus").GetComponent<Rigidbody>(); } }
	/// <summary>
	/// Collects every live engine object whose name matches exactly, so callers looking for spawned
	/// copies pass the "(Clone)" suffix in the name.
	/// </summary>
	static List<GameObject> Named(string name) { return Engine.Objects.Where(g => g.name == name).ToList(); }
	/// <summary>
	/// Counts matching transforms through the whole hierarchy, the object itself included, so
	/// lights parented at any depth under a bolt or beam are counted.
	/// </summary>
	static int Children(GameObject go, string name) { return go.GetComponentsInChildren<Transform>().Count(t => t.name == name); }

	// One fixed step (a 0.02 s frame) with the body's kept force and torque sums cleared first.
	static (Vector3 force, Vector3 torque) Step()
	{
		// Clearing before the tick makes the returned sums belong to this one step; without it,
		// forces added on earlier steps would still be in them.
		Body.forceSum = Body.torqueSum = Vector3.zero;
		Engine.Tick(Time.fixedDeltaTime);
		return (Body.forceSum, Body.torqueSum);
	}

	[Fact]
	public void AntiRollPushesTheGroundedWheelOfAnAxleWithAnAirborneOne()
	{
		Drive();
		// With the bus as Drive leaves it, a step must add no force or torque, so the sums checked
		// below come only from the placements that follow.
		Assert.Equal((Vector3.zero, Vector3.zero), Step());
		// Left wheels on the road's edge (travel 0), right wheels over the gap (travel 1): 5000 up on each axle's left wheel.
		Run("move Bus 10.5 0 -20");
		// The airborne right wheels get none, or the sum would be 0.
		Assert.Equal(10000, Step().force.y, 1);
		// Rolled on the road, both wheels grounded: opposite forces that turn the body back about its forward axis.
		Run("move Bus 0 0 -20", "set Bus.Transform.localEulerAngles 0,0,5");
		// A 5 degree roll about z with both wheels on the road.
		var (force, torque) = Step();
		Assert.Equal(0, force.magnitude, 1);
		// The pair cancels in the net force, to one decimal place, while the torque lies almost
		// wholly about z; its negative sign turns the positive roll back.
		Assert.True(torque.z < -1000 && Mathf.Abs(torque.x) + Mathf.Abs(torque.y) < 1);
	}

	[Fact]
	public void StormDropsBoltsToTheGroundWithSoundLightsAndGlow()
	{
		Drive();
		RainAtNight();
		var cloud = Find("ThunderCloud").GetComponent<ThunderCloud>();
		GameObject bolt = null;
		// Advances one frame at a time, for at most 200 frames, until the first bolt copy appears;
		// if none does, bolt stays null and the reads below throw.
		for (int i = 0; i < 200 && bolt == null; i++) { Run("frames 1"); bolt = Named("Thunderbolt(Clone)").FirstOrDefault(); }
		// One more frame so the new bolt has had a frame of its own before its points, lights and
		// particles are read.
		Run("frames 1");
		var script = bolt.GetComponent<Thunderbolt>();
		// The bolt must carry the cloud's width, maxDistance and timeOut and start at height 30;
		// the next two checks keep x and z within 8 of the origin.
		Assert.Equal((cloud.width, cloud.maxDistance, cloud.timeOut, 30f), (script.width, script.maxDistance, script.timeOut, bolt.transform.position.y));
		Assert.InRange(bolt.transform.position.x, -8, 8);
		Assert.InRange(bolt.transform.position.z, -8, 8);
		// dis is the depth the points must reach, measured down from the bolt.
		Assert.Equal(32, script.dis);

		var points = bolt.GetComponent<LineRenderer>().positions;
		// Only the last point may reach -dis, here -32; every earlier one stays above it.
		Assert.True(points.Last().y <= -32 && points.Take(points.Count - 1).All(p => p.y > -32));
		// Walks the points from y 0: each step down must be between 1.5 and 3.5, so the first
		// point itself sits 1.5 to 3.5 below the bolt.
		float y = 0, drop = 0;
		int lights = 0;
		foreach (var p in points)
		{
			Assert.InRange(p.y - y, -3.5f, -1.5f);
			drop += p.y - y; y = p.y;
			// The fall is summed and a light counted each time it passes 20, then the sum
			// restarts; steps of -2.5 give the first light on the ninth step, at -22.5.
			if (drop < -20) { lights++; drop = 0; }
		}
		Assert.Equal(lights, Children(bolt, "LightningLight(Clone)"));
		// One particle per line point.
		Assert.Equal(points.Count, bolt.GetComponent<ParticleEmitter>().particleCount);

		// The thunder sound is the copy placed exactly at the bolt; Single fails on zero or
		// several.
		var sound = Named("ThunderSound(Clone)").Single(s => s.transform.position == bolt.transform.position).GetComponent<AudioSource>();
		// Travel time at 340.29 units per second, so a camera 34.029 away gives 0.1 s before the
		// sound starts.
		float delay = Vector3.Distance(GameObject.FindWithTag("MainCamera").transform.position, sound.transform.position) / 340.29f;
		Assert.False(sound.isPlaying);
		// InvariantCulture writes the wait with a dot as decimal point whatever the machine's
		// culture; the 0.05 s margin lets the delay pass fully.
		Run("wait " + (delay + 0.05f).ToString(System.Globalization.CultureInfo.InvariantCulture));
		Assert.True(sound.isPlaying);
		Run("wait 0.5");
		// Destroyed objects compare equal to null here, so the bolt is gone 0.5 s later, while the
		// sound outlasts it and is gone after 3 s more.
		Assert.False(bolt != null);
		Run("wait 3");
		Assert.False(sound != null);
	}

	[Fact]
	public void LightningGunBeamsReachTheWallSparkLightGlowAndToggle()
	{
		Engine.Reset();
		Scenes.Register();
		// Starts from a blank engine with the scenes registered, then gives the scene ten frames
		// to build both beams.
		Run("load LightningGun", "frames 10");
		Assert.Contains("Click to turn lightning gun on and off", GUI.labels);
		GameObject beam1 = Find("Beam1"), beam2 = Find("Beam2");
		// Beam1 hits the wall 9.5 ahead: round(9.5 + 1.5) points; Beam2 misses: maxDistance.
		Assert.Equal((11, 30), (beam1.GetComponent<LineRenderer>().positions.Count, beam2.GetComponent<LineRenderer>().positions.Count));
		// One particle per line point, matching the 11 and 30 points.
		Assert.Equal((11, 30), (beam1.GetComponent<ParticleEmitter>().particleCount, beam2.GetComponent<ParticleEmitter>().particleCount));
		Assert.Equal((1, 5), (Children(beam1, "LightningLight(Clone)"), Children(beam2, "LightningLight(Clone)")));

		var sparks = new List<string>();
		bool moved = false;
		// Over six fixed steps: sparks from the previous step must be gone after the next, the
		// rest are recorded by the name of the beam they hang under, and any change in Beam2's
		// points is noted.
		for (int i = 0; i < 6; i++)
		{
			var before = beam2.GetComponent<LineRenderer>().positions.ToList();
			var last = Named("Spark(Clone)");
			Engine.Tick(Time.fixedDeltaTime);
			Assert.All(last, s => Assert.False(s != null));
			sparks.AddRange(Named("Spark(Clone)").Select(s => s.transform.parent.name));
			moved |= !before.SequenceEqual(beam2.GetComponent<LineRenderer>().positions);
		}
		Assert.True(moved && sparks.Count > 0);
		// Every spark hangs under one of the two beams; with Count above zero, at least one spark
		// appeared.
		Assert.Subset(new HashSet<string> { "Beam1", "Beam2" }, sparks.ToHashSet());

		// Fire1 switches both beams off, and a second press switches both back on.
		Run("button Fire1");
		Assert.False(beam1.activeSelf || beam2.activeSelf);
		Run("button Fire1");
		Assert.True(beam1.activeSelf && beam2.activeSelf);

		// Going out of sight disables the Lightning component unless runWhileOutOfSight is set;
		// coming back into sight enables it again.
		beam1.SendMessage("OnBecameInvisible");
		beam2.GetComponent<Lightning>().runWhileOutOfSight = true;
		beam2.SendMessage("OnBecameInvisible");
		Assert.Equal((false, true), (beam1.GetComponent<Lightning>().enabled, beam2.GetComponent<Lightning>().enabled));
		beam1.SendMessage("OnBecameVisible");
		Assert.True(beam1.GetComponent<Lightning>().enabled);
	}

	[Fact]
	public void WaterTextureScrollsWithTime()
	{
		Drive();
		Run("frames 5");
		var offset = Find("Water").GetComponent<Renderer>().material.mainTextureOffset;
		// The offset grows with Time.time, 0.1 per second on x and 0.05 on y, so after 2 s it is
		// (0.2, 0.1).
		Assert.Equal(new Vector2(Time.time * 0.1f, Time.time * 0.05f), offset);
	}

	[Fact]
	public void BoltPointCountFollowsItsRaycast()
	{
		Drive();
		// Takes the bolt prefab from the first ThunderCloud under the bus, so this bolt is built
		// as the storm builds its own.
		var prefab = GameObject.FindWithTag("Bus").GetComponentsInChildren<ThunderCloud>()[0].thunderbolt;
		// Above open ground the raycast misses: maxDistance 120.
		var bolt = (Transform)Object.Instantiate(prefab, new Vector3(200, 50, 0), Quaternion.identity);
		// One frame lets the new bolt cast its ray and lay out its points.
		Run("frames 1");
		var points = bolt.GetComponent<LineRenderer>().positions;
		Assert.Equal(120, bolt.GetComponent<Thunderbolt>().dis);
		Assert.True(points.Last().y <= -120 && points.Take(points.Count - 1).All(p => p.y > -120));
		// With each step between 1.5 and 3.5, 120 units of fall take from 120/3.5, about 34.3, to
		// 120/1.5 + 1 = 81 points.
		Assert.InRange(points.Count, 120 / 3.5f, 120 / 1.5f + 1);
	}
}
