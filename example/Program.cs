/*
 * The host's part: a console program that registers the game's scenes by index, builds each one in
 * code with the objects, components and field values that the scripts look up, runs the engine
 * stand-in's frames and reads typed commands, one a line:
 *   click NAME, tap, wait SECONDS, move NAME X Y, close, show
 * It ends at the end of input or when the game quits.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each name is used twice: as the name of a public AudioClip field of GameController, set by
	/// reflection in Game, and in upper case as a shop carousel item. Its index sets the shop
	/// price, (i + 1) * 100, so "cat" costs 100 and "whale" 1500.
	/// </summary>
	static readonly string[] Animals =
		{ "cat", "crab", "croco", "dolphin", "duck", "frog", "koala", "ninja", "octopus", "penguin", "pig", "platypus", "puffer", "snail", "whale" };

	/// <summary>
	/// The loop checks Engine.quit before it reads each line, so it stops after a script quits the
	/// game, or at the end of input when ReadLine returns null.
	/// </summary>
	public static void Main()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
			Run(line);
	}

	public static void Start()
	{
		// Index 1 is left out. Scenes 2 and 6 build the same plain game and scene 5 builds the
		// medium one; the menu's mode buttons load 2, 5 and 6.
		Engine.Scenes[0] = Menu;
		Engine.Scenes[2] = () => Game(false);
		Engine.Scenes[3] = Death;
		Engine.Scenes[4] = Shop;
		Engine.Scenes[5] = () => Game(true);
		Engine.Scenes[6] = () => Game(false);
		Engine.Start(0);
	}

	public static void Run(string line)
	{
		// Empty entries are removed, so repeated spaces give no empty words. A blank line gives no
		// words at all, FirstOrDefault returns null, and the null case does nothing.
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault())
		{
			// The when guards send a command with the wrong number of words to the default case,
			// which prints the help. One frame runs after the click so that its deferred effects,
			// such as a level load or a destroy, take place.
			case "click" when words.Length == 2:
				if (!Engine.Click(words[1]))
					Engine.Print("no object " + words[1]);
				Engine.Frame();
				break;
			case "tap":
				// Engine.Tap runs its own frame, so no frame is run here.
				Engine.Tap();
				break;
			case "wait" when words.Length == 2:
				// The frame count is round(seconds / Step). For example, "wait 1" gives 1 / 0.0125
				// = 80 frames and "wait 0.02" gives round(1.6) = 2. An unparseable or negative
				// time gives zero or fewer, so no frame runs. The loop stops early if a frame
				// quits the game.
				for (int i = (int)Math.Round(Number(words[1]) / Engine.Step); i > 0 && !Engine.quit; i--)
					Engine.Frame();
				break;
			case "move" when words.Length == 4:
				Move(words[1], Number(words[2]), Number(words[3]));
				Engine.Frame();
				break;
			case "close":
				Engine.CloseAd();
				Engine.Frame();
				break;
			case "show":
				Show();
				break;
			case null:
				break;
			default:
				Engine.Print("commands: click NAME, tap, wait SECONDS, move NAME X Y, close, show");
				break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on any system locale. A word that does not
	/// parse counts as 0.
	/// </summary>
	static float Number(string word) => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var n) ? n : 0;

	// As dragging the carousel does: the object's topmost parent moves, so that the object lands there.
	static void Move(string name, float x, float y)
	{
		var moved = GameObject.Find(name)?.transform;
		if (moved == null)
		{
			Engine.Print("no object " + name);
			return;
		}
		var root = moved;
		// This climbs to the object that has no parent.
		while (root.parent != null)
			root = root.parent;
		// The root shifts by the gap between the target and the object's place, and the position
		// setter moves every child by the same shift. The z value is kept, so only x and y change.
		// For example, an item at (2, 0) under a carousel at (0, 0), moved to (0, 0), shifts the
		// carousel by (-2, 0), and the item lands at (0, 0).
		root.position += new Vector3(x, y, moved.position.z) - moved.position;
	}

	static void Show()
	{
		Engine.Print($"scene {Engine.scene}, time {Engine.time:0.###} s");
		foreach (var go in Engine.objects)
		{
			var parts = new List<string> { go.name + " " + go.transform.position };
			if (go.GetComponent<UILabel>() is UILabel label)
				parts.Add($"label \"{label.text}\"" + (label.enabled ? "" : " hidden"));
			if (go.GetComponent<UISprite>() is UISprite sprite)
				parts.Add("sprite " + sprite.spriteName);
			if (go.GetComponent<UITexture>() is UITexture texture)
				parts.Add($"texture {texture.mainTexture?.name} color {texture.color}" + (texture.enabled ? "" : " hidden"));
			if (go.GetComponent<ParticleSystem>() is ParticleSystem particles)
				parts.Add(particles.enableEmission ? "emitting" : "not emitting");
			if (go.GetComponent<Animator>() is Animator animator)
				parts.Add("animation " + animator.state);
			if (go.GetComponent<Renderer>() is Renderer renderer)
				parts.Add("layer " + renderer.sortingLayerName);
			if (go.GetComponent<Camera>() is Camera camera)
				parts.Add($"rect {camera.rect} size {camera.orthographicSize:0.###}");
			Engine.Print("  " + string.Join(", ", parts));
		}
		// The preferences print in key order, because PlayerPrefs keeps them sorted.
		Engine.Print("prefs: " + string.Join(", ", PlayerPrefs.all.Select(p => p.Key + "=" + p.Value)));
	}

	/// <summary>
	/// The constructor already registers the object in the scene. The position given is a world
	/// position, and setting the parent leaves it unchanged.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
	{
		var go = new GameObject(name);
		go.transform.position = new Vector3(x, y, 0);
		go.transform.parent = parent;
		return go;
	}

	/// <summary>
	/// This returns only the component; its object is reached through gameObject.
	/// </summary>
	static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new() => Make(name, x, y).AddComponent<T>();

	static AudioClip Clip(string name) => new AudioClip { name = name };

	static void Label(string name, string text = "") => Add<UILabel>(name).text = text;

	/// <summary>
	/// Width and height are full sizes of a box centred on the object. Engine.Contacts counts two
	/// boxes as touching when the distance between their centres, doubled, is less than the sum of
	/// their sizes. It sends OnTriggerEnter if either box is a trigger, and OnCollisionEnter
	/// otherwise.
	/// </summary>
	static void Box(GameObject go, float width, float height, bool trigger)
	{
		var box = go.AddComponent<Collider>();
		box.size = new Vector3(width, height, 0);
		box.isTrigger = trigger;
	}

	static void ServiceButtons()
	{
		Add<rateGame>("rate");
		Add<showAchievements>("achievements");
		Add<showLeaderboards>("leaderboards");
		Add<exit>("exit");
	}

	static void Water()
	{
		var water = Make("water", 0, -0.9f);
		water.AddComponent<UITexture>();
		water.AddComponent<WaterController>();
	}

	static void Menu()
	{
		var audio = Make("audio");
		audio.AddComponent<AudioSource>();
		audio.AddComponent<SoundOnLoad>().sound = Clip("menu");
		// Each tuple gives the button name, the scene index its loader opens and the game mode
		// passed to the loader.
		foreach (var (name, level, mode) in new[] { ("easy", 2, 1), ("medium", 5, 2), ("ninja", 6, 3) })
		{
			var button = Make(name);
			var loader = button.AddComponent<modeLoader>();
			loader.levelIndex = level;
			loader.gameMode = mode;
			button.AddComponent<SoundClick>().audio = Clip("click");
		}
		ServiceButtons();
		Add<addMore>("more");
		Water();
	}

	static void Game(bool medium)
	{
		var controller = Make("controller");
		// Each enemy is built and then taken out of the scene by Enemy, so it serves only as a
		// template that the controller clones.
		var enemies = new[] { "enem1left", "enem2left", "enem1right", "enem2right" }.Select(name => Enemy(name, medium)).ToArray();
		if (medium)
		{
			var c = controller.AddComponent<GameControllerMed>();
			c.change = Clip("change");
			(c.enem1left, c.enem2left, c.enem1right, c.enem2right) = (enemies[0], enemies[1], enemies[2], enemies[3]);
		}
		else
		{
			var c = controller.AddComponent<GameController>();
			c.change = Clip("change");
			(c.enem1left, c.enem2left, c.enem1right, c.enem2right) = (enemies[0], enemies[1], enemies[2], enemies[3]);
			foreach (var animal in Animals)
				typeof(GameController).GetField(animal).SetValue(c, Clip(animal));
		}

		var player = Make("char");
		player.AddComponent<CharController>().death = Clip("death");
		player.AddComponent<UISprite>();
		// The player's box is a trigger, so its contact with an enemy box or a border box arrives
		// as OnTriggerEnter on both objects.
		Box(player, 0.1f, 0.1f, true);
		player.AddComponent<colliderTest>();
		foreach (var name in new[] { "upSub", "upMain", "downSub", "downMain" })
		{
			// The emitters are children of the player, so they move with it.
			var emitter = Make(name, 0, 0, player.transform);
			emitter.AddComponent<ParticleSystem>();
			emitter.AddComponent<stopEmiiting>();
		}

		Label("score", "0");
		Label("coins", "0");
		foreach (var name in new[] { "audio", "audioChar", "audioOb" })
			Add<AudioSource>(name);
		var splish = Make("splish");
		splish.AddComponent<Animator>();
		splish.AddComponent<Renderer>();
		splish.AddComponent<setForeground>();
		// The coins' heights depend on the mode: 0.5 and -0.3 in the plain game, 0.35 and -0.1 in
		// the medium one.
		Coin("coin1", medium ? 0.35f : 0.5f);
		Coin("coin2", medium ? -0.1f : -0.3f);
		if (medium)
		{
			Bumper("o1", 0.62f);
			Bumper("o2", -0.32f);
		}
		foreach (var (name, x) in new[] { ("borderLeft", -1f), ("borderRight", 1f) })
		{
			var border = Make(name, x);
			border.AddComponent<BorderController>();
			// The borders are 2 units tall at x = -1 and x = 1. They are not triggers, and they
			// are too far apart to touch each other.
			Box(border, 0.1f, 2, false);
		}
		Water();
	}

	static Transform Enemy(string name, bool medium)
	{
		var enemy = Make(name);
		if (medium)
			enemy.AddComponent<EnemControllerMed>();
		else
			enemy.AddComponent<EnemController>();
		// The first five letters become the sprite name, so "enem1left" shows "enem1".
		enemy.AddComponent<UISprite>().spriteName = name.Substring(0, 5);
		Box(enemy, 0.1f, 0.1f, false);
		// Because the enemy is removed from the scene here, Load sends it no Awake and Contacts
		// ignores it; only its clones take part.
		return Engine.Prefab(enemy).transform;
	}

	static void Coin(string name, float y)
	{
		var coin = Make(name, 0, y);
		coin.AddComponent<CoinController>().audio = Clip("coin");
		coin.AddComponent<UITexture>();
		coin.AddComponent<Animator>();
		Box(coin, 0.06f, 0.06f, true);
	}

	static void Bumper(string name, float y)
	{
		var bumper = Make(name, 0, y);
		bumper.AddComponent<ObsController>().bounce = Clip("bounce");
		bumper.AddComponent<UISprite>().spriteName = "pong";
		Box(bumper, 0.3f, 0.06f, true);
	}

	static void Death()
	{
		Add<DeathScreenController>("controller");
		Add<UISprite>("char");
		Add<UITexture>("bg");
		Label("best");
		Label("score");
		Label("total");
		Add<Buttons>("start");
		Add<Buttons>("shop");
		Add<video>("video");
		ServiceButtons();
		Add<AudioSource>("audio");
	}

	static void Shop()
	{
		Label("actCoins");
		Label("name");
		Add<UITexture>("coin");
		Label("select", "select");
		var buy = Make("buy");
		buy.AddComponent<shopButton>();
		Make("price", 0, 0, buy.transform).AddComponent<UILabel>();
		var carousel = Make("carousel");
		for (int i = 0; i < Animals.Length; i++)
		{
			// The items sit one unit apart along x under the carousel. Moving one of them with
			// "move" therefore slides the whole row.
			var item = Make(Animals[i].ToUpper(), i, 0, carousel.transform).AddComponent<shopItem>();
			item.price = (i + 1) * 100;
			item.sound = Clip(Animals[i]);
		}
		Add<Buttons>("shopBack");
		Add<AudioSource>("audio");
		// This camera is added before the viewport's camera, so Camera.main, which returns the
		// first camera in the scene, finds it.
		Add<Camera>("Main Camera");
		var viewport = Add<Camera>("viewport").gameObject.AddComponent<UIViewport>();
		viewport.topLeft = Make("topLeft", -0.5f, 0.5f).transform;
		viewport.bottomRight = Make("bottomRight", 0.5f, -0.5f).transform;
	}
}
