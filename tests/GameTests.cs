/*
 * Plays the game end to end as xUnit facts. Each test gets a fresh temporary prefs file, starts
 * the game with Player.start and drives it with text actions through Player.act. It then checks
 * the objects found, the clicks left on the account, the stored values and the lines the stubs
 * print to the captured console. Calling Player.start again on the same file plays a relaunch, so
 * later checks see what the earlier run saved. The constructor resets the static state the stubs
 * keep between tests before the game starts, and Dispose quits the engine and deletes the file.
 */
using System;
using System.IO;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game's jobs, played through the example's scenes and host as a player would.
/// </summary>
public class GameTests : IDisposable
{
	/// <summary>
	/// Every line the stubs print lands here for count to search; it accumulates for the whole
	/// test, across restarts.
	/// </summary>
	private readonly StringWriter output = new StringWriter();
	/// <summary>
	/// A new file per test, so each test starts as a first launch with nothing saved.
	/// </summary>
	private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	public GameTests()
	{
		Console.SetOut(output);
		// These statics outlive a test, so they are reset before each start: online, a video
		// ready, and no scheduled notifications.
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		AdNetworks.videoReady = true;
		AndroidNotifications.scheduled.Clear();
		Player.start(prefs);
	}

	public void Dispose()
	{
		Engine.quit();
		File.Delete(prefs);
	}

	private static void act(params string[] actions)
	{
		foreach (string action in actions) Player.act(action);
	}

	private static int clicks
	{
		// A fresh game starts at 1,000,000, since two taps leave 999,998.
		get { return Account.Instance.getClickLeft(); }
	}

	private static bool shown(string name)
	{
		return Player.find(name) != null;
	}

	private static DateTime storedTime(string key)
	{
		// Times are stored as DateTime.ToBinary text; a missing key reaches long.Parse as null and
		// fails the test.
		return DateTime.FromBinary(long.Parse(EncryptedPlayerPrefs.GetString(key, null)));
	}

	private static string topDigit(int item)
	{
		// Item 0 is the units digit and item 4 the ten-thousands digit: 999,998 shows 8 at item 0.
		return Player.find<CounterController>().items[item].topStatic.overrideSprite.name;
	}

	private int count(string text)
	{
		// Counts matching lines, not occurrences.
		return output.ToString().Split('\n').Count(l => l.Contains(text));
	}

	[Fact]
	public void SplashLoadsMainOnHandsetAndShowsEmulatorAlertOnEmulator()
	{
		Assert.NotNull(Player.find<EggController>());
		Assert.False(shown("splash"));
		Assert.Same(Player.find<ApplovinKey>(), ApplovinKey.Instance);
		// The AndroidJavaClass stub reads the fingerprint from this environment variable; an
		// emulator's fingerprint sends the start to the emulator alert and away from the main
		// scene.
		Environment.SetEnvironmentVariable("ANDROID_BUILD_FINGERPRINT", "generic/sdk_phone/generic:8.0");
		try
		{
			Player.start(prefs);
			Assert.True(shown("emulatorAlert"));
			Assert.Null(Player.find<EggController>());
		}
		finally
		{
			// The variable is process-wide, so it is cleared even when an assertion fails, or
			// later tests would start as an emulator.
			Environment.SetEnvironmentVariable("ANDROID_BUILD_FINGERPRINT", null);
		}
	}

	[Fact]
	public void FirstLaunchShowsTutorialAndSecondShowsBanner()
	{
		Assert.True(shown("tutorial"));
		Assert.True(AndroidNotifications.scheduled.ContainsKey((int)RootController.NotificationIds.Daily));
		act("click closeFirstScreen");
		Assert.False(shown("firstScreen"));
		Assert.Equal(0, count("banner shown"));
		// The banner comes only from the second launch: none on the first run, one after the
		// restart.
		Player.start(prefs);
		Assert.False(shown("tutorial"));
		Assert.Equal(1, count("banner shown"));
	}

	[Fact]
	public void TapDeductsShowsCountAndDropsPieces()
	{
		act("tap 2", "wait 0.5");
		Assert.Equal(999998, clicks);
		Assert.Equal("digit8Top", topDigit(0));
		Assert.Equal("-1", Player.find("number").GetComponent<Text>().text);
		Assert.Equal(2, count("Sound: eggClickNormal"));
		act("click boost", "tap 3");
		// With the boost each tap takes 3: 999,998 − 3 × 3 = 999,989.
		Assert.Equal(999989, clicks);
		Assert.Equal(3, count("Sound: eggClickBoost"));
		Assert.Equal(300f, Player.find("piece0").GetComponent<Rigidbody2D>().gravityScale);
		act("wait 7");
		Assert.False(shown("piece0"));
		Assert.True(shown("piece1"));
	}

	[Fact]
	public void WinAcceptsOnlyValidAddressThenStartsNewEgg()
	{
		act("click mega", "credit 2000000");
		// Crediting more than is left stops at 0, not below, and brings up the win alert.
		Assert.Equal(0, clicks);
		Assert.True(shown("winAlert"));
		act("type winEmail ", "click send");
		Assert.True(shown("winAlert"));
		Assert.Equal(1, count("Incorrect email adress!"));
		act("type winEmail player@mail.com", "click send", "wait 0.1");
		Assert.False(shown("winAlert"));
		// A valid address resets the account to Account.maxValue and counts one broken egg, logged
		// as Number_1.
		Assert.Equal(Account.maxValue, clicks);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt(RootController.TAG_CRASHED_EGG, 0));
		Assert.Equal("Number_1", AppMetrica.Instance.events.Last(e => e.Key == "BreakEgg").Value["Number"]);
		Assert.False(shown("rateUs"));
		act("click mega", "credit 200000");
		Assert.False(shown("rateUsAlert"));
	}

	[Fact]
	public void BoostNeedsConnectionTriplesTapsAndIsRestoredOnStart()
	{
		act("offline", "click boost");
		Assert.True(shown("noInternetAlert"));
		act("online", "click ok");
		Assert.False(shown("noInternetAlert"));
		act("click boost");
		MultiplierController multiplier = Player.find<MultiplierController>();
		Assert.Equal(3, multiplier.Multiplier);
		Assert.False(multiplier._buttonVideo.interactable);
		// Just after starting, the countdown reads one second under five minutes, and restarting
		// keeps the boost and the disabled button.
		Assert.Equal("04:59", multiplier._buttonText.text);
		Player.start(prefs);
		Assert.Equal(3, Player.find<MultiplierController>().Multiplier);
		Assert.False(Player.find<MultiplierController>()._buttonVideo.interactable);
		act("pause");
		// Moving the stored end of the boost one second into the past while paused makes resume
		// drop the multiplier back to 1.
		EncryptedPlayerPrefs.SetString("mtpl_time", DateTime.Now.AddSeconds(-1).ToBinary().ToString());
		act("resume");
		Assert.Equal(1, Player.find<MultiplierController>().Multiplier);
	}

	[Fact]
	public void OfferwallRewardsAreTakenDoubledOrAddedAtOnce()
	{
		act("click super", "credit 1000");
		Assert.Contains("1000", Player.find("rewardText").GetComponent<Text>().text);
		act("click take");
		Assert.Equal(999000, clicks);
		act("click cool", "credit 1000", "click double");
		// Doubling deducts twice the credit: 999,000 − 2 × 1,000 = 997,000; a 50,000 credit below
		// is deducted at once with no alert.
		Assert.Equal(997000, clicks);
		act("click mega", "credit 50000");
		Assert.False(shown("rewardAlert"));
		Assert.Equal(947000, clicks);
		Assert.Equal(1, count("Event OfferWall: Mega=Complete"));
	}

	[Fact]
	public void VideoOffersAddFiveHundredThroughTheirProvider()
	{
		act("click best", "click top", "click amazing", "click perfect");
		// Four offers of 500 each: 1,000,000 − 4 × 500 = 998,000.
		Assert.Equal(998000, clicks);
		Assert.Equal(1, count("Event Video: Best=AdColony"));
		Assert.Equal(1, count("Event Video: Top=Applovin"));
		Assert.Equal(1, count("Event Video: Amazing=Appnext"));
		Assert.Equal(1, count("Event Video: Perfect=Fyber"));
	}

	[Fact]
	public void RibbonShowsAfterFortyFiveSecondsAndPaysForVideo()
	{
		Animator ribbon = Player.find<PeriodicalVideoController>().GetComponent<Animator>();
		Assert.False(ribbon.GetBool("activated"));
		act("wait 47");
		Assert.True(ribbon.GetBool("activated"));
		Assert.Equal(1, count("Event Ribbon: Impression=Count"));
		act("click ribbonButton", "wait 2.2");
		// The ribbon is off at start and on after 47 seconds; its video then pays 500.
		Assert.Equal(999500, clicks);
		Assert.Equal(1, count("Event Interstitial: Ribbon=Impression"));
	}

	[Fact]
	public void PrizeIsDueEveryFourHoursAndNotifiedWhilePaused()
	{
		// The first prize falls due four hours after the first start, within a minute.
		Assert.InRange(storedTime("prz_time"), DateTime.Now.AddHours(4).AddMinutes(-1), DateTime.Now.AddHours(4));
		act("pause");
		Assert.True(AndroidNotifications.scheduled.ContainsKey((int)RootController.NotificationIds.Prize));
		act("resume");
		Assert.False(AndroidNotifications.scheduled.ContainsKey((int)RootController.NotificationIds.Prize));
		DateTime due = DateTime.Now.AddMinutes(-1);
		EncryptedPlayerPrefs.SetString("prz_time", due.ToBinary().ToString());
		Player.start(prefs);
		act("click takePrize");
		Assert.Equal(999500, clicks);
		// The next prize counts from the due time, not from when it was taken.
		Assert.Equal(due.AddHours(4), storedTime("prz_time"));
	}

	[Fact]
	public void SettingsSwitchSoundAndSaveOnlyValidAddress()
	{
		act("click settings", "click sound", "tap");
		Settings settings = Player.find<Settings>();
		Assert.Equal("soundOff", settings.sounds.overrideSprite.name);
		Assert.Equal(0, count("Sound:"));
		act("type email bad", "click save");
		Assert.Equal(1, count("Incorrect email adress!"));
		act("type email me@mail.com", "click save");
		Assert.Equal("Your email address saved", Player.find("toastText").GetComponent<Text>().text);
		// An unsaved edit is dropped on closing: the field goes back to the saved address and the
		// stored one is unchanged.
		act("type email other", "click closeSettings", "wait 2.1");
		Assert.False(shown("toastText"));
		Assert.False(shown("settingsPanel"));
		Assert.Equal("me@mail.com", settings.inputText.text);
		Assert.Equal("me@mail.com", EncryptedPlayerPrefs.GetString(Settings.EMAIL_TAG, null));
	}

	[Fact]
	public void RateUsOpensStoreAndRewardsTheBalancePromptOnComingBack()
	{
		act("offline", "click rateUs");
		Assert.True(shown("noInternetAlert"));
		// The store opens only with a connection, and coming back from it alone does not hide the
		// rate-us button.
		act("online", "click ok", "click rateUs", "pause", "resume");
		Assert.Equal(1, count("URL opened: market://details?id=" + Application.bundleIdentifier));
		Assert.True(shown("rateUs"));
		act("click mega", "credit 150000", "click later", "tap");
		Assert.False(shown("rateUsAlert"));
		act("click mega", "credit 100000", "click rate", "pause", "wait 11", "resume");
		Assert.False(shown("rateUs"));
		// 1,000,000 − 150,000 − 1 − 100,000 = 749,999, so rating from the prompt and returning
		// after 11 seconds away deducts another 10,000 and hides the button.
		Assert.Equal(739999, clicks);
	}

	[Fact]
	public void ShareSendsTheStoreLink()
	{
		act("click share");
		Assert.Equal(1, count("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier));
	}

	[Fact]
	public void CardIsPickedOnceAndKept()
	{
		string nominal = CardRandomizer.getCardNominal();
		Assert.Contains(nominal, new[] { "25", "50", "100" });
		Assert.Equal("card_" + nominal, Player.find<CardRandomizer>()._eggCard.overrideSprite.name);
		Player.start(prefs);
		// The same card shows after a restart, so the nominal is stored.
		Assert.Equal("card_" + nominal, Player.find<CardRandomizer>()._animCard.overrideSprite.name);
	}

	[Fact]
	public void InstallTimeIsStoredOnceAndDaysCountFromOne()
	{
		string installed = EncryptedPlayerPrefs.GetString("install_time", null);
		Player.start(prefs);
		Assert.Equal(installed, EncryptedPlayerPrefs.GetString("install_time", null));
		// Thirty hours since install counts as day 2, since days start at 1.
		EncryptedPlayerPrefs.SetString("install_time", DateTime.Now.AddHours(-30).ToBinary().ToString());
		Analytics.Instance.eggBreak(1, "50");
		Assert.Equal("Day_2", AppMetrica.Instance.events.Last().Value["Day"]);
	}

	[Fact]
	public void SwipeAndArrowsMoveThePanel()
	{
		Swype swype = Player.find<Swype>();
		act("swipe", "wait 1");
		// One swipe moves the panel 200 to the left and the highlight to the second dot.
		Assert.Equal(-200f, ((RectTransform)swype.pnl.transform).anchoredPosition.x);
		Assert.True(shown("dot2"));
		Assert.False(shown("dot1"));
		act("click right");
		Assert.Equal(1, count("right can't be clicked now"));
		act("click left", "wait 1");
		Assert.True(((RectTransform)swype.pnl.transform).anchoredPosition.x >= 0);
		Assert.True(shown("dot1"));
	}

	[Fact]
	public void RightControlTakesScreenshotAtFourTimes()
	{
		act("key RightControl");
		Assert.Equal(1, count("at 4x"));
		// The screenshot stub writes a real empty file in the working folder, so it is removed.
		foreach (string file in Directory.GetFiles(".", "Screenshot*.png")) File.Delete(file);
	}

	[Fact]
	public void CounterAnimatesDropsOverFiftyAndSetsSmallerOnes()
	{
		act("tap 10", "wait 1");
		Assert.Equal("digit0Top", topDigit(0));
		act("click boost", "tap");
		Assert.Equal("digit7Top", topDigit(0));
		act("click mega", "credit 50000");
		// A 50,000 credit leaves 949,987: right after it the ten-thousands digit still shows the
		// old 9, and two seconds later the new 4.
		Assert.Equal("digit9Top", topDigit(4));
		act("wait 2");
		Assert.Equal("digit4Top", topDigit(4));
	}

	[Fact]
	public void BoostWithoutVideoStartsAfterInterstitial()
	{
		act("novideo", "click boost");
		Assert.Equal(1, count("Event Video: Boost=None"));
		Assert.Equal(1, count("Event Interstitial: Boost=Impression"));
		// Without a ready video the boost logs the provider None and shows an interstitial, yet
		// still triples the taps.
		Assert.Equal(3, Player.find<MultiplierController>().Multiplier);
	}

	[Fact]
	public void IncompleteVideoDoublesNothingAndPaysNoRibbon()
	{
		act("click super", "credit 1000", "novideo", "click double", "click ribbonButton");
		// Only the plain 1,000 is deducted: an unwatched video neither doubles it nor lets the
		// ribbon pay.
		Assert.Equal(999000, clicks);
	}

	[Fact]
	public void MissedPrizeIntervalsGiveOnePrize()
	{
		DateTime due = DateTime.Now.AddHours(-9);
		EncryptedPlayerPrefs.SetString("prz_time", due.ToBinary().ToString());
		Player.start(prefs);
		Assert.Equal(1, count("Sound: gotPrize"));
		// Nine hours overdue at four hours per prize: due + 4 h and due + 8 h have passed, so the
		// next is due + 12 h, three hours ahead, and only one prize is given.
		Assert.Equal(due.AddHours(12), storedTime("prz_time"));
	}
}
