// The start: it plays the engine's part. It builds the scenes, loads the title, then reads typed
// commands, one a line, and hands each to the handler that the scene's button would call.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program {
	const string Commands = "commands: start, down, up, reload, weapon, slot 1, slot 2, slot 3, wait SECONDS";

	public static void Main() {
		Scenes.Register();
		Engine.Load(0);
		Engine.Step(0.02f);
		Console.WriteLine(Commands);
		Console.WriteLine(Screen());
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.WriteLine(Do(line) ? Screen() : Commands);
	}

	// Runs one command and its frames: one for a button, SECONDS for wait. A button of a scene that
	// isn't loaded does nothing.
	public static bool Do(string line) {
		var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0.02f;
		switch (word.Length > 0 ? word[0] : "") {
			case "start": Press(Scenes.title, "Click"); break;
			case "down": Press(Scenes.fire, "ClickDown"); break;
			case "up": Press(Scenes.fire, "ClickUp"); break;
			case "reload": Press(Scenes.gun, "ReloadButton"); break;
			case "weapon": Press(Scenes.weapon, "Change"); break;
			case "slot" when word.Length == 2 && word[1] == "1": Press(Scenes.items, "Button1"); break;
			case "slot" when word.Length == 2 && word[1] == "2": Press(Scenes.items, "Button2"); break;
			case "slot" when word.Length == 2 && word[1] == "3": Press(Scenes.items, "Button3"); break;
			case "wait" when word.Length == 2 && float.TryParse(word[1], out seconds) && seconds >= 0: break;
			default: return false;
		}
		int level = Application.loadedLevel;
		Engine.Run(seconds);
		// A scene that has just loaded gets its first frame.
		if (Application.loadedLevel != level) Engine.Step(0.02f);
		return true;
	}

	// Calls the handler by name, as the button's click event does; an exception in it is logged.
	static void Press(Component button, string handler) {
		if (button) button.gameObject.SendMessage(handler);
	}

	// One line of what the screen shows.
	public static string Screen() {
		if (Application.loadedLevel == 0) return "scene 0: title";
		if (Application.loadedLevel == 2) return "scene 2: " + GameObject.Find("Text").GetComponent<Text>().text.Replace("\n", " ");
		string[] guns = { "pistol", "rifle", "shotgun" };
		return "scene 1 | " + guns[Scenes.weapon.WeaponState] + " " + Scenes.gun.Now.text + "/" + Scenes.gun.Megazine.text +
			" | HP " + Scenes.hero.HP + " | time " + Scenes.hero.timeText.text + " | " + Scenes.kills.GetComponent<Text>().text +
			" | slots " + string.Join(" ", Scenes.items.invenState) + " | zombie hp " + Scenes.enemies.hpBar.fillAmount +
			" | in sight " + Scenes.enemies.zombie.Count(z => z.activeSelf) + " zombies, " + Scenes.enemies.survivor.Count(s => s.activeSelf) +
			" survivors" + (Scenes.headShot.activeSelf ? " | HEADSHOT" : "");
	}
}
