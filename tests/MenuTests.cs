/*
 * Exercises the menu screens and dialogs through the Stage and Host helpers: the header bar, the
 * player profile panel, the language menu, the levels map, the coins reward dialog, the quit
 * dialog and the ad banner. Builder methods create objects inside a Host.Scene scope and then call
 * Host.Frames. They share the header, profile and profileRoot fields, so a test calls its builder
 * before reading those fields. The checks then read PlayerPrefs, static state such as
 * MenuManager.state and AdConstants.currentState, and the request lists on Application and
 * IronSource.Agent. Most tests end by asserting that Host.errors is empty.
 */
using System.Linq;
using Assets.Plugins.SmartLevelsMap.Scripts;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	HeaderMenuListener header;
	UserProfileData profile;
	GameObject profileRoot;
	/// <summary>
	/// Three named avatar sprites, compared by reference with Assert.Same. A saved selection of n
	/// is expected to show faces[n - 1].
	/// </summary>
	Sprite[] faces = { new Sprite { name = "f1" }, new Sprite { name = "f2" }, new Sprite { name = "f3" } };
	/// <summary>
	/// Two distinct sprites, so AssertSound can tell which one the header placed on the sound
	/// button.
	/// </summary>
	Sprite on = new Sprite { name = "on" }, off = new Sprite { name = "off" };

	/// <summary>
	/// An object tagged UI that carries an AdController. One header test leaves it out to check the
	/// ad buttons without it, then adds it later.
	/// </summary>
	static GameObject AdUi()
	{
		GameObject ui = new GameObject("UI") { tag = "UI" };
		ui.AddComponent<AdController>();
		return ui;
	}

	static bool Exists(string name) => GameObject.Find(name) != null;

	void Header(bool withUi = true)
	{
		using (Host.Scene())
		{
			PrefabsContainer prefabs = Stage.Add<PrefabsContainer>("PrefabsContainer");
			prefabs.playerAvatars = faces;
			// Each prefab gets its own name, so later checks can find its clone by name, such as
			// SettingsMenu(Clone).
			prefabs.SettingsMenu = Host.Prefab(new GameObject("SettingsMenu"));
			prefabs.PlayerProfileMenu = Host.Prefab(new GameObject("PlayerProfileMenu"));
			prefabs.MainMenuPrefab = Host.Prefab(new GameObject("MainMenu"));
			header = Stage.Header(faces);
			header.sp_soundon = on;
			header.sp_soundoff = off;
			if (withUi) AdUi();
		}
		// Called after the scope closes and before any test reads header fields.
		Host.Frames(1);
	}

	/// <summary>
	/// The editable name box is the InputField on the parent of the playerName label, so the tests
	/// type into it there.
	/// </summary>
	InputField NameField => header.playerName.transform.parent.GetComponent<InputField>();

	/// <summary>
	/// Checks all three places that show the sound state: the Image sprite, the Button image sprite
	/// and ControllerScript.isSoundOn.
	/// </summary>
	void AssertSound(bool isOn)
	{
		Assert.Same(isOn ? on : off, header.soundButton.GetComponent<Image>().sprite);
		Assert.Same(isOn ? on : off, header.soundButton.GetComponent<Button>().image.sprite);
		Assert.Equal(isOn, ControllerScript.isSoundOn());
	}

	[Fact]
	public void HeaderShowsSavedStateAndItsButtonsReachTheirTargets()
	{
		Stage.Reset();
		GameConstants.updateCoins(720);
		PlayerPrefs.SetString("playerName", "Ana");
		// The stored selection is one above the array index: selectedPlayer_0 = 1 should show
		// faces[0], and selectedPlayer_1 = 2 should show faces[1].
		PlayerPrefs.SetInt("selectedPlayer_0", 1);
		PlayerPrefs.SetInt("selectedPlayer_1", 2);
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		Header();
		Assert.Equal("720", header.coinsLabel.text);
		Assert.Equal("Ana", header.playerName.text);
		Assert.Same(faces[0], header.ownFace1.sprite);
		Assert.Same(faces[1], header.ownFace2.sprite);
		AssertSound(true);

		// Two toggles return to the start, which shows that gameSoundOnOff flips the state rather
		// than setting it.
		header.gameSoundOnOff();
		AssertSound(false);
		header.gameSoundOnOff();
		AssertSound(true);

		// Submitting with the field untouched keeps the saved name. After typing a new one, the
		// saved name follows the field.
		header.SubmitMyName();
		Assert.Equal("Ana", PlayerPrefs.GetString("playerName"));
		NameField.text = "Bo";
		header.SubmitMyName();
		Assert.Equal("Bo", PlayerPrefs.GetString("playerName"));

		header.settingsButtonClicked();
		header.updateProfileButtonClicked();
		Assert.True(Exists("SettingsMenu(Clone)") && Exists("PlayerProfileMenu(Clone)"));

		// Home from VERSUS_MENU switches the state to MAIN_MENU and makes exactly one load
		// request, for MainMenu.
		header.homeButtonClicked();
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.Equal(new[] { "MainMenu" }, Application.loadRequests);

		// With a rewarded video reported available and the AdController present, each of the two
		// ad buttons sends one IronSource request, in click order.
		IronSource.Agent.rewardedVideoAvailable = true;
		header.addCoinsButtonClicked();
		header.moreGamesButtonClicked();
		Assert.Equal(new[] { "showRewardedVideo", "showOfferwall" }, IronSource.Agent.requests);
		Host.Frames(1);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void HeaderWithSoundOffHomeOnMainMenuAndNoAdObjectOrVideoDoNothing()
	{
		Stage.Reset();
		// Sound is off before the header is built, so the button must start on the off sprite.
		// selectedPlayer_0 = 3 maps to faces[2].
		ControllerScript.toggleSoundOnOff(false);
		PlayerPrefs.SetInt("selectedPlayer_0", 3);
		Header(false);
		AssertSound(false);
		Assert.Same(faces[2], header.ownFace1.sprite);
		header.gameSoundOnOff();
		AssertSound(true);

		// Without the UI-tagged AdController object, none of these buttons loads a scene, asks
		// IronSource for anything or changes the ad state.
		header.homeButtonClicked();
		header.addCoinsButtonClicked();
		header.moreGamesButtonClicked();
		Assert.Empty(Application.loadRequests);
		Assert.Empty(IronSource.Agent.requests);
		Assert.Equal(AdConstants.States.None, AdConstants.currentState);

		// Once the AdController exists, add coins moves the ad state to OnRewarded. It still sends
		// no IronSource request, and this test never sets rewardedVideoAvailable.
		using (Host.Scene()) AdUi();
		header.addCoinsButtonClicked();
		Assert.Equal(AdConstants.States.OnRewarded, AdConstants.currentState);
		Assert.Empty(IronSource.Agent.requests);
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Builds a profile panel under a PlayerProfileMenu root, wires its fields and registers the
	/// two menus it can open as Resources paths. profileRoot is kept so tests can see when the
	/// whole menu is destroyed.
	/// </summary>
	void Profile()
	{
		using (Host.Scene())
		{
			profileRoot = new GameObject("PlayerProfileMenu");
			profile = Stage.Add<UserProfileData>("Panel", profileRoot.transform);
			Transform t = profile.transform;
			profile.nameLabel = Stage.Add<UILabel>("Name", t);
			profile.ageLabel = Stage.Add<UILabel>("Age", t);
			profile.status = Stage.Add<UILabel>("Status", t);
			profile.status.gameObject.AddComponent<UILocalize>();
			profile.option1 = Stage.Add<UIToggle>("Age1", t);
			profile.option2 = Stage.Add<UIToggle>("Age2", t);
			profile.option3 = Stage.Add<UIToggle>("Age3", t);
			profile.closeBtn = Stage.Child("Close", t);
			profile.team1Logo = Stage.Add<UISprite>("Logo", t);
			Resources.Register("Menus/PlayerCustomizationMenu", Host.Prefab(new GameObject("PlayerCustomizationMenu")));
			Resources.Register("Menus/TeamSelectMenu", Host.Prefab(new GameObject("TeamSelectMenu")));
		}
		Host.Frames(1);
	}

	[Fact]
	public void FirstProfileSavesOnlyWithNameAndAgeAndResetsTournaments()
	{
		Stage.Reset();
		PlayerPrefs.SetInt("worldCupProgress", 3);
		PlayerPrefs.SetInt("suddenDeathWinner", 1);
		Header();
		Profile();
		// Uses == so that a destroyed Unity object counts as null. With no saved profile the close
		// button is gone and the logo starts on Mozambique.
		Assert.True(profile.closeBtn == null);
		Assert.Equal("Mozambique", profile.team1Logo.spriteName);

		// Saving needs both a name and an age. Neither case (no name, or a name without an age)
		// writes any player key.
		profile.okBtnClicked();
		Assert.Equal("enter all fields", profile.status.text);
		profile.nameLabel.text = "Ana";
		profile.okBtnClicked();
		Assert.Equal("enter all fields", profile.status.text);
		Assert.False(PlayerPrefs.HasKey("playerName") || PlayerPrefs.HasKey("playerAge") || PlayerPrefs.HasKey("myTeam"));

		// option2 gives age 2, and one down arrow moves the team from 1 to 2. This first save also
		// zeroes both tournament keys that were set to 3 and 1 above.
		profile.option2.value = true;
		profile.downArrowClicked();
		profile.okBtnClicked();
		Assert.Equal("updated", profile.status.text);
		Assert.Equal("Ana", GameConstants.getPlayerName());
		Assert.Equal(2, GameConstants.getPlayerAge());
		Assert.Equal(2, PlayerPrefs.GetInt("myTeam"));
		Assert.Equal(0, PlayerPrefs.GetInt("worldCupProgress"));
		Assert.Equal(0, PlayerPrefs.GetInt("suddenDeathWinner"));
		Assert.Equal("Ana", header.playerName.text);
		// After one frame the PlayerProfileMenu root is destroyed and the customization menu
		// exists.
		Host.Frames(1);
		Assert.True(profileRoot == null);
		Assert.True(Exists("PlayerCustomizationMenu(Clone)"));
		Assert.Empty(Host.errors);
	}

	/// <summary>
	/// Writes a saved profile plus non-zero tournament progress, so a test can see whether a later
	/// save clears that progress.
	/// </summary>
	void SavedPlayer(string name, int age, int team)
	{
		PlayerPrefs.SetString("playerName", name);
		PlayerPrefs.SetInt("playerAge", age);
		PlayerPrefs.SetInt("myTeam", team);
		PlayerPrefs.SetInt("worldCupProgress", 3);
		PlayerPrefs.SetInt("suddenDeathWinner", 1);
	}

	[Fact]
	public void SavedProfileLoadsAndKeepsTournamentsUnlessNameOrTeamChanges()
	{
		Stage.Reset();
		SavedPlayer("Ana", 1, 4);
		Header();
		Profile();
		// A saved profile keeps the close button. Age 1 turns on option1, and team 4 shows Egypt.
		Assert.False(profile.closeBtn == null);
		Assert.Equal("Ana", profile.nameLabel.text);
		Assert.True(profile.option1.value && !profile.option3.value);
		Assert.Equal("Egypt", profile.team1Logo.spriteName);

		// With Tutorial unlocked and the state set to MAIN, saving unchanged values keeps both
		// tournament keys. The next frame opens the main menu in place of the profile.
		GameConstants.unlockItem("Tutorial");
		MenuManager.state = MenuManager.MenuState.MAIN;
		profile.okBtnClicked();
		Assert.Equal(3, PlayerPrefs.GetInt("worldCupProgress"));
		Assert.Equal(1, PlayerPrefs.GetInt("suddenDeathWinner"));
		Host.Frames(1);
		Assert.True(profileRoot == null);
		Assert.True(Exists("MainMenu(Clone)"));

		Stage.Reset();
		// Age 0 is expected to select option3. Renaming counts as a change, so both tournament
		// keys drop to 0.
		SavedPlayer("Ana", 0, 1);
		Profile();
		Assert.True(profile.option3.value);
		profile.nameLabel.text = "Bo";
		GameConstants.unlockItem("Tutorial");
		profile.okBtnClicked();
		Assert.Equal(0, PlayerPrefs.GetInt("worldCupProgress"));
		Assert.Equal(0, PlayerPrefs.GetInt("suddenDeathWinner"));
		// This path closes on a delay: the root is still present at 1.9 seconds and gone by 2.1.
		Host.Run(1.9f);
		Assert.False(profileRoot == null);
		Host.Run(0.2f);
		Assert.True(profileRoot == null);
		Assert.True(Exists("PlayerCustomizationMenu(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void TeamArrowsWrapBetweenFirstAndLastTeam()
	{
		Stage.Reset();
		Profile();
		// Up from the starting team 1 wraps to the last index. Down from the last lands on 1, not
		// 0. After that each arrow steps by one.
		int last = ControllerScript.getArrayOfTeams().Length - 1;
		profile.upArrowClicked();
		Assert.Equal(ControllerScript.getTeamNameInt(last), profile.team1Logo.spriteName);
		Assert.Equal(last, ControllerScript.team1);
		profile.downArrowClicked();
		Assert.Equal("Mozambique", profile.team1Logo.spriteName);
		Assert.Equal(1, ControllerScript.team1);
		profile.downArrowClicked();
		Assert.Equal(2, ControllerScript.team1);
		profile.upArrowClicked();
		Assert.Equal(1, ControllerScript.team1);
		Host.Run(0.5f);
		Assert.Equal(Vector3.one, profile.team1Logo.transform.localScale);
	}

	[Fact]
	public void ProfileBackNeedsANameAndCountryOpensTeamSelect()
	{
		Stage.Reset();
		Profile();
		// Back with no saved name sets "Enter all fields", capitalised unlike the ok button's
		// message, and the panel survives a frame. Once playerName exists, back closes the panel.
		profile.backButtonClicked();
		Assert.Equal("Enter all fields", profile.status.text);
		Host.Frames(1);
		Assert.False(profileRoot == null);
		PlayerPrefs.SetString("playerName", "Ana");
		profile.backButtonClicked();
		Host.Frames(1);
		Assert.True(profileRoot == null);
		Assert.True(Exists("PlayerCustomizationMenu(Clone)"));

		// A fresh panel is needed because the previous root was destroyed.
		Profile();
		profile.countryClicked();
		Host.Frames(1);
		Assert.True(profileRoot == null);
		Assert.True(Exists("TeamSelectMenu(Clone)"));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void EachLanguageButtonSelectsItsLanguageAndBackGoesToMainMenu()
	{
		Stage.Reset();
		LanguageMenuListeners menu;
		using (Host.Scene()) menu = Stage.Add<LanguageMenuListeners>("LanguageMenu");
		Host.Frames(1);
		string[] buttons = { "english", "french", "chinese", "arabic", "spanish", "german", "japanese", "russian", "italian", "portuguese", "korean" };
		// Each handler is called by name through SendMessage ("french" becomes frenchBtn), and the
		// language is read right after, giving one language per button in order.
		string[] seen = buttons.Select(b => { menu.SendMessage(b + "Btn"); return Localization.language; }).ToArray();
		Assert.Equal(new[] { "English", "French", "Chinese", "Arabic", "Spanish", "German", "Japanese", "Russian", "Italian", "Portuguese", "Korean" }, seen);
		MenuManager.state = MenuManager.MenuState.VERSUS_MENU;
		menu.BackBtn();
		Assert.Equal(MenuManager.MenuState.MAIN_MENU, MenuManager.state);
		Assert.Equal(new[] { "MainMenu" }, Application.loadRequests);
	}

	/// <summary>
	/// Sets selectedPlayer_0, builds a fresh LevelsMap and calls SetProgressOfThisPlayer after one
	/// frame.
	/// </summary>
	void MapOf(int player)
	{
		PlayerPrefs.SetInt("selectedPlayer_0", player);
		LevelsOfPlayer map;
		using (Host.Scene()) map = Stage.Add<LevelsOfPlayer>("LevelsMap");
		Host.Frames(1);
		map.SetProgressOfThisPlayer();
	}

	[Fact]
	public void LevelsMapShowsOnlyTheSelectedPlayersFinishedLevels()
	{
		Stage.Reset();
		int[] stars = { 3, 1, 2 };
		// Writes unlock and star keys for levels 1 to 3, all under the 1_ prefix, with stars 3, 1
		// and 2.
		for (int i = 1; i <= 3; i++)
		{
			GameConstants.unlockItem("1_Level_" + i);
			PlayerPrefs.SetInt("1_Level_" + i + "_Stars", stars[i - 1]);
		}
		MapOf(1);
		Assert.Equal(new[] { 1, 2, 3 }, LevelsMap.Progress.Keys.OrderBy(k => k));
		Assert.Equal(stars, new[] { 1, 2, 3 }.Select(l => LevelsMap.Progress[l]));

		// No key was written for player 2, so the progress map must be empty.
		MapOf(2);
		Assert.Empty(LevelsMap.Progress);
		Assert.Empty(Host.errors);
	}

	CoinsRewardManager RewardDialog()
	{
		CoinsRewardManager dialog;
		using (Host.Scene())
		{
			dialog = Stage.Add<CoinsRewardManager>("CoinsRewardDialog");
			dialog.loadingScreen = new GameObject("LoadingScreen");
		}
		Host.Frames(1);
		return dialog;
	}

	[Fact]
	public void CoinsRewardIsShownOnceAndAcceptingAddsFiftyAndLoadsTheNextLevel()
	{
		Stage.Reset();
		// From 120 coins, accepting adds 50 to reach 170. It also hides the dialog and requests
		// MainMenu, the second registered level name.
		GameConstants.updateCoins(120);
		Application.levelNames.AddRange(new[] { "Splash", "MainMenu" });
		CoinsRewardManager dialog = RewardDialog();
		Assert.True(dialog.gameObject.activeSelf);
		dialog.onClick_AcceptReward();
		Assert.Equal(170, GameConstants.getCoins());
		Assert.Equal(new[] { "MainMenu" }, Application.loadRequests);
		Assert.False(dialog.gameObject.activeSelf);
		Assert.True(LoadingScreen.CoinsRewardReceivedok);

		// Two reopenings after Stage.Reset(false) must keep the dialog hidden and the coins at
		// 170, so the reward is given only once.
		for (int i = 0; i < 2; i++)
		{
			Stage.Reset(false);
			Assert.False(RewardDialog().gameObject.activeSelf);
		}
		Assert.Equal(170, GameConstants.getCoins());
		Assert.Empty(Host.errors);
	}

	CrossPromotionManager QuitDialog()
	{
		CrossPromotionManager dialog;
		using (Host.Scene()) dialog = Stage.Add<CrossPromotionManager>("QuitDialog");
		Host.Frames(1);
		return dialog;
	}

	[Fact]
	public void QuitDialogButtonsRecordTheirEventsAndYesQuits()
	{
		Stage.Reset();
		CrossPromotionManager dialog = QuitDialog();
		// No, More and Yes each record one analytics event with a counter of 1, 2 and 3 in click
		// order. Only Yes sets quitRequested.
		dialog.NoButtonClicked();
		dialog.MoreButtonClicked();
		Assert.False(Application.quitRequested);
		dialog.onClickQuit();
		Assert.True(Application.quitRequested);
		Assert.Equal(new[] { "MoreGameButtonNO Nobutton 1", "MoreGameButtonMore morebutton 2", "MoreGameButtonYes yesbutton 3" },
			UnityEngine.Analytics.Analytics.recorded.Select(e => e.Key + " " + string.Join(",", e.Value.Select(v => v.Key + " " + v.Value))));
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void QuitDialogNoAndYesRestoreTheTimeScaleFromBeforeTheDialog()
	{
		Stage.Reset();
		CrossPromotionManager dialog = QuitDialog();
		// Both exits start from a timeScale of 0.5. With alreadytimescale true they leave time at
		// 0, and otherwise they restore it to 1.
		foreach (bool paused in new[] { true, false })
		{
			FeatureImage.alreadytimescale = paused;
			Time.timeScale = 0.5f;
			dialog.NoButtonClicked();
			Assert.Equal(paused ? 0f : 1f, Time.timeScale);
			Time.timeScale = 0.5f;
			dialog.onClickQuit();
			Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		}
	}

	/// <summary>
	/// Starts from Stage.Reset, sets the displayAds pref and the match flag, then builds the banner
	/// next to an AdController, so one test can call it several times.
	/// </summary>
	void Banner(int flag, int ads = 1)
	{
		Stage.Reset();
		PlayerPrefs.SetInt("displayAds", ads);
		AdConstants.shouldBannerShowInMatch = flag;
		using (Host.Scene())
		{
			AdUi();
			Stage.Add<BannerManager>("Banner");
		}
		Host.Frames(1);
	}

	[Fact]
	public void BannerShowsOnlyWithAdsOnAndTheMatchFlagSet()
	{
		// Flag 1 with ads on loads a standard bottom banner and then displays it. Flag 0, or
		// displayAds set to 0, sends nothing.
		Banner(1);
		Assert.Equal(new[] { "loadBanner BANNER BOTTOM", "displayBanner" }, IronSource.Agent.requests);
		Assert.Equal(IronSourceBannerSize.BANNER, IronSource.Agent.lastBannerSize);
		Assert.Equal(IronSourceBannerPosition.BOTTOM, IronSource.Agent.lastBannerPosition);
		Assert.Empty(Host.errors);

		Banner(0);
		Assert.Empty(IronSource.Agent.requests);
		Banner(1, 0);
		Assert.Empty(IronSource.Agent.requests);
		Assert.Empty(Host.errors);
	}
}
