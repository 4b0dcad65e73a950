// The start: does the engine's part. It builds the scene that is loaded, with the game's components
// wired as a scene would wire them, and plays the game from typed commands, one a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps the current scene's objects in three lists. roots holds the top-level objects that Load
/// destroys, and their children go with them. panels holds the objects that Status reports as open
/// while active. bricks holds those that Status reports as holes.
/// </summary>
public static class Host {
	/// <summary>
	/// Each simulated frame lasts 1/60 s, so "wait 0.1" runs six frames.
	/// </summary>
	const float Frame = 1 / 60f;
	static readonly List<GameObject> roots = new List<GameObject>();
	static readonly List<GameObject> panels = new List<GameObject>();
	static readonly List<GameObject> bricks = new List<GameObject>();

	static Host() {
		// This order fixes the scene indices used by Application.LoadLevel(int) and
		// Application.loadedLevel: StartMenu is 0, Maps 1, GamePlay 2.
		Application.scenes = new[] { "StartMenu", "Maps", "GamePlay" };
	}

	static void Main() {
		Load("StartMenu");
		Console.WriteLine(Status());
		// Reads lines until Application.Quit sets quitting or input ends. The quit check comes
		// first, so a quit stops the loop before another line is read.
		for (string line; !Application.quitting && (line = Console.ReadLine()) != null; ) {
			try { Console.WriteLine(Run(line)); }
			catch (Exception e) { Console.WriteLine("Error: " + (e.InnerException ?? e).Message); }
		}
	}

	// Runs one command and returns the status line.
	public static string Run(string line) {
		// Empty entries are removed, so repeated spaces do no harm and a blank line only reprints
		// the status.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return Status();
		switch (w[0]) {
			// Runs one frame with the named key down. An unknown key name makes Enum.Parse throw.
			case "key": Engine.Step(Frame, Enum.Parse<KeyCode>(w[1])); break;
			// The stick object sits at the origin with radius 1, so "drag 1 0" gives it input (1,
			// 0).
			case "drag": Named("Joystick")?.GetComponent<IDragHandler>().OnDrag(new PointerEventData { position = new Vector2(Number(w[1]), Number(w[2])) }); break;
			case "release": Named("Joystick")?.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData()); break;
			case "level": Levelmanager.OnLevelCLick1(int.Parse(w[1])); break;
			// Rounds seconds to whole frames: 0.02 s is 1.2 frames and runs one, 0.5 s runs 30,
			// and zero runs none.
			case "wait": for (int i = (int)Math.Round(Number(w[1]) / Frame); i > 0; i--) Engine.Step(Frame); break;
			case "enter": case "stay": case "exit": case "hit":
				GameObject a = Named(w[1]), b = Named(w[2]);
				// Both objects get the message, as each side of a contact does. Nothing is sent if
				// either name is not found.
				if (a != null && b != null) { Contact(w[0], a, b); Contact(w[0], b, a); }
				break;
			default:
				if (w.Length < 2) Console.WriteLine("unknown command: " + w[0]);
				else Named(w[0])?.SendMessage(w[1], w.Length > 2 ? w[2] : null);
				break;
		}
		// A scene requested during the command is built now, so the returned status already names
		// it.
		if (Application.levelToLoad != null) Load(Application.levelToLoad);
		return Status();
	}

	/// <summary>
	/// Uses the invariant culture, so "0.5" parses the same under any system locale.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	/// <summary>
	/// An unknown name is printed and gives null, which every caller guards against with ?. or a
	/// null check.
	/// </summary>
	static GameObject Named(string name) {
		GameObject g = GameObject.Find(name);
		if (g == null) Console.WriteLine("unknown object: " + name);
		return g;
	}

	// What the physics sends to one of two objects in contact.
	static void Contact(string kind, GameObject self, GameObject other) {
		// A hit stands for a collision: Enter and Stay both arrive with the same Collision2D,
		// which names the other object.
		if (kind == "hit") {
			var c = new Collision2D { gameObject = other };
			self.SendMessage("OnCollisionEnter2D", c);
			self.SendMessage("OnCollisionStay2D", c);
		}
		else self.SendMessage(kind == "enter" ? "OnTriggerEnter2D" : kind == "stay" ? "OnTriggerStay2D" : "OnTriggerExit2D", other.GetComponent<Collider2D>());
	}

	/// <summary>
	/// Hero, gold and level show "-" when the object is absent or inactive, because Find skips
	/// inactive objects. The holes are the bricks whose SpriteRenderer is on, since Brick builds
	/// them with it off.
	/// </summary>
	public static string Status() {
		GameObject hero = GameObject.Find("Hero"), gold = GameObject.Find("Gold"), lv = GameObject.Find("LevelText");
		return string.Format(CultureInfo.InvariantCulture, "scene {0} | timeScale {1} | panels [{2}] | hero {3} | gold {4} | level {5} | holes [{6}]",
			Application.loadedLevelName, Time.timeScale, string.Join(" ", panels.Where(p => p.activeSelf).Select(p => p.name)),
			hero == null ? "-" : string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", hero.transform.position.x, hero.transform.position.y),
			gold?.GetComponent<Text>().text ?? "-", lv?.GetComponent<Text>().text ?? "-",
			string.Join(" ", bricks.Where(b => b.GetComponent<SpriteRenderer>().enabled).Select(b => b.name)));
	}

	/// <summary>
	/// The active flag is set before parenting. Only parentless objects join roots, so a child is
	/// removed when its parent is destroyed.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true) {
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		if (parent == null) roots.Add(g);
		else g.transform.SetParent(parent);
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>
	/// Panels start closed and are recorded so that Status can list the open ones.
	/// </summary>
	static GameObject Panel(string name) {
		GameObject p = Make(name, active: false);
		panels.Add(p);
		return p;
	}

	static AudioSource Music() {
		var music = Make("Music").AddComponent<AudioSource>();
		music.Play();
		return music;
	}

	/// <summary>
	/// The x and y size apply only to a box. A circle keeps its default radius of 0.5 unless the
	/// caller sets it, as the hero's caller does.
	/// </summary>
	static T Collider<T>(GameObject g, float x, float y, bool trigger) where T : Collider2D, new() {
		T c = g.AddComponent<T>();
		c.isTrigger = trigger;
		if (c is BoxCollider2D box) box.size = new Vector2(x, y);
		return c;
	}

	// A brick whose pivot is its bottom left corner, 0.6 a side, as the tile maps have them.
	static void Brick(Transform map, string name, int column, int row) {
		// The brick sits at the origin of a Cell placed at (0.6 × column, 0.6 × row), so Brick3
		// has its Cell at (1.8, 0).
		GameObject b = Make(name, Make("Cell", map, 0.6f * column, 0.6f * row).transform, tag: "go");
		bricks.Add(b);
		b.AddComponent<BoxCollider2D>();
		b.AddComponent<EdgeCollider2D>();
		var shape = b.AddComponent<PolygonCollider2D>();
		// With this offset the points span x 0 to 0.6 and y 0 to 0.6 from the pivot, so Brick3's
		// polygon covers x 1.8–2.4, y 0–0.6.
		shape.offset = new Vector2(0, 0.6f);
		shape.points = new[] { new Vector2(0, 0), new Vector2(0.6f, 0), new Vector2(0.6f, -0.6f), new Vector2(0, -0.6f) };
		b.AddComponent<Animator>();
		b.AddComponent<SpriteRenderer>().enabled = false;
		Make("Mesh", b.transform).AddComponent<MeshRenderer>();
		b.AddComponent<PlatformBox>();
	}

	// Drops the old scene's objects, builds the new one and runs its first frame.
	public static void Load(string scene) {
		// Only roots are destroyed here, and the stub's Destroy takes their children with them, so
		// maps, probes and bricks all go.
		roots.ForEach(GameObject.Destroy);
		roots.Clear();
		panels.Clear();
		bricks.Clear();
		// Cleared so that Run does not load this scene again.
		Application.levelToLoad = null;
		Application.loadedLevelName = scene;
		Make("Main Camera").AddComponent<Camera>();
		if (scene == "StartMenu") {
			var menu = Make("StartMenu").AddComponent<StartMenuControls>();
			menu.a_music = Music();
			menu.a_sound = Make("Sound").AddComponent<AudioSource>();
			menu.p_menu = Make("Menu");
			menu.p_menu.AddComponent<Animator>();
			menu.p_loadding = Panel("Loading");
			menu.load = Make("LoadBar", menu.p_loadding.transform).AddComponent<Image>();
			menu.p_Setting = Panel("Setting");
			menu.s_music = Make("SliderMusic", menu.p_Setting.transform).AddComponent<Slider>();
			menu.s_sound = Make("SliderSound", menu.p_Setting.transform).AddComponent<Slider>();
			menu.p_ExitGame = Panel("ExitGame");
		}
		if (scene == "Maps") {
			var view = Make("ScollView").AddComponent<ScollView>();
			view.viewLv = Make("ScrollRect").AddComponent<ScrollRect>();
			view.a_music = Music();
			view.a_sound = Make("Sound").AddComponent<AudioSource>();
			Make("ImportMarker").AddComponent<Tiled2Unity.ImportBehaviour>().ImportName = "Map";
		}
		if (scene == "GamePlay") {
			var ui = Make("UiInGame").AddComponent<UiInGameCtrols>();
			ui.music = Music();
			ui.sound = Make("Sound").AddComponent<AudioSource>();
			ui.txt = Make("LevelText").AddComponent<Text>();
			ui.pn_Pause = Panel("Pause");
			// The fifty maps are built inactive. Objects under a map are found by Find and receive
			// frames only while that map is active.
			ui.list50map = Enumerable.Range(1, 50).Select(i => Make("Map" + i, active: false)).ToArray();
			// Level n picks Map n, with level 1 when no level is saved. A saved level outside 1–50
			// makes this index out of range.
			Transform map = ui.list50map[PlayerPrefs.GetInt(FileMangager.KEY_CURRENT_LEVEL, 1) - 1].transform;
			// A floor of eight bricks, a wall at its left end, a ladder, a bar and the sky above them.
			for (int i = 0; i < 8; i++) Brick(map, "Brick" + i, i, 0);
			// Column 0, row 1 places the wall at x 0–0.6, y 0.6–1.2, on the floor's left end.
			Brick(map, "Wall", 0, 1);
			GameObject ladder = Make("Ladder", map, 3.0f, 1.8f, "cauthang");
			// The box centre is (3.3, 1.2), so the ladder spans x 3.0–3.6 and y 0.6–1.8.
			Collider<BoxCollider2D>(ladder, 0.6f, 1.2f, true).offset = new Vector2(0.3f, -0.6f);
			ladder.AddComponent<EdgeCollider2D>();
			ladder.AddComponent<cauthangset>();
			// The bar spans x 3.6–4.8, y 1.2–1.8. The sky spans x 0–4.8, y 1.8–2.4, directly above
			// the ladder's top.
			Collider<BoxCollider2D>(Make("Bar", map, 4.2f, 1.5f, "thanhngang"), 1.2f, 0.6f, true);
			Collider<BoxCollider2D>(Make("Sky", map, 2.4f, 2.1f, "bg"), 4.8f, 0.6f, true);
			// Places ten trigger coins at y 3.0, from x 0.6 to 6.0.
			for (int i = 1; i <= 10; i++) Collider<CircleCollider2D>(Make("Coin" + i, map, 0.6f * i, 3.0f, "Coins"), 0, 0, true);
			GameObject enemy = Make("Enemy", map, 4.5f, 0.9f, "Cret");
			enemy.AddComponent<Animator>();
			Collider<CircleCollider2D>(enemy, 0, 0, false);
			enemy.AddComponent<AstarAI>();
			enemy.AddComponent<emeny>();
			GameObject hero = Make("Hero", map, 1.5f, 0.9f, "Player");
			hero.transform.localScale = new Vector3(0.4614076f, 0.4614076f, 0);
			hero.AddComponent<Animator>();
			hero.AddComponent<Rigidbody2D>();
			Collider<CircleCollider2D>(hero, 0, 0, false).radius = 0.3f;
			var p = hero.AddComponent<player>();
			p.speed = 4;
			// Probes: left mid, top, bottom; right mid, top, bottom; mid top; mid bottom.
			float[] px = { -0.45f, -0.45f, -0.45f, 0.45f, 0.45f, 0.45f, 0, 0 }, py = { 0, 0.25f, -0.45f, 0, 0.25f, -0.45f, 0.45f, -0.45f };
			// Because the stub's position ignores the hero's scale, each probe sits a full 0.45
			// from the hero. From (1.5, 0.9), probe 0 is at (1.05, 0.9) and probe 7 is at (1.5,
			// 0.45), inside Brick2.
			p.lsPoint = Enumerable.Range(0, 8).Select(i => Make("Point" + i, hero.transform, px[i], py[i])).ToArray();
			p.gold = Make("Gold").AddComponent<Text>();
			p.panel = Panel("Panel");
			p.panel_Gover = Panel("GameOver");
			p.panel_Win = Panel("Win");
			Make("Joystick").AddComponent<JoyStickControls>();
			Make("CoinManager").AddComponent<CoinManager>();
		}
		// This first frame runs Awake and Start on the new objects, so the scene is ready before
		// any command arrives.
		Engine.Step(Frame);
	}
}
