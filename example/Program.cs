using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the host's part of Unity. It loads "menuPrincipal", then takes the player's
/// input as typed commands, one a line, until the input ends or the game quits.
/// </summary>
public static class Program {

	public static void Main(string[] args) {
		if (args.Length > 0) UnityEngine.Random.InitState(int.Parse(args[0]));
		Scenes.Register();
		Engine.Load("menuPrincipal");
		string line;
		while (!Engine.quitting && (line = Console.ReadLine()) != null) Execute(line);
	}

	public static void Execute(string line) {
		string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		Console.WriteLine("> " + line);
		float Seconds(int i) => float.Parse(word[i], CultureInfo.InvariantCulture);
		switch (word[0]) {
		case "hold" when word.Length == 3 && Enum.TryParse(word[1], out KeyCode key):
			Input.held.Add(key);
			Engine.Run(Seconds(2));
			Input.held.Remove(key);
			break;
		case "touch" when word.Length == 2:
			Input.touchCount = 1;
			Engine.Run(Seconds(1));
			Input.touchCount = 0;
			break;
		case "tilt" when word.Length == 3:
			Input.acceleration = new Vector3(Seconds(1), 0, 0);
			Engine.Run(Seconds(2));
			Input.acceleration = new Vector3(0, 0, 0);
			break;
		case "wait" when word.Length == 2:
			Engine.Run(Seconds(1));
			break;
		case "click" when word.Length == 2:
			if (Scenes.buttons.TryGetValue(word[1], out var button) && button.button.activeInHierarchy) {
				button.click();
				// The frame of the tap, and the next, where a scene that it loads starts.
				Engine.Run(2 / 60f);
			} else Console.WriteLine(word[1] + " is not showing");
			break;
		case "season" when Scenes.player != null:
			Scenes.background.SwitchBackground();
			Scenes.obstacles.SwitchObstacles();
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	static void Show() {
		Console.WriteLine("scene " + Engine.scene);
		foreach (Text text in Engine.Objects.Select(o => o.GetComponent<Text>()).Where(t => t != null))
			Console.WriteLine("text " + text.name + ": " + text.text);
		Console.WriteLine("buttons: " + string.Join(" ", Scenes.buttons.Where(b => b.Value.button.activeInHierarchy).Select(b => b.Key)));
		Console.WriteLine("camera " + Camera.main.backgroundColor);
		personajeAI player = Scenes.player;
		if (player == null) return;
		int Count(string tag) => Engine.Objects.Count(o => o.tag == tag);
		Console.WriteLine("player " + player.transform.position + ", ship angle " + Scenes.ship.eulerAngles.z.ToString("0.0"));
		Console.WriteLine("nebula alpha " + player.nebulosa.color.a.ToString("0.00") + ", thunder volume " + player.sonidoRayos.volume.ToString("0.00"));
		Console.WriteLine("platforms " + Count("obstaculo") + ", sheep " + Count("sheep") + ", stars " + Count("star") + ", shooting stars " + Count("shootingStar"));
		obstaculosAI o = Scenes.obstacles;
		Console.WriteLine("season platforms: " + (o._isNormalActive ? "normal" : o._isSweetActive ? "sweet" : "terror"));
		movimientoFondo f = Scenes.background;
		Console.WriteLine("backgrounds active: " + string.Join(" ", new[] { f._normalBackground, f._sweetBackground, f._terrorBackground }
			.Where(b => b.GetComponent<Animator>().GetBool("active")).Select(b => b.name)));
	}
}
