/*
 * Loads the menu scene through the test engine and checks what it shows and logs: the titles
 * chosen for the system language, screen and music set on load, error-box lines for missing ad
 * objects, button actions offline and online, and the back and menu keys. Each test sets its
 * inputs, such as language, connectivity or a custom level, around Load.
 */
using System.Linq;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// Counts children active themselves, in transform order; activeSelf ignores whether the parent
	/// is active.
	/// </summary>
	private static string[] ShownTitles(GameObject titles)
	{
		return titles.transform.Cast<Transform>().Where(t => t.gameObject.activeSelf).Select(t => t.name).ToArray();
	}

	[Fact]
	public void MenuOpensWithTitlesInTheSystemLanguageTheScreenOnAndMusic()
	{
		Application.systemLanguage = SystemLanguage.German;
		Load("menu");

		MainMenuLogic menu = Script<MainMenuLogic>("MainMenu");
		foreach (GameObject titles in new[] { menu.ButtonMoreGamesTitles, menu.ButtonFreeGamesTitles, menu.ButtonRateTitles })
			Assert.Equal(new[] { "Title_de" }, ShownTitles(titles));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Assert.Contains("sound: music (loop), volume 1", Host.Log);
		Assert.DoesNotContain(Host.Log, line => line.StartsWith("box:"));
	}

	[Fact]
	public void MenuFallsBackToTheEnglishTitleWhenNoneMatches()
	{
		// Russian is expected to match no title, so the only active one must be the English one.
		Application.systemLanguage = SystemLanguage.Russian;
		Load("menu");

		Assert.Equal(new[] { "Title_en" }, ShownTitles(Script<MainMenuLogic>("MainMenu").ButtonRateTitles));
	}

	[Fact]
	public void EachMissingAdObjectPutsALineInTheErrorBox()
	{
		// Builds the normal menu, then deactivates both ad objects so GameObject.Find no longer
		// returns them; the expected box line joins both messages with " | " in this order.
		Host.Levels["menu without ads"] = () => {
			Scenes.Menu();
			GameObject.Find("Chartboost").SetActive(false);
			GameObject.Find("MoPubAndroidManager").SetActive(false);
		};
		Load("menu without ads");

		Assert.Contains("box: Chartboost prefab is not found in Menu scene | MoPubAndroidManager prefab is not found in Menu scene", Host.Log);
	}

	[Fact]
	public void StartClicksShowsTheInterstitialAndLoadsTheGame()
	{
		Load("menu");

		// Only three lines are compared, so anything the game scene logs later is ignored; the
		// interstitial must come between the click and the level load.
		Assert.Equal(new[] { Click, "upsight: interstitial_in_game", "level: game" }, Lines(() => Tap("ButtonStart")).Take(3));
		Assert.NotNull(GameObject.Find("GameLogic"));
	}

	[Theory]
	[InlineData("ButtonMoreGames", "open url: market://search?q=pub:\"Example Publisher\"", "flurry: More Games button pressed")]
	[InlineData("ButtonFreeGames", "mobileCore: offer wall shown", "flurry: Free Games button pressed")]
	[InlineData("ButtonRate", "flurry: Rate button pressed", "open url: market://details?id=com.example.stylish.wedding.dressup&reviewId=0")]
	public void MenuButtonAlertsOfflineAndActsOnline(string button, string first, string second)
	{
		Load("menu");

		Online(false);
		// Offline, the tap must log only the click and the alert, none of the button's own
		// actions.
		Assert.Equal(new[] { Click, NoConnection }, Lines(() => Tap(button)));
		Online(true);
		Assert.Equal(new[] { Click, first, second }, Lines(() => Tap(button)));
	}

	[Fact]
	public void BackKeyLeavesAdsOnScreenFirstThenQuits_MenuKeyShowsMoreGames()
	{
		Load("menu");

		// While an impression is visible, escape is expected to neither close anything nor quit.
		Chartboost.impressionVisible = true;
		Assert.Empty(Lines(() => Host.Frame(KeyCode.Escape)));
		Chartboost.impressionVisible = false;
		// The open offer wall takes the next escape; only the escape after it, with nothing open,
		// quits.
		Tap("ButtonFreeGames");
		Assert.Equal(new[] { "mobileCore: offer wall closed" }, Lines(() => Host.Frame(KeyCode.Escape)));
		Assert.Equal(new[] { "open url: " + GameConfig.GOOGLE_PLAY_COMPANY_URL }, Lines(() => Host.Frame(KeyCode.Menu)));
		Assert.Equal(new[] { "quit" }, Lines(() => Host.Frame(KeyCode.Escape)));
	}
}
