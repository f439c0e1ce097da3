/*
 * Each test builds a small world of its own through Scene, runs it for set times with Engine.Run
 * or Engine.Step, and checks it just before and just after each timeout. Scene installs a single
 * builder as the only scene and loads it, counting builds so a reload by the code under test can
 * be seen. Set writes a private instance field by reflection, standing in for values a scene file
 * would hold.
 */
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The effects, the four Standard Assets utilities and the HeadShot marker, each on a few objects
// of its own.
public class UtilityTests {
	/// <summary>
	/// Counts how often the current scene has been built since the last Scene call.
	/// </summary>
	static int builds;

	static void Scene(System.Action build) {
		builds = 0;
		// Wrapping the builder makes every load, a reload included, raise the count.
		Engine.Scenes = new System.Action[] { () => { builds++; build(); } };
		Engine.Load(0);
	}

	// What the scene file would set on a private serialized field.
	static void Set(object target, string field, object value) =>
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

	[Fact]
	public void EffectsAndBulletCaseAreRemovedAfterTheirTime() {
		FireEffect effect = null;
		BulletCase bulletCase = null;
		Scene(() => {
			var gun = new GameObject("Gun");
			effect = gun.AddComponent<FireEffect>();
			effect.Effect = Engine.Prefab(new GameObject("Flash"));
			effect.Shotgun = Engine.Prefab(new GameObject("Blast"));
			bulletCase = gun.AddComponent<BulletCase>();
			bulletCase.Bullet = Engine.Prefab(new GameObject("Round"));
			bulletCase.Bullet.AddComponent<Rigidbody>();
		});
		// The bullet lives between 0.4 and 0.6 s, the shotgun blast between 0.9 and 1.1 s and the
		// flash between 1.1 and 2.1 s, times counted from these calls.
		effect.Fire();
		effect.SGShot();
		bulletCase.Fire();
		Engine.Run(0.4f);
		// The ejected round appears as Bullet, not under its prefab's name.
		Assert.NotNull(GameObject.Find("Bullet"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Bullet"));
		Engine.Run(0.3f);
		Assert.NotNull(GameObject.Find("Blast(Clone)"));
		Engine.Run(0.2f);
		Assert.Null(GameObject.Find("Blast(Clone)"));
		Assert.NotNull(GameObject.Find("Flash(Clone)"));
		Engine.Run(1);
		Assert.Null(GameObject.Find("Flash(Clone)"));
	}

	[Fact]
	public void ActivatorMenuLeavesOnlyTheNextObjectActiveAndWraps() {
		SimpleActivatorMenu menu = null;
		GameObject[] cameras = null;
		Scene(() => {
			menu = new GameObject("Menu").AddComponent<SimpleActivatorMenu>();
			menu.camSwitchButton = new GameObject("Label").AddComponent<GUIText>();
			cameras = new[] { new GameObject("Front"), new GameObject("Side"), new GameObject("Top") };
			menu.objects = cameras;
		});
		// One step lets the menu label itself with the first object.
		Engine.Step(0.02f);
		Assert.Equal("Front", menu.camSwitchButton.text);
		menu.NextCamera();
		Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(cameras, c => c.activeSelf));
		Assert.Equal("Side", menu.camSwitchButton.text);
		// Two more presses wrap from Side through Top back to Front.
		menu.NextCamera();
		menu.NextCamera();
		Assert.Equal(new[] { true, false, false }, System.Array.ConvertAll(cameras, c => c.activeSelf));
		Assert.Equal("Front", menu.camSwitchButton.text);
	}

	[Fact]
	public void SmoothFollowGoesBehindAndAboveTheTargetAndLooksAtIt() {
		Transform target = null, follower = null;
		Scene(() => {
			target = new GameObject("Car").transform;
			target.rotation = Quaternion.Euler(0, 90, 0);
			var follow = new GameObject("Camera").AddComponent<SmoothFollow>();
			follower = follow.transform;
			Set(follow, "target", target);
			// A damping of 100 times a 0.02 s step is at least 1, so the first step snaps straight
			// into place.
			Set(follow, "rotationDamping", 100f);
			Set(follow, "heightDamping", 100f);
		});
		Engine.Step(0.02f);
		// The target faces +x, so behind it is -x: 10 back and 5 up, looking down along (10, -5,
		// 0).
		AssertNear(new Vector3(-10, 5, 0), follower.position);
		AssertNear(new Vector3(10, -5, 0).normalized, follower.forward);

		// At 10 per second a 0.02 s step covers 0.2 of the gap to the new height, 10 plus the 5
		// above.
		Set(follower.GetComponent<SmoothFollow>(), "heightDamping", 10f);
		target.position = new Vector3(0, 10, 0);
		Engine.Step(0.02f);
		// A fifth of the way from 5 up to 15.
		Assert.Equal(7, follower.position.y, 3);
	}

	static void AssertNear(Vector3 expected, Vector3 actual) =>
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"{actual} is not {expected}");

	[Fact]
	public void TimedActivatorActsAfterEachDelayAndReloadsTheScene() {
		GameObject shown = null, hidden = null, doomed = null;
		Scene(() => {
			shown = new GameObject("Shown");
			shown.SetActive(false);
			hidden = new GameObject("Hidden");
			doomed = new GameObject("Doomed");
			var activator = new GameObject("Timer").AddComponent<TimedObjectActivator>();
			activator.entries.entries = new[] {
				new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Activate, delay = 1 },
				new TimedObjectActivator.Entry { target = hidden, action = TimedObjectActivator.Action.Deactivate, delay = 1 },
				new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 1 },
				new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 2 },
			};
		});
		// The three one-second entries act between 0.9 and 1.1 s, and the two-second entry reloads
		// the scene.
		Engine.Run(0.9f);
		Assert.False(shown.activeSelf);
		Assert.True(hidden.activeSelf);
		Assert.True(doomed);
		Engine.Run(0.2f);
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
		Assert.False(doomed);
		Assert.Equal(1, builds);
		Engine.Run(1);
		// The reload builds the scene again, and shown now refers to the new, inactive object.
		Assert.Equal(2, builds);
		Assert.False(shown.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TimedDestructorDestroysItsObjectAndDetachesTheChildrenWhenAsked(bool detach) {
		GameObject parent = null, child = null;
		Scene(() => {
			parent = new GameObject("Parent");
			child = new GameObject("Child");
			child.transform.parent = parent.transform;
			var destructor = parent.AddComponent<TimedObjectDestructor>();
			Set(destructor, "m_TimeOut", 0.5f);
			Set(destructor, "m_DetachChildren", detach);
		});
		Engine.Run(0.4f);
		Assert.True(parent);
		Engine.Run(0.2f);
		Assert.False(parent);
		// The child outlives its parent only when it was detached first.
		Assert.Equal(detach, (bool)child);
	}

	[Fact]
	public void HeadShotMarkerHidesAfterShowDelay() {
		HeadShot marker = null;
		Scene(() => {
			marker = new GameObject("HeadShot").AddComponent<HeadShot>();
			marker.showDelay = 0.5f;
			marker.onHead = true;
		});
		Engine.Run(0.4f);
		Assert.True(marker.gameObject.activeSelf);
		Engine.Run(0.2f);
		Assert.False(marker.gameObject.activeSelf);
		// The marker hides between 0.4 and 0.6 s and clears onHead as it does.
		Assert.False(marker.onHead);
	}
}
