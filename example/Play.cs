// Start: plays mainScene on the engine stand-in, reading a move a line.
using System.Linq;
using UnityEngine;

public class Play
{
	/// <summary>
	/// The player object and its FlapScript are rebuilt on every Load, so tests read the current
	/// game through these two fields.
	/// </summary>
	public static GameObject player;
	public static FlapScript bird;

	public static void Main()
	{
		Load();
		string move;
		while ((move = System.Console.ReadLine()) != null)
		{
			System.Console.WriteLine(Move(move));
		}
	}

	/// <summary>
	/// Load clears levelToLoad first; otherwise the next Frame would see the old name and reload
	/// again. It then builds a fresh scene, a "pepper" asset and sprites named "0" to "9" under
	/// matching keys, and sends Start only once the whole player is assembled.
	/// </summary>
	public static void Load()
	{
		Application.levelToLoad = null;
		Object.scene.Clear();
		var pepper = new GameObject();
		pepper.AddComponent<CountScore>();
		pepper.AddComponent<Collider2D>();
		Resources.assets["pepper"] = pepper;
		for (int digit = 0; digit < 10; digit++)
		{
			Resources.assets[digit + ""] = new Sprite { name = digit + "" };
		}
		player = new GameObject();
		player.AddComponent<Animator>();
		player.AddComponent<Rigidbody2D>();
		// Screen reads these three sources by index as flap, hit and point, so adding another
		// AudioSource earlier would shift those names.
		for (int i = 0; i < 3; i++)
		{
			player.AddComponent<AudioSource>();
		}
		bird = player.AddComponent<FlapScript>();
		// Each public GameObject field of FlapScript gets its own display object with a
		// SpriteRenderer, so Screen can test active and read sprite names without null checks.
		foreach (var field in typeof(FlapScript).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			var shown = new GameObject();
			shown.AddComponent<SpriteRenderer>();
			field.SetValue(bird, shown);
		}
		bird.scoreDisplay.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("0");
		player.SendMessage("Start");
	}

	public static string Move(string move)
	{
		// Anything that is not a number parses to 0 frames, so "c", "p" and "x" run none here;
		// "111" runs 111 plain frames before the screen is built.
		int.TryParse(move, out int frames);
		for (int i = 0; i < frames; i++)
		{
			Frame(false);
		}
		if (move == "c")
		{
			Frame(true);
		}
		if (move == "p")
		{
			// Only the first pepper in the scene with an enabled collider gets the trigger; with
			// none, nothing is sent.
			Object.scene.FirstOrDefault(p => p.GetComponent<Collider2D>().enabled)?.SendMessage("OnTriggerEnter2D");
		}
		if (move == "x")
		{
			player.SendMessage("OnCollisionEnter2D", new Collision2D());
		}
		return Screen();
	}

	static void Frame(bool click)
	{
		Input.mouseButtonDown = click;
		// Each frame adds 1/60 s, so a move of "60" advances one second.
		Time.time += 1f / 60;
		player.SendMessage("Update");
		// A level load asked for during Update takes effect right after it, within the same frame.
		if (Application.levelToLoad != null)
		{
			Load();
		}
	}

	static string Screen()
	{
		var screen = (bird.title.active ? "title  " : "") + "bird " + player.GetComponent<Animator>().state;
		foreach (var pepper in Object.scene)
		{
			// The x value is shown with at most two decimals, such as 0.9 or 12, while y uses the
			// default format.
			screen += "  pepper " + pepper.transform.position.x.ToString("0.##") + " " + pepper.transform.position.y;
		}
		screen += "  score " + (bird.scoreDisplayTens.active ? Digit(bird.scoreDisplayTens) : "") + Digit(bird.scoreDisplay) + (bird.gameOver.active ? "  GAME OVER" : "");
		var sounds = player.GetComponents<AudioSource>();
		for (int i = 0; i < 3; i++)
		{
			if (sounds[i].played)
			{
				screen += "  sound " + "flap hit point".Split()[i];
			}
			// The played flags are cleared once read, so each sound is reported only for the move
			// that played it.
			sounds[i].played = false;
		}
		return screen;
	}

	static string Digit(GameObject shown) => shown.GetComponent<SpriteRenderer>().sprite.name;
}
