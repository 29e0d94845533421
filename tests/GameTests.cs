/*
 * Drives the example's scenes through the engine stand-in as the host does (typed clicks, taps,
 * moves and game time), each test from empty PlayerPrefs, a fixed seed and no ads but those it
 * gives.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Collects everything the game writes to Console, so tests can assert on tagged lines such as
	/// "[sound] audio: click". The writer is per test because xUnit builds a new class instance for
	/// each test.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// Runs before every test. It points PlayerPrefs at a fresh temp file so saved values never
	/// carry over from another test. It turns off all three ad sources and fixes the random seed so
	/// spawns and voice picks repeat. It also sends console output into printed.
	/// </summary>
	public GameTests()
	{
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		AdMobAndroid.hasAd = CBExternal.hasAd = UnityAdsHelper.hasAd = false;
		UnityEngine.Random.seed = 1;
		Console.SetOut(printed);
	}

	string Printed => printed.ToString();

	/// <summary>
	/// Counts occurrences of the literal text in all output so far. Regex.Escape makes characters
	/// such as the brackets in "[sound]" match as plain text instead of forming a character class.
	/// </summary>
	int Count(string text) => Regex.Matches(Printed, Regex.Escape(text)).Count;

	/// <summary>
	/// Boots the program at its first scene, where the mode buttons and exit are clicked. Any other
	/// scene is loaded afterwards with Engine.Start, so scene 0 is only started once.
	/// </summary>
	static void Start(int scene = 0)
	{
		Program.Start();
		if (scene != 0)
			Engine.Start(scene);
	}

	/// <summary>
	/// Hands each host command to the program in order, for example "wait 0.1", "click buy", "tap"
	/// or "close".
	/// </summary>
	static void Run(params string[] lines)
	{
		foreach (var line in lines)
			Program.Run(line);
	}

	static GameObject Find(string name) => GameObject.Find(name);

	static Vector3 At(string name) => Find(name).transform.position;

	static UILabel Label(string name) => Find(name).GetComponent<UILabel>();

	static string Sprite(string name) => Find(name).GetComponent<UISprite>().spriteName;

	static bool Emitting(string name) => Find(name).GetComponent<ParticleSystem>().enableEmission;

	/// <summary>
	/// Reads the char's vertical direction flag, which taps, bumpers and the top and bottom limits
	/// flip.
	/// </summary>
	static bool Up => Find("char").GetComponent<CharController>().up;

	/// <summary>
	/// Returns the first live object whose name starts with "enem". First throws when none exists,
	/// so callers must wait for a spawn first.
	/// </summary>
	static GameObject Enemy => Engine.objects.First(o => o.name.StartsWith("enem"));

	/// <summary>
	/// Formats the coordinates with invariant culture, so the command always uses a dot as its
	/// decimal separator whatever the machine culture is.
	/// </summary>
	static void Move(string name, float x, float y) => Run(FormattableString.Invariant($"move {name} {x} {y}"));

	/// <summary>
	/// Puts the char on the named object's current position, which is how tests make it touch a
	/// coin, bumper or enemy.
	/// </summary>
	static void Touch(string name) => Move("char", At(name).x, At(name).y);

	// Waits for the first enemy and puts it on the char.
	static void Die()
	{
		// The first enemy exists by 1.05 s of game time, as the border test also relies on. The
		// closing 0.05 s wait lets the game react to the contact before tests check for scene 3.
		Run("wait 1.05");
		Move(Enemy.name, At("char").x, At("char").y);
		Run("wait 0.05");
	}

	/// <summary>
	/// The pairs used below are mode 1 with scene 2, mode 2 with scene 5 and mode 3 with scene 6.
	/// </summary>
	static void Mode(int mode) => PlayerPrefs.SetInt("gameMode", mode);

	[Theory]
	[InlineData("easy", 1, 2)]
	[InlineData("medium", 2, 5)]
	[InlineData("ninja", 3, 6)]
	public void MenuButtonStoresItsModeAndLoadsItsScene(string button, int mode, int scene)
	{
		Start();
		Run("wait 0.1", "click " + button);
		Assert.Equal(mode, PlayerPrefs.GetInt("gameMode"));
		Assert.Equal(scene, Engine.scene);
		Assert.Contains("[sound] audio: menu", Printed);
		Assert.Contains("[sound] audio: click", Printed);
	}

	[Fact]
	public void WaterCyclesItsSixteenFrames()
	{
		Start();
		// After 1.55 s the last frame, water15, shows, and 0.1 s later the water has wrapped to
		// water0. The frames therefore run 0 to 15 and loop.
		Run("wait 1.55");
		Assert.Equal("water15", Find("water").GetComponent<UITexture>().mainTexture.name);
		Run("wait 0.1");
		Assert.Equal("water0", Find("water").GetComponent<UITexture>().mainTexture.name);
	}

	[Fact]
	public void TapTurnsTheCharAndPlaysTheChangeSoundAndSometimesItsVoice()
	{
		Mode(1);
		PlayerPrefs.SetString("actChar", "cat");
		Start(2);
		Run("wait 0.6", "tap");
		Assert.True(Up);
		// Seven more taps make eight turns in all. The direction alternates, so an even count ends
		// facing down. The voice is random, so the test only asks for at least one voice and fewer
		// than one per tap.
		for (int i = 0; i < 7; i++)
			Run("tap");
		Assert.False(Up);
		Assert.Equal(8, Count("[sound] audio: change"));
		Assert.InRange(Count("[sound] audioChar: cat"), 1, 7);
	}

	[Theory]
	[InlineData(2, 1, 0.15, 0.2)]
	[InlineData(5, 2, 0.15, 0.2)]
	[InlineData(6, 3, 0.2, 0.3)]
	public void CharAndEnemiesStepAtTheSpeedOfTheMode(int scene, int mode, float charSteps, float enemySteps)
	{
		Mode(mode);
		Start(scene);
		Run("wait 0.1");
		// At 0.1 s none of the four particle systems emits yet.
		Assert.DoesNotContain(new[] { "upSub", "upMain", "downSub", "downMain" }, Emitting);
		Run("wait 0.45");
		float y = At("char").y;
		Run("wait 0.125");
		// Over 0.125 s the char moves down by one mode step, for example 0.15 in mode 1 and 0.2 in
		// mode 3.
		Assert.Equal(-charSteps, At("char").y - y, 3);
		Assert.Equal("Front", Sprite("char"));
		Assert.True(Emitting("upMain") && !Emitting("downMain"));

		Run("wait 0.4");
		var enemy = Enemy;
		// Only the medium scene gives its enemies the EnemControllerMed component.
		Assert.Equal(scene == 5, enemy.GetComponent<EnemControllerMed>() != null);
		// Enemies appear 0.8 from the centre on either side.
		Assert.Equal(0.8f, Math.Abs(enemy.transform.position.x), 3);
		Move(enemy.name, enemy.transform.position.x, 0.95f);
		Run("wait 0.5");
		float x = enemy.transform.position.x;
		Run("wait 0.25");
		// Over 0.25 s the enemy moves sideways by enemySteps, for example 0.3 in mode 3.
		Assert.Equal(enemySteps, Math.Abs(enemy.transform.position.x - x), 3);
	}

	[Fact]
	public void CharTurnsAtTheTopAndBottomOfItsMode()
	{
		Mode(1);
		Start(2);
		Run("wait 0.6", "tap");
		// Reaching the top limit at 0.85 turns the char down and sets it to 0.735. Reaching -0.65
		// turns it up at -0.535, so both stops sit 0.115 inside their limit.
		Move("char", 0, 0.85f);
		Assert.False(Up);
		Assert.Equal(0.735f, At("char").y, 3);
		Move("char", 0, -0.65f);
		Assert.True(Up);
		Assert.Equal(-0.535f, At("char").y, 3);
		Assert.Equal("Back", Sprite("char"));
		Assert.True(Emitting("downSub") && !Emitting("upSub"));
	}

	[Fact]
	public void BumperTurnsTheCharAndShowsItsPressedSprite()
	{
		Mode(2);
		Start(5);
		Run("wait 0.1");
		Touch("o1");
		Assert.True(Up);
		Assert.Equal("pongPressUp", Sprite("o1"));
		Assert.Contains("[sound] audioOb: bounce", Printed);
		// The pressed sprite lasts under 0.15 s before returning to "pong".
		Run("wait 0.15");
		Assert.Equal("pong", Sprite("o1"));
		Touch("o2");
		Assert.False(Up);
		Assert.Equal("pongPressDown", Sprite("o2"));
	}

	[Theory]
	[InlineData(2, 1, "coin2create", "coin1collect")]
	[InlineData(5, 2, "coin2createMed", "coin1collectMed")]
	public void CoinAddsToScoreAndCoinsAndIsSaved(int scene, int mode, string create, string collect)
	{
		Mode(mode);
		// Five saved coins plus one collected gives 6 on the label and in PlayerPrefs, while the
		// score starts from 0 and shows 1.
		PlayerPrefs.SetInt("coins", 5);
		Start(scene);
		Run("wait 0.1");
		Touch("coin1");
		Assert.Equal("1", Label("score").text);
		Assert.Equal("6", Label("coins").text);
		Assert.Equal(6, PlayerPrefs.GetInt("coins"));
		Assert.Contains("[animation] coin2: " + create, Printed);
		Assert.Contains("[animation] coin1: " + collect, Printed);
		Assert.Contains("[sound] audio: coin", Printed);
		Assert.Contains("[log] coin1", Printed);
		Assert.Equal("Foreground", Find("splish").GetComponent<Renderer>().sortingLayerName);
	}

	[Fact]
	public void CoinNotFullyShownAddsNothing()
	{
		Mode(1);
		Start(2);
		Run("wait 0.1");
		// Half transparency makes the coin count as not yet shown, so touching it adds nothing.
		Find("coin1").GetComponent<UITexture>().color.a = 0.5f;
		Touch("coin1");
		Assert.Equal("0", Label("score").text);
		Assert.DoesNotContain("[sound] audio: coin", Printed);
	}

	[Fact]
	public void EnemiesAreDestroyedByABorderOrAfterFiveSeconds()
	{
		Mode(1);
		Start(2);
		Run("wait 1.05");
		var first = Enemy;
		// An enemy moved onto a border at x 1 is removed at once.
		Move(first.name, 1, 0.95f);
		Assert.DoesNotContain(first, Engine.objects);
		Run("wait 1");
		var second = Enemy;
		// Away from any border, the second enemy survives another 4.85 s and is gone 0.2 s later.
		// The scene staying 2 shows the run did not end.
		Move(second.name, 0, 5);
		Run("wait 4.85");
		Assert.Contains(second, Engine.objects);
		Run("wait 0.2");
		Assert.DoesNotContain(second, Engine.objects);
		Assert.Equal(2, Engine.scene);
	}

	[Theory]
	[InlineData(2, 1, "best")]
	[InlineData(5, 2, "bestMed")]
	[InlineData(6, 3, "bestHard")]
	public void TouchingAnEnemyEndsTheRunAndSavesBestScoreAndCoins(int scene, int mode, string best)
	{
		Mode(mode);
		// As left by an earlier run's death screen, so this death must count its score anew.
		PlayerPrefs.SetInt("scoreCounted", 1);
		// An ad is available, yet the death only raises adCount from 0 to 1 and shows no "[ad]"
		// line.
		AdMobAndroid.hasAd = true;
		Start(scene);
		Run("wait 0.1");
		Touch("coin1");
		Die();
		Assert.Equal(3, Engine.scene);
		Assert.Contains("[sound] audio: death", Printed);
		Assert.Contains("[animation] splish: splish", Printed);
		Assert.True(PlayerPrefs.GetInt("score") > 0);
		Assert.Equal(PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt(best));
		// Coins start at 0 in empty PlayerPrefs, so after one run they equal the score.
		Assert.Equal(PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("coins"));
		Assert.Equal(1, PlayerPrefs.GetInt("adCount"));
		Assert.DoesNotContain("[ad]", Printed);
		// Going to the shop and back reloads the death screen. overallCoins still equals the score
		// once, so the return does not add it a second time.
		Run("click shop", "click shopBack", "wait 0.1");
		Assert.Equal(3, Engine.scene);
		Assert.Equal(PlayerPrefs.GetInt("score"), PlayerPrefs.GetInt("overallCoins"));
	}

	[Theory]
	[InlineData(2, 1)]
	[InlineData(5, 2)]
	public void WavesStopSpeedingUpAtTheirShortestWait(int scene, int mode)
	{
		Mode(mode);
		Start(scene);
		// Without a char no death can end the run. After 130 s the live enemy count stays within 1
		// to 30, which bounds how fast waves spawn.
		UnityEngine.Object.Destroy(Find("char"));
		Run("wait 130");
		Assert.InRange(Engine.objects.Count(o => o.name.StartsWith("enem")), 1, 30);
	}

	[Fact]
	public void LowerScoreKeepsTheBest()
	{
		Mode(2);
		// The stored best of 1000 is above what this short run scores.
		PlayerPrefs.SetInt("bestMed", 1000);
		Start(5);
		Die();
		Assert.Equal(3, Engine.scene);
		Assert.Equal(1000, PlayerPrefs.GetInt("bestMed"));
	}

	[Fact]
	public void FourthDeathShowsTheInterstitialAndResetsTheCount()
	{
		Mode(1);
		// Three earlier deaths plus this one make four, which shows the interstitial and sets
		// adCount back to 0.
		PlayerPrefs.SetInt("adCount", 3);
		AdMobAndroid.hasAd = true;
		Start(2);
		Die();
		Assert.Contains("[ad] showing AdMob interstitial", Printed);
		Assert.Equal(0, PlayerPrefs.GetInt("adCount"));
	}

	[Fact]
	public void DeathScreenAddsTheScoreReportsItAndFillsItsLabels()
	{
		Mode(2);
		PlayerPrefs.SetInt("score", 120);
		PlayerPrefs.SetInt("overallCoins", 400);
		PlayerPrefs.SetInt("coins", 130);
		PlayerPrefs.SetInt("bestMed", 150);
		PlayerPrefs.SetString("actChar", "crab");
		Start(3);
		Run("wait 0.1");
		// 400 plus the stored score of 120 gives 520. That crosses the 500 coin tier but not 1000.
		Assert.Equal(520, PlayerPrefs.GetInt("overallCoins"));
		Assert.Contains("[social] achievement ACHIEVEMENT_ID_COINS_500 100%", Printed);
		Assert.DoesNotContain("ACHIEVEMENT_ID_COINS_1000", Printed);
		Assert.Contains("[social] score 150 on LEADERBOARD_ID_MED", Printed);
		// Best keeps 150 because 120 is lower. Total shows the 130 coins, and the char sprite
		// comes from the crab choice.
		Assert.Equal(new[] { "150", "120", "130" }, new[] { "best", "score", "total" }.Select(l => Label(l).text));
		Assert.Equal("crabBack", Sprite("char"));
		var tint = Find("bg").GetComponent<UITexture>().color;
		// In mode 2 the background tint is orange: red 1, green 121/255, blue 0.
		Assert.Equal((1f, 121 / 255f, 0f), (tint.r, tint.g, tint.b));
	}

	[Theory]
	[InlineData(99, 0)]
	[InlineData(50000, 6)]
	public void CoinTiersAreReportedFromTheirThresholds(int total, int tiers)
	{
		PlayerPrefs.SetInt("overallCoins", total);
		Start(3);
		Run("wait 0.1");
		// A total of 99 reaches no tier, while 50000 reports six tier achievements.
		Assert.Equal(tiers, Count("[social] achievement ACHIEVEMENT_ID_COINS_"));
	}

	[Theory]
	[InlineData(3, 6)]
	[InlineData(0, 3)]
	public void StartReplaysTheSavedModeAndWithoutOneStays(int mode, int scene)
	{
		Mode(mode);
		Start(3);
		// Mode 3 replays scene 6. Mode 0 leaves the death screen in place.
		Run("wait 0.1", "click start");
		Assert.Equal(scene, Engine.scene);
	}

	[Fact]
	public void ShopShowsTheCentredItemAndBuysIt()
	{
		PlayerPrefs.SetInt("coins", 450);
		Start(3);
		Run("click shop", "wait 0.1");
		Assert.Equal(4, Engine.scene);
		// The shop opens centred on CAT at 100. Moving CRAB to the centre switches the labels to
		// CRAB at 200.
		Assert.Equal(("CAT", "100", "450"), (Label("name").text, Label("price").text, Label("actCoins").text));
		Assert.Contains("[sound] audio: cat", Printed);
		Move("CRAB", 0, 0);
		Assert.Equal(("CRAB", "200"), (Label("name").text, Label("price").text));
		Assert.True(Label("price").enabled && !Label("select").enabled);
		Run("click buy");
		// Buying with 450 leaves 250. It makes crab active, marks CRAB owned and raises the
		// unlocked count to 1.
		Assert.Equal((250, "crab", 1, 1), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetString("actChar"), PlayerPrefs.GetInt("CRAB"), PlayerPrefs.GetInt("unlocked")));
		Assert.Equal("250", Label("actCoins").text);
		Assert.True(!Label("price").enabled && !Find("coin").GetComponent<UITexture>().enabled && Label("select").enabled);
		Assert.Contains("[social] achievement YOUR_ACHIEVEMENT_ID_CRAB 100%", Printed);
		Assert.Contains("[social] achievement YOUR_ACHIEVEMENT_ID_UNLOCKED_1 100%", Printed);
		Run("click shopBack");
		Assert.Equal(3, Engine.scene);
	}

	[Fact]
	public void ShopBuysNothingUnaffordableAndSelectsWhatIsOwned()
	{
		PlayerPrefs.SetInt("coins", 50);
		PlayerPrefs.SetInt("CROCO", 1);
		Start(4);
		Run("wait 0.1", "click buy");
		// 50 coins cannot pay CAT's 100, so nothing changes.
		Assert.Equal((50, "", 0), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetString("actChar"), PlayerPrefs.GetInt("CAT")));
		Move("CROCO", 0, 0);
		Assert.True(Label("select").enabled && !Label("price").enabled);
		// CROCO is already owned, so buy only selects it, spending no coins and leaving unlocked
		// at 0.
		Run("click buy");
		Assert.Equal((50, "croco", 0), (PlayerPrefs.GetInt("coins"), PlayerPrefs.GetString("actChar"), PlayerPrefs.GetInt("unlocked")));
	}

	[Fact]
	public void ViewportFollowsItsMarkers()
	{
		Start(4);
		Run("wait 0.1");
		var camera = Find("viewport").GetComponent<Camera>();
		Assert.Equal(new Rect(0.35f, 0.25f, 0.3f, 0.5f).ToString(), camera.rect.ToString());
		Move("topLeft", -0.8f, 0.8f);
		// Moving the topLeft marker to (-0.8, 0.8) widens the rect: x goes from 0.35 to 0.26,
		// width from 0.3 to 0.39 and height from 0.5 to 0.65. The orthographic size follows the
		// new height of 0.65.
		Assert.Equal(new Rect(0.26f, 0.25f, 0.39f, 0.65f).ToString(), camera.rect.ToString());
		Assert.Equal(0.65f, camera.orthographicSize, 3);
	}

	[Theory]
	[InlineData(true, false, 40)]
	[InlineData(false, true, 100)]
	[InlineData(false, false, 0)]
	public void VideoGrantsTheRewardOfTheAdShownOnce(bool chartboost, bool unityAds, int reward)
	{
		CBExternal.hasAd = chartboost;
		CBExternal.reward = 40;
		UnityAdsHelper.hasAd = unityAds;
		PlayerPrefs.SetInt("coins", 10);
		Start(3);
		// The shop round trip reloads the death screen before the video. No coins arrive until
		// "close", and a single toast with a single reward shows it is granted once.
		Run("click shop", "click shopBack", "wait 0.1", "click video");
		Assert.Equal(10, PlayerPrefs.GetInt("coins"));
		Run("close");
		Assert.Equal(10 + reward, PlayerPrefs.GetInt("coins"));
		Assert.Equal((10 + reward).ToString(), Label("total").text);
		Assert.Equal(reward > 0 ? 1 : 0, Count($"[toast] You succesfully got {reward} Coins!"));
	}

	[Theory]
	[InlineData(true, false, "Chartboost interstitial")]
	[InlineData(false, true, "AdMob interstitial")]
	[InlineData(false, false, null)]
	public void ExitQuitsWhenItsAdIsClosedOrAtOnce(bool chartboost, bool admob, string ad)
	{
		CBExternal.hasAd = chartboost;
		AdMobAndroid.hasAd = admob;
		Start();
		// With an ad available, exit shows it and quits only when it closes. With none, it quits
		// at once.
		Run("wait 0.1", "click exit");
		if (ad != null)
		{
			Assert.False(Engine.quit);
			Assert.Contains("[ad] showing " + ad, Printed);
			Run("close");
		}
		Assert.True(Engine.quit);
	}

	[Fact]
	public void RateOpensTheStoreAndSocialScreensShowWhatWasReported()
	{
		Mode(1);
		PlayerPrefs.SetInt("best", 99999);
		PlayerPrefs.SetInt("overallCoins", 100);
		Start(3);
		// Rate writes a store address, and the achievements and leaderboards screens list what the
		// death screen reported.
		Run("wait 0.1", "click rate", "click achievements", "click leaderboards");
		Assert.Contains("[url] market://details?id=com.seldario.splishypong", Printed);
		Assert.Matches(@"\[social\] achievements: .*ACHIEVEMENT_ID_COINS_100 100%", Printed);
		Assert.Matches(@"\[social\] leaderboards: .*LEADERBOARD_ID_EASY 99999", Printed);
	}
}
