/*
 * Tests play the game through typed commands sent to Program.Do and then read its state back from
 * the objects Scenes exposes: gun counters and HUD text, the enemy and item pools, the hero, the
 * inventory and the kill counter. Play registers the scenes, loads scene 0 and sends "start", so
 * each test begins from the title and enters level 1. Spawn places an enemy straight from its pool
 * at a chosen depth. Time moves on only through the wait commands, so each assertion rests on the
 * durations given before it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game from title to ending, then the rules it rests on, all in the example's scenes and
// driven by its typed commands. The hero looks down +z at the height of a zombie's body, and of
// its head where the zombie stands 0.8 lower.
public class GameTests {
	static void Play() {
		Scenes.Register();
		Engine.Load(0);
		Do("start");
	}

	static void Do(params string[] commands) {
		// Passing the command as the message makes a failed assertion name the command that
		// Program.Do rejected.
		foreach (var c in commands) Assert.True(Program.Do(c), c);
	}

	// One press of the fire button: a single pistol or shotgun shot.
	static void Shoot() => Do("down", "wait 0.2");

	static GameObject Spawn(int type, float y = 0, float z = 3) {
		Scenes.enemies.Use(new Vector3(0, y, z), type);
		// Type 0 looks in the zombie pool and any other type in the survivor pool; the result is
		// found by its z, so two active enemies of one type in a test must not share a depth.
		return (type == 0 ? Scenes.enemies.zombie : Scenes.enemies.survivor).First(g => g.activeSelf && g.transform.position.z == z);
	}

	/// <summary>
	/// Counts active items in the item pool, whether they are lying in the scene or flying to the
	/// hero.
	/// </summary>
	static int ItemsOut => Scenes.items.allItem.Count(i => i.activeSelf);

	[Fact]
	public void StartLoadsTheGameWithItsHud() {
		Scenes.Register();
		Engine.Load(0);
		Assert.Equal("scene 0: title", Program.Screen());
		Do("start");
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal("12", Scenes.gun.Now.text);
		// The pistol's reserve shows as ∞ rather than a count.
		Assert.Equal("∞", Scenes.gun.Megazine.text);
		Assert.Equal("0 Kill", Scenes.kills.GetComponent<Text>().text);
	}

	[Fact]
	public void PistolAndRifleBodyHitsTakeHpAndAHeadHitKillsAtOnce() {
		Play();
		var zombie = Spawn(0).GetComponent<Zombie>();
		Shoot();
		// A pistol body hit takes 15 of the zombie's 100 hp, and the bar shows the ratio 85/100 =
		// 0.85.
		Assert.Equal(85, zombie.hp);
		Assert.Equal(0.85f, Scenes.enemies.hpBar.fillAmount, 3);
		Assert.Equal("11", Scenes.gun.Now.text);
		Do("weapon", "down", "wait 0.2", "up");
		// Each rifle round fired hits for 30, so the drop is 30 times the rounds gone from the
		// 30-round magazine: two rounds give 85 - 60 = 25.
		Assert.Equal(85 - 30 * (30 - Scenes.gun.RifleBulletInMegazine), zombie.hp);
		Assert.True(zombie.hp < 85);

		// Clearing lifeFlag retires the first zombie so it no longer stands in the line of fire.
		zombie.lifeFlag = false;
		// Two more presses go from rifle to shotgun and wrap back to the pistol.
		Do("weapon", "weapon", "wait 0.1");
		var lower = Spawn(0, -0.8f).GetComponent<Zombie>();
		Shoot();
		Assert.True(lower.dieAni);
		// A head hit kills without touching hp, which stays at 100.
		Assert.Equal(100, lower.hp);
		Assert.Equal(1, Scenes.kills.Score);
		Assert.True(Scenes.headShot.activeSelf);
		Do("wait 1");
		Assert.False(Scenes.headShot.activeSelf);
	}

	[Fact]
	public void ShotgunBulletHitsWhatItReachesThroughTriggers() {
		Play();
		// The crate at z = 10 falls to the ground during the one-second wait, behind the zombie at
		// z = 3.
		Scenes.itemMaker.Use(new Vector3(0, 0, 10));
		Do("wait 1");
		var zombie = Spawn(0).GetComponent<Zombie>();
		// Pistol, rifle, shotgun is the cycle, so two presses select the shotgun.
		Do("weapon", "weapon");
		Shoot();
		Assert.Equal("5", Scenes.gun.Now.text);
		Assert.Equal(50, zombie.hp);
		// One shotgun bullet reaches both the zombie and the crate behind it, taking 50 hp from
		// the zombie.
		Assert.True(GameObject.Find("Crate(Clone)").GetComponent<BoxBase>().broken);
		Do("wait 0.2");
		Assert.Null(GameObject.Find("Bullet"));
		// The bullet is gone 0.2 s later, while the shot sound lasts up to two seconds more.
		Assert.NotNull(GameObject.Find("ShotSound"));
		Do("wait 2");
		Assert.Null(GameObject.Find("ShotSound"));
	}

	[Fact]
	public void EmptyMagazineReloadsOnTheNextShotAndNoShotMeanwhile() {
		Play();
		// One round left, so the next shot empties the magazine.
		Scenes.gun.PistolBulletInMegazine = 1;
		Shoot();
		Assert.Equal("0", Scenes.gun.Now.text);
		// Held with no round: the reload starts, and nothing fires while it runs.
		Do("down", "wait 1");
		Assert.Equal("0", Scenes.gun.Now.text);
		// Since the shot, roughly 1.2 s have passed, and the reload bar is about half full; the
		// magazine refills between 1.9 and 2.1 s after that shot, held or not.
		Assert.InRange(Scenes.gun.ReloadBar.fillAmount, 0.4f, 0.6f);
		Do("up", "wait 0.7");
		Assert.Equal("0", Scenes.gun.Now.text);
		Do("wait 0.2");
		Assert.Equal("12", Scenes.gun.Now.text);
	}

	/// <summary>
	/// Rows are weapon presses, loaded, reserve, then the expected loaded and reserve; for 2, 2, 12
	/// the shotgun needs 4 more to fill its 6, so the reserve drops from 12 to 8, while a full
	/// magazine or an empty reserve leaves both unchanged.
	/// </summary>
	[Theory]
	[InlineData(1, 12, 10, 22, 0)]
	[InlineData(1, 30, 90, 30, 90)]
	[InlineData(1, 5, 0, 5, 0)]
	[InlineData(2, 2, 12, 6, 8)]
	public void ReloadTopsUpFromTheReserveOnly(int weapon, int loaded, int reserve, int loadedAfter, int reserveAfter) {
		Play();
		for (int i = 0; i < weapon; i++) Do("weapon");
		// Both guns get the same counts, so one row works whichever weapon the presses select.
		Scenes.gun.RifleBulletInMegazine = Scenes.gun.ShotGunBulletInMegazine = loaded;
		Scenes.gun.RifleMegazineBullet = Scenes.gun.ShotGunMegazineBullet = reserve;
		Do("reload", "wait 3.3");
		Assert.Equal(loadedAfter + "/" + reserveAfter, Scenes.gun.Now.text + "/" + Scenes.gun.Megazine.text);
	}

	[Fact]
	public void WeaponChangeSwitchesTheHudAndStopsTheReload() {
		Play();
		Do("weapon");
		Assert.Equal("30/90", Scenes.gun.Now.text + "/" + Scenes.gun.Megazine.text);
		Scenes.gun.RifleBulletInMegazine = 10;
		Scenes.gun.ShotGunBulletInMegazine = 2;
		// The switch to the shotgun one second into the rifle reload leaves the shotgun's counts
		// untouched, and cycling back through the pistol shows the rifle never finished reloading.
		Do("reload", "wait 1", "weapon", "wait 3");
		Assert.Equal("2/12", Scenes.gun.Now.text + "/" + Scenes.gun.Megazine.text);
		Do("weapon", "weapon", "wait 3");
		Assert.Equal("10/90", Scenes.gun.Now.text + "/" + Scenes.gun.Megazine.text);
	}

	[Fact]
	public void FireButtonFiresWhileHeldAndReleaseResetsTheShotAnimation() {
		Play();
		Do("weapon", "down", "wait 0.5");
		// Index 1 holds the rifle's animator.
		var rifle = Scenes.fire.Ani[1];
		Assert.True(rifle.GetBool("Shot"));
		Do("up");
		Assert.False(rifle.GetBool("Shot"));
		var left = Scenes.gun.Now.text;
		Do("wait 1");
		// With the button up, no more rounds leave the rifle.
		Assert.Equal(left, Scenes.gun.Now.text);
	}

	[Fact]
	public void PistolFiresOncePerPressAndRifleWhileHeld() {
		Play();
		Do("down", "wait 1");
		// Holding the pistol for a second fires a single round.
		Assert.Equal("11", Scenes.gun.Now.text);
		Do("weapon", "down", "wait 1", "up");
		// Holding the rifle for a second fires 8 to 12 of its 30 rounds.
		Assert.InRange(int.Parse(Scenes.gun.Now.text), 18, 22);
	}

	[Fact]
	public void SpawnerBringsEnemiesAndCratesAndPoolsTakeThemBack() {
		Play();
		// By 6.1 s the spawner has brought three enemies in all and a crate.
		Do("wait 6.1");
		Assert.Equal(3, Scenes.enemies.zombie.Concat(Scenes.enemies.survivor).Count(g => g.activeSelf));
		Assert.NotNull(GameObject.Find("Crate(Clone)"));
		var zombie = Spawn(0, 0, 9);
		zombie.GetComponent<Zombie>().lifeFlag = false;
		Do("wait 0.02");
		Assert.False(zombie.activeSelf);
		// The retired zombie is handed out again for the next zombie request.
		Assert.Same(zombie, Spawn(0, 0, 8));
	}

	[Fact]
	public void FullPoolDropsTheRequest() {
		Play();
		// Fifty requests fill the zombie pool, and the extra one at z = 3 is dropped, so every
		// zombie stays at z = 40.
		for (int i = 0; i < 50; i++) Scenes.enemies.Use(new Vector3(0, 0, 40), 0);
		Scenes.enemies.Use(new Vector3(0, 0, 3), 0);
		Assert.All(Scenes.enemies.zombie, z => Assert.Equal(40, z.transform.position.z));
	}

	[Fact]
	public void ZombiesHurtTheHeroOnReachingHimAndKilledOnesCountAndReturn() {
		Play();
		var zombie = Spawn(0);
		Do("wait 2.2");
		// The zombie at z = 3 reaches the hero within 2.2 s, takes 20 hp and leaves the scene.
		Assert.Equal(80, Scenes.hero.HP);
		Assert.False(zombie.activeSelf);

		zombie = Spawn(0, 0, 4);
		Do("weapon", "down", "wait 0.5", "up");
		Assert.Equal("1 Kill", Scenes.kills.GetComponent<Text>().text);
		// The kill counts at once, but the dying zombie stays active up to two seconds and hurts
		// no one.
		Assert.True(zombie.activeSelf);
		Do("wait 2");
		Assert.False(zombie.activeSelf);
		Assert.Equal(80, Scenes.hero.HP);
	}

	[Fact]
	public void SurvivorsAreSavedOnReachingTheHeroAndAShotOneTakesAKillOff() {
		Play();
		var saved = Spawn(1);
		Do("wait 2.2");
		Assert.False(saved.activeSelf);
		Assert.Equal(100, Scenes.hero.HP);

		// One kill first, so the penalty for shooting the survivor shows as 0 rather than being
		// held at zero.
		Scenes.kills.Plus();
		var shot = Spawn(1);
		Shoot();
		Assert.False(shot.activeSelf);
		Assert.Equal("0 Kill", Scenes.kills.GetComponent<Text>().text);
	}

	[Fact]
	public void KillCountNeverGoesBelowZero() {
		Play();
		Spawn(1);
		// Behind the survivor, it stops the bullet case before the range targets.
		Spawn(0, 0, 4);
		Shoot();
		// Shooting the survivor with no kills leaves the count at 0.
		Assert.Equal(0, Scenes.kills.Score);
	}

	[Fact]
	public void CrateFallsToTheGroundBreaksOnceIntoAnItemAndGoes() {
		Play();
		Scenes.itemMaker.Use(new Vector3(0, 0, 3));
		var crate = GameObject.Find("Crate(Clone)");
		// New crates appear at y = 5 and fall to the ground within a second.
		Assert.Equal(5, crate.transform.position.y);
		Do("wait 1");
		Assert.Equal(0, crate.transform.position.y);
		Shoot();
		Assert.True(crate.GetComponent<BoxBase>().broken);
		// The pieces after the first body found are set free to fall under gravity.
		Assert.All(crate.GetComponentsInChildren<Rigidbody>().Skip(1), r => Assert.True(r.useGravity && !r.isKinematic));
		Assert.Equal(1, ItemsOut);
		Shoot();
		// A second shot at the broken crate drops no further item.
		Assert.Equal(1, ItemsOut);
		Do("wait 4");
		// A destroyed Unity object compares false, so the crate is gone within four seconds.
		Assert.False(crate);
	}

	[Fact]
	public void ShotItemFliesToTheHeroIntoTheInventoryAndItsSlotUsesIt() {
		Play();
		Scenes.hero.HP = 50;
		// Item type 2 heals 30 hp, taking the hero from 50 to 80.
		Scenes.items.Use(new Vector3(0, 0, 3), 2);
		Shoot();
		Do("wait 0.1");
		// Slots hold item types, with -1 for an empty slot, and the slot's Image child shows its
		// icon.
		Assert.Equal(new[] { 2, -1, -1 }, Scenes.items.invenState);
		Assert.NotNull(Scenes.items.invenButton[0].transform.FindChild("Image"));
		Assert.Equal(0, ItemsOut);
		Do("slot 1");
		Assert.Equal(80, Scenes.hero.HP);
		Assert.Equal(new[] { -1, -1, -1 }, Scenes.items.invenState);
		Assert.Null(Scenes.items.invenButton[0].transform.FindChild("Image"));
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	[InlineData(3)]
	public void EachItemDoesItsOwnThing(int type) {
		Play();
		Scenes.items.LootItem(type);
		float time = Scenes.hero.gameTime;
		Do("slot 1");
		// Type 0 adds 6 shotgun rounds, 3 adds 30 rifle rounds and 1 takes ten seconds off the
		// clock, beyond the 0.02 s that one frame uses.
		Assert.Equal(type == 0 ? 18 : 12, Scenes.gun.ShotGunMegazineBullet);
		Assert.Equal(type == 3 ? 120 : 90, Scenes.gun.RifleMegazineBullet);
		Assert.Equal(type == 1 ? 10.02f : 0.02f, time - Scenes.hero.gameTime, 3);
	}

	[Fact]
	public void FullInventoryDropsTheFirstSlotAndShiftsTheRest() {
		Play();
		foreach (int type in new[] { 0, 1, 2 }) Scenes.items.LootItem(type);
		Do("wait 0.02");
		Scenes.items.LootItem(3);
		// With all three slots full, the fourth item pushes out the first and the rest shift left.
		Assert.Equal(new[] { 1, 2, 3 }, Scenes.items.invenState);
		Assert.Equal(3, Scenes.items.allImage.Count(i => i.gameObject.activeSelf && i.transform.parent.name.StartsWith("Slot")));
	}

	[Fact]
	public void HpBarAndTimeFollowTheHero() {
		Play();
		Scenes.hero.HP = 40;
		Do("wait 1");
		Assert.Equal(0.4f, Scenes.hero.HpBar.fillAmount, 3);
		// The clock counts down and shows two decimals.
		Assert.Equal("58.98", Scenes.hero.timeText.text);
	}

	[Theory]
	[InlineData(0, 30, "You tried your best!")]
	[InlineData(10, 0, "You are Hero!!")]
	public void NoHpLosesAndTheClockRunningOutWins(float hp, float time, string ending) {
		Play();
		Scenes.hero.HP = hp;
		Scenes.hero.gameTime = time;
		Do("wait 0.02");
		Assert.Equal(2, Application.loadedLevel);
		Assert.StartsWith(ending, GameObject.Find("Text").GetComponent<Text>().text);
	}

	[Fact]
	public void EndingShowsTheKillsOfTheGame() {
		Play();
		for (int i = 0; i < 3; i++) Scenes.kills.Plus();
		Scenes.hero.gameTime = 0.1f;
		Do("wait 0.2");
		Assert.Equal("You are Hero!!\nYou saved our lives!\n\n3 KILLS", GameObject.Find("Text").GetComponent<Text>().text);
	}

	[Fact]
	public void RangeTargetsScoreOnEveryDisplayAndGo() {
		Play();
		Do("down", "wait 0.4");
		// The first shot hits a range target and every display and the kill counter show one kill.
		Assert.Equal("1 Kill", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Assert.Equal("1 Kill", GameObject.Find("Score2").GetComponent<Text>().text);
		Assert.Equal(1, Scenes.kills.Score);
		Do("down", "wait 0.4");
		// The second shot takes the count back to 0 on every display.
		Assert.Equal("0 Kill", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Assert.Equal(0, GameObject.Find("Score2").GetComponent<CanvasScore>().Score);
		Assert.Equal(0, Scenes.kills.Score);
		Assert.NotNull(GameObject.Find("Man"));
		Do("wait 2");
		// The target named Man goes within two seconds and Walker within nine more.
		Assert.Null(GameObject.Find("Man"));
		Assert.NotNull(GameObject.Find("Walker"));
		Do("wait 9");
		Assert.Null(GameObject.Find("Walker"));
	}

	[Fact]
	public void ATargetHitBeforeTheScoreTriggerStillScoresOnTheOtherDisplays() {
		Play();
		// Clearing its Score leaves the TextMesh display unchanged while the canvas display and
		// the kill counter still count the hit.
		GameObject.Find("Man").GetComponent<Kill>().Score = null;
		Do("down", "wait 0.4");
		Assert.Equal("0 Kill", GameObject.Find("Score").GetComponent<TextMesh>().text);
		Assert.Equal(1, GameObject.Find("Score2").GetComponent<CanvasScore>().Score);
		Assert.Equal(1, Scenes.kills.Score);
	}
}
