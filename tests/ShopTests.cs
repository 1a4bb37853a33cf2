/*
 * Tests for the insufficient-coins dialog opened from the gym, the knockout result dialog, and the
 * match cash counter. The dialog's confirm event is a private static delegate; Subscribers reads
 * it through reflection so tests can count or null-check its handlers, and CountOk adds one
 * counted handler. Each test resets the stage, then sets coins, game mode or the winner flag
 * before building its objects.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class ShopTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this count starts at 0 every time.
	/// </summary>
	int okCalls;
	void CountOk() { okCalls++; }

	/// <summary>Taps buy-strength (40: price 250) on the gym and returns the dialog it opened.</summary>
	static InsufficientAmountDialogListener ShortBuy(PlayerEfficiencyMenuListener gym)
	{
		gym.increaseStrengthButton();
		Host.Frame();
		return Object.FindObjectOfType<InsufficientAmountDialogListener>();
	}

	static Delegate Subscribers()
	{
		// Reads the event's backing field; it is null once no handler is subscribed.
		FieldInfo f = typeof(InsufficientAmountDialogListener).GetField("AlertDialogConfirmButtonClicked", BindingFlags.Static | BindingFlags.NonPublic);
		return (Delegate)f.GetValue(null);
	}

	[Fact]
	public void ShortOfCoinsTheDialogShowsTheShortfallAndOkFiresTheHandlersOnce()
	{
		Stage.Reset();
		// With 100 coins against a price of 250, the dialog shows a shortfall of 150, and neither
		// coins nor strength change.
		GameConstants.updateCoins(100);
		PlayerEfficiencyMenuListener gym = GymTests.Open();
		InsufficientAmountDialogListener dialog = ShortBuy(gym);
		Assert.Equal("InSufficient Coins", dialog.descriptionLabel.text);
		Assert.Equal("150", dialog.neededCoinsLabel.text);
		Assert.Equal(100, GameConstants.getCoins());
		Assert.Equal("40", gym.player_current_strengthValue.text);

		// Added alongside the handler the gym subscribed when it opened the dialog.
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += CountOk;
		dialog.okButtonClicked();
		Host.Frame();
		Assert.Equal(1, okCalls);
		Assert.Single(Subscribers().GetInvocationList()); // the gym's handler ran and unsubscribed itself
		Assert.True(dialog == null);
		// Exactly one sound plays for the ok tap.
		Assert.Single(Host.soundsPlayed);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void CloseDropsTheSubscribersAndWatchVideoAsksTheAdControllerForARewardedVideo()
	{
		Stage.Reset();
		GameConstants.updateCoins(100);
		PlayerEfficiencyMenuListener gym = GymTests.Open();
		InsufficientAmountDialogListener dialog = ShortBuy(gym);
		InsufficientAmountDialogListener.AlertDialogConfirmButtonClicked += CountOk;
		// Close clears the event entirely and destroys the dialog, so CountOk is never called
		// afterwards.
		dialog.closeButtonClicked();
		Host.Frame();
		Assert.True(dialog == null);
		Assert.Null(Subscribers());
		ShortBuy(gym).okButtonClicked();
		Assert.Equal(0, okCalls);

		dialog = ShortBuy(gym);
		// Watch_Video only sets the reward and ad states; it requests no video, leaves coins at
		// 100 and keeps the dialog open.
		dialog.Watch_Video();
		Host.Frame();
		Assert.Equal(GameConstants.AdRewardStates.Insufficient, GameConstants.rewardCurrentState);
		Assert.Equal(AdConstants.States.OnRewarded, AdConstants.currentState);
		Assert.Empty(IronSource.Agent.requests);
		Assert.Equal(100, GameConstants.getCoins());
		Assert.True(dialog != null);

		// Once a rewarded video is available, the click sends exactly one showRewardedVideo
		// request.
		IronSource.Agent.rewardedVideoAvailable = true;
		dialog.WatchVideoAdsClicked();
		Assert.Equal(new[] { "showRewardedVideo" }, IronSource.Agent.requests);
		Assert.Empty(Host.errors);
	}

	/// <summary>Shows the knockout result dialog, built as a prefab, for a winner (1) or a loser (0).</summary>
	static koFinalDialogueListener ShowKo(int winner)
	{
		GameConstants.isSuddenMatchWinner = winner;
		koFinalDialogueListener.descriptionText = "Result";
		GameObject prefab = new GameObject("KoFinalDialogue");
		using (Host.Scene())
		{
			koFinalDialogueListener ko = prefab.AddComponent<koFinalDialogueListener>();
			ko.descriptionLabel = Stage.Add<UILabel>("Description", prefab.transform);
			ko.descriptionLabel.gameObject.AddComponent<UILocalize>();
			ko.coinLabel = Stage.Add<UILabel>("Coins", prefab.transform);
			ko.coinLabel.gameObject.AddComponent<NGUICountingLabelScript>().endingValue = 99;
			ko.alertBoxBody = Stage.Child("Body", prefab.transform);
			// The built object becomes the prefab, and an instance of it is shown; three frames
			// let it fill its labels.
			Host.Prefab(prefab);
		}
		koFinalDialogueListener shown = Object.Instantiate(prefab).GetComponent<koFinalDialogueListener>();
		Host.Frames(3);
		return shown;
	}

	[Fact]
	public void AKnockoutWinnerIsCreditedThePrizeOnceAndOkSavesTheTournament()
	{
		Stage.Reset();
		// The winner's prize is 1000 on top of the 500 a reset player holds, making 1500.
		koFinalDialogueListener ko = ShowKo(1);
		Assert.Equal("congratulations!!! you win the knockout tournament", ko.descriptionLabel.text);
		Assert.Equal("1000", ko.coinLabel.text);
		Assert.Equal(1000, ko.coinLabel.GetComponent<NGUICountingLabelScript>().endingValue);
		Assert.Equal(1500, GameConstants.getCoins());

		// Ok leaves coins at 1500, so the prize is credited only once. It saves suddenDeathWinner
		// as 1, sets the menu state and loads no scene.
		ko.okButtonClicked();
		Host.Frame();
		Assert.True(ko == null);
		Assert.Equal(1500, GameConstants.getCoins());
		Assert.Equal(1, PlayerPrefs.GetInt("suddenDeathWinner", -1));
		Assert.Equal(MenuManager.MenuState.SUDDEN_DEATH_MENU, MenuManager.state);
		Assert.Empty(Application.loadRequests);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void AKnockedOutPlayerSeesZeroGetsNothingAndCloseLoadsTheMainMenu()
	{
		Stage.Reset();
		// Preset to 1 so the test can see close overwrite it with 0.
		PlayerPrefs.SetInt("suddenDeathWinner", 1);
		koFinalDialogueListener ko = ShowKo(0);
		Assert.Equal("you are knocked out !!!", ko.descriptionLabel.text);
		Assert.Equal("0", ko.coinLabel.text);
		Assert.Equal(0, ko.coinLabel.GetComponent<NGUICountingLabelScript>().endingValue);
		Assert.Equal(500, GameConstants.getCoins());

		// Close stores 0, sets the menu state and loads MainMenu, while coins stay at 500.
		ko.closeButtonClicked();
		Host.Frame();
		Assert.True(ko == null);
		Assert.Equal(0, PlayerPrefs.GetInt("suddenDeathWinner", -1));
		Assert.Equal(MenuManager.MenuState.SUDDEN_DEATH_MENU, MenuManager.state);
		Assert.Equal(new[] { "MainMenu" }, Application.loadRequests);
		Assert.Empty(Host.errors);
	}

	/// <summary>The match's cash object (at local y 300) with its hidden cash box at local y -200.</summary>
	static CashScript Cash()
	{
		CashScript cash;
		using (Host.Scene())
		{
			cash = Stage.Add<CashScript>("Cash");
			cash.transform.localPosition = new Vector3(0, 300, 0);
			cash.cashBg = Stage.Child("CashBg", cash.transform);
			cash.cashBg.transform.localPosition = new Vector3(0, -200, 0);
			cash.cashBg.SetActive(false);
			cash.valueLabel = Stage.Add<UILabel>("Value", cash.cashBg.transform);
		}
		Host.Frame();
		return cash;
	}

	[Fact]
	public void InADailyChallengePointsShowTheCashBoxWhichSlidesOutThreeSecondsLater()
	{
		Stage.Reset();
		// In a daily challenge the cash object stays active, and each enableNow adds one point, so
		// two calls show "2".
		GameConstants.mode = GameConstants.GameMode.DAILY_CHALLENGE;
		CashScript cash = Cash();
		Assert.True(cash.gameObject.activeSelf);
		CashScript.instance.enableNow();
		CashScript.instance.enableNow();
		Assert.Equal("2", cash.valueLabel.text);
		// The shown box sits at local y 0 at 2.9 s and is back at -200 by 4.1 s.
		Host.Run(2.9f);
		Assert.True(cash.cashBg.activeSelf);
		Assert.Equal(0f, cash.cashBg.transform.localPosition.y, 3);
		Host.Run(1.2f);
		Assert.Equal(-200f, cash.cashBg.transform.localPosition.y, 3);
		Assert.Empty(Host.errors);
	}

	[Fact]
	public void OutsideTheDailyChallengeTheCashHidesAtStart()
	{
		Stage.Reset();
		// Outside the daily challenge the object deactivates itself at start but still registers
		// as CashScript.instance.
		CashScript cash = Cash();
		Assert.False(cash.gameObject.activeSelf);
		Assert.Same(cash, CashScript.instance);
		Assert.Empty(Host.errors);
	}
}
