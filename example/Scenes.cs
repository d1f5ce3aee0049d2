// The Unity player's part: builds the menu and game scenes in code, with the objects and fields that
// the scripts use, as Unity's scene files hold them. A scene's prefabs sit under one inactive object.
// Sprites and clips are blank placeholders named after what they show.
using System.Linq;
using System.Reflection;
using Analytics;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Engine builds a scene with loading set, so AddComponent and SetActive here send no Awake or
	/// OnEnable; Engine wakes the active behaviours once the build returns.
	/// </summary>
	public static void Register() {
		// Cleared first so a second Program.Start does not add the scenes twice; list order gives
		// the build index, Menu 0 and Game 1.
		Engine.scenes.Clear();
		Engine.scenes.Add(("Menu", Menu));
		Engine.scenes.Add(("Game", Game));
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true) {
		var go = new GameObject(name);
		// SetParent keeps the world position, and a new object starts at the origin, so a child
		// stays at world origin whatever its parent: under the Game camera at (0, 5, -10) that is
		// local (0, -5, 10).
		go.transform.SetParent(parent?.transform);
		go.SetActive(active);
		return go;
	}

	static Text Label(string name, GameObject parent, string text = "", bool active = true) {
		var label = Make(name, parent, active).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static Image Picture(string name, GameObject parent, string sprite = null, bool active = true) {
		var image = Make(name, parent, active).AddComponent<Image>();
		image.sprite = sprite == null ? null : new Sprite(sprite);
		return image;
	}

	/// <summary>
	/// Names run from "what 0" upward, so Sprites("skin", 32) gives "skin 0" to "skin 31".
	/// </summary>
	static Sprite[] Sprites(string what, int count) => Enumerable.Range(0, count).Select(i => new Sprite(what + " " + i)).ToArray();

	// Shop characters are named by their price.
	static GameObject[] Items(string what, int count, GameObject tab) =>
		Enumerable.Range(0, count).Select(i => Make(what == null ? (i * 10).ToString() : what + " " + i, tab)).ToArray();

	// Sprites that follow the chosen theme: an Image where gui, else a SpriteRenderer.
	static GameObject Themed(GameObject go, string what, bool gui) {
		var themed = go.AddComponent<Interface>();
		themed.gui = gui;
		themed.themes = Sprites(what, 6);
		if (gui) go.AddComponent<Image>().sprite = themed.themes[0];
		else go.AddComponent<SpriteRenderer>().sprite = themed.themes[0];
		return go;
	}

	// What each scene starts with: the main camera at that height, and the analytics object.
	static GameObject CameraAndAnalytics(float y) {
		// Each scene makes its own camera, since a level load destroys every root object not kept.
		var cam = Make("Main Camera");
		cam.AddComponent<Camera>();
		cam.transform.position = new Vector3(0, y, -10);
		var flurry = Make("LANRIDORFlurry2").AddComponent<LANRIDORFlurry2>();
		flurry.appType = AppType.FREE;
		// The field is private, so it is set by reflection; if it is renamed, GetField gives null
		// and this line throws.
		typeof(LANRIDORFlurry2).GetField("_androidGooglePlayApiKey", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(flurry, "YOUR_ANDROID_API_KEY");
		return cam;
	}

	static GameObject Settings(GameObject ui) {
		var panel = Make("Settings", ui, false);
		Themed(Make("SettingsBack", panel), "settings background", true);
		var setting = panel.AddComponent<Setting>();
		setting.music = Picture("Music", panel);
		setting.sound = Picture("Sound", panel);
		setting.input = Picture("Input", panel);
		setting.inputs = new[] { new Sprite("touch input"), new Sprite("tilt input") };
		return panel;
	}

	static void Menu() {
		CameraAndAnalytics(0);
		// An inactive root: no Start or Update reaches the objects under it and Find cannot see
		// them, but Instantiate copies each with its own active flag and no parent, so a clone is
		// live.
		var prefabs = Make("Prefabs", null, false);
		var ui = Make("Canvas");
		Themed(Make("Background", ui), "menu background", true);
		var menu = Make("Menu", ui).AddComponent<Menu>();
		menu.Bestscore = Label("Bestscore", ui);
		menu.Coin = Label("Coin", ui);
		menu.settings = Picture("SettingsButton", ui, "settings");
		menu.virals = Picture("ViralButton", ui, "viral");
		menu.shops = Picture("ShopButton", ui, "shop");
		menu.gifts = Picture("GiftIcon", ui, "gift");
		// The countdown label sits on the gift icon; Timer writes the same text here and to time_2
		// under the gift panel's Counter.
		menu.time = Label("Time", menu.gifts.gameObject);
		menu.normal_settings = menu.settings.sprite;
		menu.normal_viral = menu.virals.sprite;
		menu.normal_shop = menu.shops.sprite;
		menu.normal_gift = menu.gifts.sprite;
		menu.activ_settings = Sprites("settings active", 6);
		menu.activ_viral = Sprites("viral active", 6);
		menu.activ_shop = Sprites("shop active", 6);
		menu.activ_gift = Sprites("gift active", 6);
		menu.advs = Label("Ads", ui, "Watch an ad for coins", false).gameObject;
		menu.setting = Settings(ui);
		menu.viral = Make("Viral", ui, false);
		Themed(Make("ViralBack", menu.viral), "viral background", true);

		// One array of six tracks, 120 s each, goes to Music and to the shop's MusicPlayer, and
		// the gift's track names are taken from it, track 0 to track 5.
		var tracks = Enumerable.Range(0, 6).Select(i => new AudioClip("track " + i, 120)).ToArray();
		menu.Musicalit = Make("Musics", prefabs);
		menu.Musicalit.AddComponent<AudioSource>();
		var music = menu.Musicalit.AddComponent<Music>();
		music.musics = new[] { new Sprite("music off"), new Sprite("music on") };
		music.different_music = tracks;
		menu.Sound = Make("Sounds", prefabs);
		menu.Sound.AddComponent<AudioSource>();
		menu.Sound.AddComponent<Sounds>().sounds = new[] { new Sprite("sound off"), new Sprite("sound on") };
		// Timer's Start marks its own object kept, so a clone of this prefab, made with no parent,
		// survives the load into Game; only Engine.Reset removes it.
		menu.timaaa = Make("Timer", prefabs);
		menu.timaaa.AddComponent<Timer>();

		var shop = Make("Shop", ui, false);
		menu.shop = shop;
		var s = shop.AddComponent<Shop>();
		s.Characters = Make("CharTab", shop);
		s.Musics = Make("MusicTab", shop);
		s.Themes = Make("ThemeTab", shop);
		foreach (var tab in new[] { s.Characters, s.Musics, s.Themes }) Themed(Make(tab.name + "Back", tab), "shop background", true);
		// Thirty-two characters named by price in steps of ten: "0", "10", up to "310".
		s.chars = Items(null, 32, s.Characters);
		s.music = Items("Track", 6, s.Musics);
		s.themes = Items("Theme", 6, s.Themes);
		// In each pair the Chosen marker starts shown and the Picked one hidden.
		s.character_fields = new[] { Make("CharChosen", s.Characters), Make("CharPicked", s.Characters, false) };
		s.music_fields = new[] { Make("TrackChosen", s.Musics), Make("TrackPicked", s.Musics, false) };
		s.themes_field = new[] { Make("ThemeChosen", s.Themes), Make("ThemePicked", s.Themes, false) };
		s.Active = Sprites("tab active", 6);
		s.UnActive = Sprites("tab", 6);
		s.charButt = Picture("CharTabButton", shop);
		s.musButt = Picture("MusicTabButton", shop);
		s.themeButt = Picture("ThemeTabButton", shop);
		s.table = Make("PriceTable", shop);
		s.cost = Label("Cost", s.table);
		s.oplya = Label("State", shop).gameObject;
		// Press finds a button by object name among active objects, so press BuyButton works only
		// while the Shop panel is shown.
		s.buy_choose = Make("BuyButton", shop).AddComponent<Button>();
		s.Musics.AddComponent<AudioSource>();
		s.Musics.AddComponent<MusicPlayer>().muuusics = tracks;

		var gift = Make("Gift", ui, false);
		menu.random_gift = gift;
		var g = gift.AddComponent<GIFT>();
		Themed(Make("GiftBack", gift), "gift background", true);
		g.GUFT = Picture("Prize", gift);
		g.giftbutt = Make("GiftButton", gift).AddComponent<Button>();
		g.Caunter = Make("Counter", gift);
		menu.time_2 = Label("Time2", g.Caunter);
		g.skip = Label("SkipByAd", gift, "Watch an ad to open it now", false).gameObject;
		g.gifter = Label("TakeGift", gift, "Tap the gift").gameObject;
		g.forMus = Make("ForMus", gift, false);
		g.forMus_text = Label("TrackName", g.forMus);
		g.musTexts = tracks.Select(t => t.name).ToArray();
		g.skine = Sprites("skin", 32);
		g.theme = Sprites("theme", 6);
		// Three states: waiting, ready and the 10-coin prize; the prize picture starts on the
		// first.
		g.questigift = new[] { new Sprite("gift waiting"), new Sprite("gift ready"), new Sprite("10 coins") };
		g.GUFT.sprite = g.questigift[0];
		g.Reward = Make("Reward", prefabs);
	}

	// Platform prefabs: eight inactive size variants (2 to 9), each holding one collider.
	static GameObject Platform(string name, string collider, string tag, bool moving, GameObject prefabs) {
		var root = Make(name, prefabs);
		root.AddComponent<SpriteRenderer>();
		// Range(2, 8) yields 2 to 9, so sizes[0] is Size 2 and sizes[7] is Size 9.
		root.AddComponent<Platforms>().sizes = Enumerable.Range(2, 8).Select(size => {
			var variant = Make("Size " + size, root, false);
			// A moving variant also holds an empty Moveble child, ahead of the collider object.
			if (moving) Make("Moveble", variant);
			var solid = Make(collider, variant);
			// The tag goes on the collider's own object, not the root; Program's hit takes the
			// first active collider under an object.
			solid.tag = tag;
			solid.AddComponent<Collider2D>();
			return variant;
		}).ToArray();
		return root;
	}

	static GameObject Pickup(string name, GameObject prefabs) {
		var pickup = Make(name, prefabs);
		// Tagged with its own name, such as Coin, and made a trigger, so a hit sends
		// OnTriggerEnter2D instead of a landing.
		pickup.tag = name;
		pickup.AddComponent<SpriteRenderer>();
		pickup.AddComponent<Collider2D>().isTrigger = true;
		return pickup;
	}

	static GameObject Wall(string name, float x, GameObject prefabs) {
		var wall = Make(name, prefabs);
		// The wall part is placed after parenting, so x 5.5 or -5.5 and y 5 are relative to the
		// wall root at the origin.
		Themed(Make("WallPart", wall), "wall", false).transform.localPosition = new Vector3(x, 5, 0);
		return wall;
	}

	static void Game() {
		var cam = CameraAndAnalytics(5);
		var prefabs = Make("Prefabs", null, false);
		var player = Make("Player");
		player.transform.position = new Vector3(0, 1, 0);
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<Movement>().POOF = Make("Poof", prefabs);

		var generator = cam.AddComponent<Generator>();
		generator.wall_left = Wall("WallLeft", -5.5f, prefabs);
		generator.wall_right = Wall("WallRight", 5.5f, prefabs);
		// Five kinds by index: Plain and Moving share the Jumper collider and Platform tag and
		// differ only by the Moveble marker; Falling has Faller, Spiked the Spike tag and Pad the
		// UpWard tag.
		generator.Platforms = new[] {
			Platform("Plain", "Jumper", "Platform", false, prefabs),
			Platform("Moving", "Jumper", "Platform", true, prefabs),
			Platform("Falling", "Faller", "Platform", false, prefabs),
			Platform("Spiked", "Spikes", "Spike", false, prefabs),
			Platform("Pad", "Pad", "UpWard", false, prefabs),
		};
		generator.particl = Pickup("Particl", prefabs);
		generator.coin = Pickup("Coin", prefabs);
		generator.curves = new[] { new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0)) };
		cam.AddComponent<Follow>().target = player.transform;

		var game = cam.AddComponent<GameInterface>();
		Themed(Make("Background", cam), "game background", false);
		var ui = Make("Canvas");
		game.Player = player;
		game.counter = Label("Counter", ui);
		game.count_coin = Label("Coins", ui);
		game.settings = Picture("SettingsButton", ui, "settings");
		game.normal_settings = game.settings.sprite;
		game.activ_settings = Sprites("settings active", 6);
		game.setting = Settings(ui);
		game.dark = Picture("Dark", ui, "dark", false).gameObject;
		game.Pause = Label("Pause", ui, "PAUSED", false).gameObject;
		game.Failscreen = Make("FailScreen", ui, false);
		game.score_txt = Label("Score", game.Failscreen);
		game.bestscore = Label("BestScore", game.Failscreen);
		game.newbest = Label("NewBest", ui, "NEW BEST!", false).gameObject;
		game.Continue = Label("ContinueOffer", ui, "Watch an ad to continue?", false).gameObject;
		game.advs = Label("Ads", ui, "Watch an ad for coins", false).gameObject;
		game.adder = Label("AdBanner", ui, "ad banner", false).gameObject;
		// CoolText is a prefab, so Show lists its TextMesh only for clones.
		game.textcool = Make("CoolText", prefabs);
		game.textcool.AddComponent<TextMesh>();
		game.textcool.AddComponent<MeshRenderer>();
		game.textcool.AddComponent<SUPATEXT>();
		// hlop goes 0, 0.5, -0.5, 0.5, 0 at quarter steps from 0 to 1.
		game.hlop = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.25f, 0.5f), new Keyframe(0.5f, -0.5f), new Keyframe(0.75f, 0.5f), new Keyframe(1, 0));
	}
}
