// The game's three scenes, built in code as the engine's scene files would hold them. There is no
// art: no meshes, sounds or sprites, only the objects, their colliders and the scripts' fields.
// The hero stands at (0, 1, 0) and looks down +z; everything comes along that line of fire.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	// Scene 0's Start button and the parts of scene 1 that the commands and the screen use.
	public static Main title;
	public static Gun gun;
	public static FireButton fire;
	public static WeaponChange weapon;
	public static HeroHP hero;
	public static ItemManager items;
	public static EnemyManager enemies;
	public static ItemMaker itemMaker;
	public static CanvasScore kills;
	public static GameObject headShot;

	public static void Register() {
		Engine.Layers = new[] { "Default", "TransparentFX", "Ignore Raycast", "Ground" };
		Engine.Scenes = new System.Action[] { Title, Game, End };
	}

	static void Title() {
		title = Make("Start").AddComponent<Main>();
		title.gameObject.AddComponent<Button>();
	}

	static void End() {
		Make("Text").AddComponent<Text>();
	}

	static void Game() {
		// First, so that it reads the kill count before the hero's HP or clock ends the game.
		var ending = Make("Ending").AddComponent<Ending>();
		Box(Make("Ground"), "Ground", V(0, -0.5f, 50), V(100, 1, 200)).layer = LayerMask.NameToLayer("Ground");

		// The HUD.
		var now = Make("Now").AddComponent<Text>();
		var megazine = Make("Megazine").AddComponent<Text>();
		var time = Make("Time").AddComponent<Text>();
		var reloadBar = Make("ReloadBar").AddComponent<Image>();
		var hpBar = Make("HpBar").AddComponent<Image>();
		kills = Make("ScoreUI").AddComponent<CanvasScore>();
		kills.gameObject.AddComponent<Text>();
		Make("Score2").AddComponent<Text>().gameObject.AddComponent<CanvasScore>();
		ending.scoreUI = kills.gameObject;
		headShot = Make("HeadShot");
		headShot.AddComponent<HeadShot>().showDelay = 1;
		headShot.SetActive(false);
		var inventory = Make("Inventory").transform;
		var slots = new Button[3];
		for (int i = 0; i < 3; i++) slots[i] = Make("Slot " + (i + 1), 0, 0, 0, inventory).AddComponent<Button>();

		// The hero: the main camera, with the three guns in hand.
		var hand = Make("Main Camera", 0, 1, 0);
		hand.tag = "MainCamera";
		hand.AddComponent<Camera>();
		var ani = new Animator[3];
		string[] guns = { "Pistol", "Rifle", "Shotgun" };
		for (int i = 0; i < 3; i++) ani[i] = Make(guns[i], 0, 0, 0, hand.transform).AddComponent<Animator>();
		gun = hand.AddComponent<Gun>();
		var bulletCase = hand.AddComponent<BulletCase>();
		bulletCase.Bullet = Bullet("Case Bullet", "Untagged", V(0.2f, 0.2f, 1), false);
		bulletCase.Bullet.GetComponent<Rigidbody>().mass = 0.05f;
		bulletCase.Bullet.AddComponent<Shot>();
		var effect = hand.AddComponent<FireEffect>();
		effect.Effect = Engine.Prefab(Make("Muzzle Flash"));
		effect.Shotgun = Engine.Prefab(Make("Shotgun Blast"));
		weapon = hand.AddComponent<WeaponChange>();
		fire = hand.AddComponent<FireButton>();
		fire.Ani = ani;
		fire.GunState = weapon;
		fire.gun = gun;
		hero = hand.AddComponent<HeroHP>();
		hero.HpBar = hpBar;
		hero.timeText = time;
		hero.HP = 100;
		hero.gameTime = 60;
		hero.end = ending;
		gun.Bullet = Bullet("Shell", "Bullet", V(0.5f, 0.5f, 2), true);
		gun.ShotEffect = effect.Shotgun;
		gun.headShot = headShot;
		gun.sound = new[] { new AudioClip() };
		gun.Case = bulletCase;
		gun.Effect = effect;
		gun.ReloadBar = reloadBar;
		gun.Now = now;
		gun.Megazine = megazine;
		gun.GunState = weapon;
		gun.OnFire = fire;
		gun.Ani = ani;
		gun.ShotSound = new GameObject[3];
		for (int i = 0; i < 3; i++) gun.ShotSound[i] = Engine.Prefab(Make(guns[i] + " Sound"));

		// Zombies and survivors; a zombie's head is a child of its own.
		enemies = Make("EnemyManager", 0, 0, 30).AddComponent<EnemyManager>();
		enemies.hpBar = Make("ZombieHpBar").AddComponent<Image>();
		enemies.baseZombie = Engine.Prefab(Box(Make("Zombie"), "Zombie", V(0, 0.75f, 0), V(1, 1.5f, 1)));
		enemies.baseZombie.AddComponent<Zombie>();
		Box(Make("Head", 0, 1.75f, 0, enemies.baseZombie.transform), "Head", Vector3.zero, V(0.5f, 0.5f, 0.5f));
		enemies.baseSurvivor = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			enemies.baseSurvivor[i] = Engine.Prefab(Box(Make("Survivor " + i), "Survivor", V(0, 0.75f, 0), V(1, 1.5f, 1)));
			enemies.baseSurvivor[i].AddComponent<Survivor>();
		}

		// Items: 0 shotgun shells, 1 a clock, 2 a medkit, 3 rifle rounds.
		items = Make("ItemManager", 0, -10, 0).AddComponent<ItemManager>();
		items.gun = gun;
		items.hp = hero;
		items.typeNum = 4;
		items.invenButton = slots;
		items.itemImage = new Image[4];
		items.itemType = new GameObject[4];
		string[] kinds = { "Shells", "Clock", "Medkit", "Rounds" };
		for (int i = 0; i < 4; i++) {
			items.itemImage[i] = Engine.Prefab(Make(kinds[i] + " Image")).AddComponent<Image>();
			items.itemType[i] = Engine.Prefab(Box(Make(kinds[i]), "Item", V(0, 1, 0), V(0.6f, 0.6f, 0.6f), true));
		}
		items.baseItem = Engine.Prefab(Make("Item"));
		items.baseItem.AddComponent<ItemBase>().sound = new AudioClip();
		Body(items.baseItem, true);

		// Crates, made of 34 pieces.
		itemMaker = Make("ItemMaker", 0, 5, 0).AddComponent<ItemMaker>();
		itemMaker.im = items;
		itemMaker.box = Engine.Prefab(Box(Make("Crate"), "Box", V(0, 0.75f, 0), V(1.5f, 1.5f, 1.5f), true));
		Body(itemMaker.box, true);
		itemMaker.box.AddComponent<BoxBase>().sound = new AudioClip();
		var render = Make("Render", 0, 0, 0, itemMaker.box.transform).transform;
		for (int i = 0; i < 34; i++) Body(Make("Box " + i, i % 6 * 0.25f - 0.6f, i / 6 * 0.25f, 0, render), true);

		// Enemies come along the line of fire: at its height, or lower so that it meets their heads.
		var spawner = Make("Spawner").AddComponent<Spawner>();
		spawner.enemyManager = enemies;
		spawner.itemMaker = itemMaker;
		spawner.spawnPoint = new[] { Make("Spawn Point 1", 0, 0, 20).transform, Make("Spawn Point 2", 0, -0.8f, 22).transform };

		// The shooting range: the Score trigger, below the line of fire, and a Man and an Archu
		// target that start in it and walk away; a Man walker beside them.
		var score = Box(Make("Score", 0, 0, 6), "Score", V(0, 0.4f, 0), V(4, 0.8f, 4), true);
		Body(score, true);
		score.AddComponent<TextMesh>();
		score.AddComponent<Score>();
		Target("Man", 5);
		Target("Archu", 7);
		Make("Walker", 10, 0, 0).AddComponent<Man>();
	}

	static void Target(string tag, float z) {
		var target = Box(Make(tag, 0, 0, z), tag, V(0, 0.9f, 0), V(0.8f, 1.8f, 0.4f));
		target.AddComponent<Animation>();
		target.AddComponent<Kill>().Speed = 1;
		for (int i = 0; i < 3; i++)
			Body(Box(Make("Part " + i, 0, 0.3f + i * 0.6f, 0, target.transform), "Untagged", Vector3.zero, V(0.4f, 0.6f, 0.4f)), true);
	}

	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null) {
		var g = new GameObject(name);
		g.transform.parent = parent;
		g.transform.localPosition = V(x, y, z);
		return g;
	}

	static GameObject Box(GameObject g, string tag, Vector3 center, Vector3 size, bool trigger = false) {
		g.tag = tag;
		var c = g.AddComponent<BoxCollider>();
		c.center = center;
		c.size = size;
		c.isTrigger = trigger;
		return g;
	}

	static Rigidbody Body(GameObject g, bool kinematic) {
		var r = g.AddComponent<Rigidbody>();
		r.isKinematic = kinematic;
		r.useGravity = false;
		return r;
	}

	// A bullet prefab, on the layer that rays pass through, so that the gun's ray doesn't hit it.
	static GameObject Bullet(string name, string tag, Vector3 size, bool trigger) {
		var bullet = Engine.Prefab(Box(Make(name), tag, Vector3.zero, size, trigger));
		Body(bullet, false);
		bullet.layer = LayerMask.NameToLayer("Ignore Raycast");
		return bullet;
	}

	static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
}
