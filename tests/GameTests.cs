/*
 * Tests the game scene by sending text commands through the Play base (hits, waits, touches,
 * tilts, calls and network switches) and then reading the player's Rigidbody2D, the numbered
 * platforms, the on-screen texts and the saved Profile. The constructor moves from the menu into
 * the game, so each test starts a fresh run on a fresh save. Platforms are found by their number
 * as object name, and Kind tells their type from the first child collider. Climb and Generate move
 * the level on: Climb by landing high up, and Generate by calling the Generator's private timed
 * methods through reflection until their object appears.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class GameTests : Play {
	public GameTests() {
		// The base constructor has already started the program at the menu, so this call loads the
		// game scene before any test body runs.
		Do("call Menu.Play");
	}

	static GameObject Player => GameObject.Find("Player");
	static Vector2 Velocity => Player.GetComponent<Rigidbody2D>().velocity;
	static GameObject Camera => GameObject.Find("Main Camera");
	/// <summary>
	/// Each platform object is named by its number, so Platform(50) finds the object named "50".
	/// </summary>
	static Platforms Platform(int number) => GameObject.Find(number.ToString()).GetComponent<Platforms>();

	// The platform's kind by its collider: Jumper, Moving, Faller, Spikes or Pad.
	static string Kind(int number) {
		var collider = Platform(number).GetComponentsInChildren<Collider2D>()[0];
		// A collider whose parent's first child is named "Moveble" counts as Moving whatever its
		// own name; any other collider's name is taken as the kind.
		return collider.transform.parent.GetChild(0).name == "Moveble" ? "Moving" : collider.name;
	}

	/// <summary>
	/// Checks 250 numbers starting at from, e.g. First("Faller", 101) tries 101 to 350; if none
	/// match, Enumerable.First throws and the test fails there.
	/// </summary>
	static int First(string kind, int from = 1) => Enumerable.Range(from, 250).First(n => Kind(n) == kind);

	// Lands on platforms high enough for the generator to add four more batches.
	static void Climb() {
		// Each 0.05 s wait is three frames at 1/60 s, which gives the generator time to respond to
		// a landing before the next hit.
		foreach (int n in new[] { 25, 50, 75, 100 }) Do("hit " + n, "wait 0.05");
	}

	// Calls a generator's timed method until it has made what it makes now and then.
	static void Generate(string method, string made) {
		var generator = Camera.GetComponent<Generator>();
		// The cap of 200 calls ends the loop even if the object never appears; the caller's later
		// Shown or hit then fails.
		for (int i = 0; i < 200 && !Shown(made); i++)
			typeof(Generator).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(generator, null);
	}

	/// <summary>
	/// Gathers the floating texts such as "COOL!", "WOW!" and "PERFECT" that the other tests look
	/// for.
	/// </summary>
	static string[] Cool => Object.FindObjectsOfType<TextMesh>().Select(t => t.text).ToArray();

	[Fact]
	public void Generation_makes_themed_walls_shrinking_platforms_coins_and_boosters() {
		// Theme 0 is set to 1 and theme 3 to 2 before Restart rebuilds the level, so the walls are
		// expected to use "wall 3".
		Saved.setThemes(0, 1);
		Saved.setThemes(3, 2);
		Do("call GameInterface.Restart");
		Assert.Equal("wall 3", GameObject.Find("WallPart").GetComponent<SpriteRenderer>().sprite.name);
		// Sizes shrink with height: platform 0 is 9 wide, 50 is 7, and 100 is 6 once the player
		// has landed on 25.
		Assert.Equal(new[] { 9, 7 }, new[] { Platform(0).size, Platform(50).size });
		Assert.False(Shown("51"));
		Do("hit 25", "wait 0.05");
		Assert.Equal(6, Platform(100).size);
		Generate("RandomGenerateCoin", "Coin(Clone)");
		Generate("GeneratParticles", "Particl(Clone)");
		Assert.True(Shown("Coin(Clone)") && Shown("Particl(Clone)"));

		// The search starts at 26 so it finds a Moving platform that was made before any climbing.
		var moving = Platform(First("Moving", 26)).transform;
		Do("hit " + moving.name);
		float x = moving.position.x;
		Do("wait 0.5");
		Assert.NotEqual(x, moving.position.x);
	}

	[Fact]
	public void Generator_draws_platform_kinds_by_size() {
		Climb();
		Assert.Equal("Jumper", Kind(0));
		Assert.Equal(0, Platform(0).transform.position.y);
		// Maps each platform size over numbers 1 to 250 to its distinct kinds, sorted, so the
		// asserts can check which kinds each size band may hold.
		var kinds = Enumerable.Range(1, 250).GroupBy(n => Platform(n).size, Kind).ToDictionary(g => g.Key, g => g.Distinct().OrderBy(k => k).ToArray());
		Assert.Equal(new[] { "Jumper", "Moving", "Pad" }, kinds[7].Union(kinds[6]).OrderBy(k => k));
		Assert.Equal(new[] { "Faller", "Jumper", "Moving", "Pad" }, kinds[5].Union(kinds[4]).OrderBy(k => k));
		Assert.Contains("Spikes", kinds[3]);
	}

	[Fact]
	public void Control_input_pushes_sideways_and_contacts_throw_up() {
		Do("hit 0", "touch 400", "wait 0.3");
		Assert.True(Velocity.x > 4);
		Do("touch 10", "wait 0.6");
		Assert.True(Velocity.x < -4);
		Saved.setTypeInput(1);
		Do("release", "tilt 0.5", "wait 0.6");
		Assert.True(Velocity.x > 4);
		Do("tilt -0.5", "wait 0.3", "tilt 0");

		Do("hit 0");
		// One frame of gravity, 9.81 / 60 ≈ 0.1635, is added back, so a jumper must launch at 10
		// and a pad at 11, to two decimal places.
		Assert.Equal(10, Velocity.y + 1 / 60f * 9.81f, 2);
		Do("hit " + First("Pad"));
		Assert.Equal(11, Velocity.y + 1 / 60f * 9.81f, 2);
		Climb();
		// Searching from 101 needs the platforms that Climb has just generated.
		var faller = Platform(First("Faller", 101));
		float y = faller.transform.position.y;
		Do("hit " + faller.name);
		Assert.True(Velocity.y > 9);
		Do("wait 1");
		Assert.True(faller.transform.position.y < y - 2);
	}

	[Fact]
	public void Movement_ignores_contacts_while_restarting_and_caps_boosts() {
		// Right after Restart a contact must not throw the player up, so the velocity stays
		// downward.
		Player.GetComponent<Movement>().Restart();
		Do("hit 0");
		Assert.True(Velocity.y < 0);
		Do("wait 1");
		// At a set upward speed of 21, the booster must leave only one frame of gravity, 21 −
		// 0.1635 ≈ 20.84, so the boost adds nothing at that speed.
		Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 21);
		Generate("GeneratParticles", "Particl(Clone)");
		Do("hit Particl(Clone)");
		Assert.Equal(21 - 1 / 60f * 9.81f, Velocity.y, 2);
		Assert.Contains("WOW!", Cool);
		Player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, -1);
		Do("wait 0.05");
		// The body may rotate after the boost; after three frames falling it must be back to
		// FreezeRotation.
		Assert.Equal(RigidbodyConstraints2D.FreezeRotation, Player.GetComponent<Rigidbody2D>().constraints);
	}

	[Fact]
	public void Score_climbs_and_every_50_is_perfect() {
		int jumper = First("Jumper", 5);
		Do("hit " + jumper);
		Assert.Equal(jumper.ToString(), Text("Counter"));
		float y = Camera.transform.position.y;
		Do("wait 2");
		// With no further input, the camera must rise more than 1.5 units within 2 s.
		Assert.True(Camera.transform.position.y > y + 1.5);
		Do("hit 25", "wait 0.05");
		// The jumper landed on is at or above 50, which must show PERFECT and raise the camera
		// speed and the strong jump.
		int high = First("Jumper", 50);
		Do("hit " + high, "wait 0.05");
		Assert.Equal(high.ToString(), Text("Counter"));
		Assert.Contains("PERFECT", Cool);
		Assert.Equal(1.5f, Camera.GetComponent<Follow>().upspeed);
		Assert.Equal(11, Player.GetComponent<Movement>().strongjump);
	}

	[Fact]
	public void Pickups_add_a_coin_and_boost() {
		Generate("RandomGenerateCoin", "Coin(Clone)");
		Do("hit Coin(Clone)");
		Assert.Equal("1", Text("Coins"));
		Assert.Equal(1, Saved.getMoney());
		Assert.Equal(new[] { "COOL!" }, Cool);
		Do("wait 0.1");
		Assert.False(Shown("Coin(Clone)"));
		Generate("GeneratParticles", "Particl(Clone)");
		Do("hit 0", "hit Particl(Clone)");
		// Two frames of gravity, 2 × 9.81 / 60 ≈ 0.327, are added back, so the booster taken after
		// a jumper must give 11.
		Assert.Equal(11, Velocity.y + 2 / 60f * 9.81f, 2);
		// At this normal speed the booster shows no WOW!, unlike the run above at 21.
		Assert.DoesNotContain("WOW!", Cool);
	}

	[Fact]
	public void Failure_shows_the_fail_screen_saves_and_reports_a_new_best() {
		// Passing through the leaderboard first lets the new best be reported to it after the
		// failure.
		Do("call GameInterface.Home", "call Menu.ShowLeaderbord", "call Menu.Play");
		Climb();
		Do("hit " + First("Jumper", 101));
		string score = Text("Counter");
		Do("hit " + First("Spikes", 201));
		Assert.False(Shown("Player"));
		Assert.Contains("audio: play fail", Printed());
		Do("wait 0.2");
		Assert.Equal("Score: " + score, Text("Score"));
		// The fresh save had no best, so the fail screen shows 0 and the NewBest mark.
		Assert.Equal("Best Score: 0", Text("BestScore"));
		Assert.True(Shown("NewBest"));
		Assert.Equal(score, Saved.getScore().ToString());
		Do("call GameInterface.Home", "call Menu.ShowLeaderbord");
		Assert.Contains("YOUR_LEADERBOARD_ID: " + score, Printed());

		// Three seconds with no input end the next run, and its fail screen must now read the
		// saved best and show no NewBest.
		Do("call Menu.Play", "wait 3");
		Assert.Equal("Best Score: " + score, Text("BestScore"));
		Assert.False(Shown("NewBest"));
	}

	[Fact]
	public void Third_failure_offers_to_continue_and_continuing_is_briefly_untouchable() {
		// With two failures already saved, the run that ends after the 3 s wait is the third.
		Saved.setFailures(2);
		Do("wait 3");
		Assert.True(Shown("ContinueOffer"));
		Assert.False(Shown("FailScreen"));
		Do("call GameInterface.RestartAfterAdvs");
		Assert.True(Shown("Player"));
		// The continued player is placed at the camera's height, to one decimal place.
		Assert.Equal(Camera.transform.position.y, Player.transform.position.y, 1);
		// A contact made just after continuing must not score; one second later a jumper must.
		Do("hit 1");
		Assert.Equal("0", Text("Counter"));
		Do("wait 1", "hit " + First("Jumper"));
		Assert.NotEqual("0", Text("Counter"));
	}

	[Fact]
	public void Pause_Restart_Home_and_the_game_panels() {
		Do("call GameInterface.Paused");
		// With timeScale 0 each frame's deltaTime is 0, so the player must not move during the
		// wait.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Shown("Pause"));
		var y = Player.transform.position.y;
		Do("wait 1");
		Assert.Equal(y, Player.transform.position.y);
		Do("call GameInterface.Paused false");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Shown("Pause"));

		Do("call GameInterface.ShowSetting");
		Assert.True(Shown("Settings"));
		Assert.Equal("settings active 0", Sprite("SettingsButton"));
		Do("call GameInterface.ShowADVS");
		// With no network, the ads panel must stay closed; "net on" lets it open.
		Assert.False(Shown("Ads"));
		Do("net on", "call GameInterface.ShowADVS");
		Assert.True(Shown("Ads"));

		Do("call GameInterface.Restart");
		Assert.Contains("analytics: Replay {Replay: Replay}", Printed());
		Assert.False(Shown("Ads"));
		Do("call GameInterface.Home");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void Coins_best_score_and_choices_last_between_runs() {
		Saved.setMoney(20);
		Generate("RandomGenerateCoin", "Coin(Clone)");
		int jumper = First("Jumper", 5);
		Do("hit Coin(Clone)", "hit " + jumper, "wait 4", "call GameInterface.Home");
		Do("call Menu.ShowShop", "call Shop.ChooseScin 1", "press BuyButton", "press BuyButton");
		PlayerPrefs.path = PlayerPrefs.path;
		// Starting again reads the same PlayerPrefs file, so the menu must show what the run and
		// the shop saved.
		Program.Start();
		Assert.Equal("Best score: " + jumper, Text("Bestscore"));
		// 20 coins plus the one picked up make 21, and the skin bought leaves 11; the second press
		// selects it, stored as 2.
		Assert.Equal("11", Text("Coin"));
		Assert.Equal(2, Saved.getSkin(1));
	}
}
