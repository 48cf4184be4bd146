using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>One test a job of JOBS.md, run from the start with typed commands.</summary>
public class JobTests
{
	/// <summary>
	/// Counts the non-overlapping places where line occurs in said; Regex.Escape makes the line
	/// match literally, so dots or brackets in it match themselves. Three "sound handCprSound"
	/// lines give 3.
	/// </summary>
	static int Count(string said, string line) => Regex.Matches(said, Regex.Escape(line)).Count;

	[Fact]
	public void StartOpensMainMenuWithMusicAndScreenView()
	{
		// A new Play already shows the main menu, so its start-up music and screen view are in
		// Said before any command runs.
		Play p = new Play();
		Assert.Equal("MainMenu", p.Top);
		Assert.Contains("sound menuBGSound", p.Said);
		Assert.Contains("analytics: screen MainMenu", p.Said);
	}

	[Fact]
	public void PlayShowsParticleThenStoryBoardAfterOneSecond()
	{
		Play p = new Play();
		// The two waits add up to one second. At 0.9 s only the particle is shown and the menu is
		// still on top; the extra 0.1 s brings the story board.
		p.Run("tap OnClickPlay|wait 0.9");
		Assert.True(Shown("PlayParticle"));
		Assert.Equal("MainMenu", p.Top);
		p.Run("wait 0.1");
		Assert.Equal("StoryBoard", p.Top);
	}

	[Fact]
	public void SoundButtonTogglesListenerVolumeAndIcons()
	{
		Play p = new Play();
		p.Run("tap SoundOnBtnCallBack");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Shown("MusicOff") && !Shown("MusicOn"));
		// Taps two and three: at least one click sound is printed muted, and the volume is 0 again
		// after the third tap. The fourth tap turns the sound back on.
		Assert.Contains("sound buttonClickSound (muted)", p.Run("tap SoundOnBtnCallBack|tap SoundOnBtnCallBack"));
		Assert.Equal(0f, AudioListener.volume);
		p.Run("tap SoundOnBtnCallBack");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Shown("MusicOn") && !Shown("MusicOff"));
	}

	[Fact]
	public void PrivacyPolicyOkReturnsToTheSameMenu()
	{
		Play p = new Play();
		// Keeps the menu object itself, so Assert.Same proves the OK button returned to that same
		// menu and did not make a new one.
		GameObject menu = Commands.Top();
		p.Run("tap OnClickPrivacyPolicy");
		Assert.Equal("PrivacyPolicy", p.Top);
		p.Run("tap OnOkButtonClicked");
		Assert.Same(menu, Commands.Top());
	}

	[Fact]
	public void MoreGamesOpensTheMoreAppsPage()
	{
		Assert.Contains("Chartboost: more apps at Default", new Play().Run("tap OnClickMoreGames"));
	}

	[Fact]
	public void FeedbackRatesByEmailOrStore()
	{
		Play p = new Play();
		// Three stars out of five lead the rate button to the store page; with two stars it opens
		// an e-mail instead.
		p.Run("tap OnClickFeedBack|tap btnStarClicked 3");
		string[] stars = Enumerable.Range(1, 5).Select(i => Get<UITexture>(i.ToString()).mainTexture.name).ToArray();
		Assert.Equal(new[] { "FullStar", "FullStar", "FullStar", "EmptyStar", "EmptyStar" }, stars);
		// The "\n" ends the expected line right after the bundle id, so nothing may follow it in
		// the URL.
		Assert.Contains("open URL market://details?id=" + Constants.GAME_BUNDLE_ID + "\n", p.Run("tap btnRate"));
		Assert.Equal("MainMenu", p.Top);

		string said = p.Run("tap OnClickFeedBack|tap btnStarClicked 2|tap btnRate");
		// The expected mail link writes spaces as %20 and the line break as %0A, so the game name
		// is turned into the same form before it is compared.
		string name = Constants.GAME_NAME.Replace(" ", "%20");
		Assert.Contains("open URL mailto:feedback@gamestudio.example?subject=Deficiencies%20in%20" + name + "&body=Hello!%20Following%20is%20what%20I%20think%20can%20improve%20the%20game%20" + name + "%0A", said);

		p.Run("tap OnClickFeedBack|tap btnNotNow");
		Assert.Equal("MainMenu", p.Top);
	}

	[Fact]
	public void StoryBoardPlaysItsIntroThenOpensTheRescue()
	{
		Play p = new Play();
		// After 2.3 s the camera's TweenPosition has reached tweenFactor 1, its end. The clouds
		// show, but the help does not until the next 2 s.
		string said = p.Run(ToStoryBoard + "|wait 2.3");
		Assert.Contains("Chartboost: banner at Default", said);
		Assert.Contains("Chartboost: interstitial at MainMenu", said);
		Assert.Contains("sound gameBGSound", said);
		Assert.Equal(1f, Get<TweenPosition>("Camera").tweenFactor);
		Assert.True(Shown("Clouds") && !Shown("Help"));
		Assert.Contains("sound helpSound", p.Run("wait 2"));
		Assert.True(Shown("Help"));
		p.Run("tap OnTapHelp|wait 6.3");
		Assert.True(!Shown("Help") && Shown("Doctor") && !Shown("Next"));
		p.Run("wait 4");
		Assert.True(Shown("Next"));
		// Every tweener on the camera is back at factor 0, so the camera has returned to where it
		// started.
		Assert.All(Commands.Find("Camera").GetComponents<UITweener>(), t => Assert.Equal(0f, t.tweenFactor));
		p.Run("tap NextButtonClick");
		Assert.Equal("RescueScreen", p.Top);

		// A tap on help after the camera went back starts no second zoom.
		p = new Play();
		// Here the tap on help comes after 9 s, when the camera has already gone back; six more
		// seconds still bring up Next, and the camera tweens stay at 0.
		p.Run(ToStoryBoard + "|wait 9|tap OnTapHelp|wait 6");
		Assert.True(Shown("Next"));
		Assert.All(Commands.Find("Camera").GetComponents<UITweener>(), t => Assert.Equal(0f, t.tweenFactor));
	}

	[Fact]
	public void RescueRunsEveryStepToTheCallingScreen()
	{
		Play p = new Play();
		// Opening the first aid box shows the first grid and starts the towel step; each wait lets
		// a timed step end before the next drop.
		p.Run(ToRescue + "|tap FirstAidBox|wait 1.1");
		Assert.True(Shown("Grid1") && !Shown("FirstAidBox") && Shown("TowelGesture") && Draggable("Towel"));
		p.Run("drop Towel Mouth|wait 0.5");
		Assert.Equal(-300f, Commands.Find("Towel").transform.position.x);
		Assert.Contains("particles EmitShineParticles", p.Run("drop Towel Forehead|wait 1.1"));
		Assert.Equal(200f, Commands.Find("Towel").transform.position.y);
		Assert.Equal(0.5f, Get<UITexture>("Wound").alpha);

		// The progress bar is shown 3.8 s after the mask goes on and is gone 0.4 s later.
		p.Run("drop OxygenMask Mouth|wait 3.8");
		Assert.True(Shown("Progress"));
		p.Run("wait 0.4");
		Assert.False(Shown("Progress"));
		p.Run("wait 1");
		Assert.True(Shown("Eyes") && !Shown("EyeLid") && Shown("TowelInGrid") && !Shown("TowelOnScreen"));
		p.Run("wait 2");
		Assert.Equal(-300f, Commands.Find("Towel").transform.position.x);
		Assert.True(Shown("Next2") && !Draggable("Hands"));

		// Item 4 is set unlocked and isInjectionLocked is set true before the vitals step, so
		// after the stethoscope the injection is draggable and its hint is hidden. Compare the
		// untouched state, where the hint shows and the injection cannot be dragged.
		GameManager.Instance.injectionDictionary["4"].isLocked = false;
		GameManager.Instance.isInjectionLocked = true;
		p.Run("tap OnNextButtonClicked|wait 2.1");
		Assert.True(!Shown("Grid1") && Draggable("Vitals"));
		Assert.Contains("sound stethoScopeSound", p.Run("drop Vitals Heart|wait 5.2"));
		Assert.True(Draggable("Injection") && !Shown("InjectionHint"));

		p.Run("drop Injection Arm|wait 2.1");
		Assert.Equal(170f, Commands.Find("Injection").transform.position.x);
		Assert.True(Shown("InjectionGesture2") && Get<BoxCollider>("Plunger").enabled);
		// Pressing the plunger back ends the injection step, and 1.9 s later the antiseptic can be
		// dragged.
		p.Run("tap InjectionTool.OnPressInjectionBack|wait 1.9");
		Assert.True(Draggable("Antiseptic"));
		p.Run("drop Antiseptic WoundSpot|wait 0.1");
		Assert.True(Draggable("Bandage"));
		p.Run("drop Bandage BandageSpot|wait 1.1");
		Assert.True(Shown("Next"));
		p.Run("tap NextButtonClick");
		Assert.Equal("CallingScreen", p.Top);
	}

	[Fact]
	public void HandCprUnlocksByVideoAndTakesThreePushes()
	{
		Play p = new Play();
		// Tapping the locked hand CPR item opens the video pop-up with that item's name and
		// picture.
		p.Run(ToNext2 + "|tap OnHandCPRClicked 1");
		Assert.Equal("WatchVideoPopUp", p.Top);
		Assert.Equal("Hand CPR", Get<UILabel>("Name").text);
		Assert.Equal((90, 60), (Get<UITexture>("Picture").width, Get<UITexture>("Picture").height));

		p.Run("tap OnWatchVideoButtonClicked|wait 0.1");
		Assert.Equal("CongratzPopUp", p.Top);
		Assert.Equal("Hand CPR", Get<UILabel>("Name").text);
		Assert.Equal(180, Get<UITexture>("Picture").width);
		Assert.True(!Shown("HandCPRLock") && Draggable("Hands"));
		p.Run("wait 6.1");
		Assert.Equal("RescueScreen", p.Top);

		p.Run("drop Hands Chest|wait 0.8");
		// Four presses; the fourth comes only 0.5 s after the third and is refused, so the CPR
		// sound is counted three times.
		string said = p.Run("press Hands|wait 1.2|press Hands|wait 1.2|press Hands|wait 0.5|press Hands");
		Assert.Equal(3, Count(said, "sound handCprSound"));
		Assert.Contains("Hands takes no press now", said);
		p.Run("wait 2");
		Assert.Equal(-200f, Commands.Find("Hands").transform.position.x);
		Assert.True(Shown("Next2") && !Shown("Progress"));

		// A second play on the same prefs finds hand CPR still unlocked and its lock icon hidden.
		new Play(p.prefs).Run(ToRescue);
		Assert.False(GameManager.Instance.handPushDictionary["1"].isLocked);
		Assert.False(Shown("HandCPRLock"));
	}

	[Fact]
	public void InjectionPopupCancelGoesOnWithAntisepticAndVideoUnlocksIt()
	{
		Play p = new Play();
		p.Run(ToVitalsDone);
		Assert.True(Shown("InjectionHint") && !Draggable("Injection"));
		p.Run("tap OnInjectionClicked 4");
		// 116 by 290 keeps the 36 to 90 ratio of the first picture: 290 × 0.4 = 116, as
		// UIWidget.height gives when the ratio is kept based on height.
		Assert.Equal((36, 90), (Get<UITexture>("Picture").width, Get<UITexture>("Picture").height));
		// Cancel leaves the injection locked and moves on to the antiseptic step instead.
		p.Run("tap OnCancelButtonClicked");
		Assert.Equal("RescueScreen", p.Top);
		Assert.True(Draggable("Antiseptic") && !Draggable("Injection"));

		p.Run("tap OnInjectionClicked 4|tap OnWatchVideoButtonClicked|wait 0.1");
		Assert.Equal((116, 290), (Get<UITexture>("Picture").width, Get<UITexture>("Picture").height));
		Assert.True(Draggable("Injection") && !Draggable("Antiseptic"));
		Assert.False(GameManager.Instance.injectionDictionary["4"].isLocked);
		// The video unlocks only the item that was offered; hand CPR stays locked.
		Assert.True(GameManager.Instance.handPushDictionary["1"].isLocked);
	}

	[Fact]
	public void WatchVideoPopupButtonsAndTryLater()
	{
		Play p = new Play();
		p.Run("tap GameNavigationController.PushPanel DinnerDate|tap GridItemClick 0|tap OnStoreButtonClicked");
		Assert.Equal("Store", p.Top);
		p.Run("tap OnCloseButtonClicked|tap GridItemClick 0");
		Assert.Contains("store: purchase unlock_everything: not paid", p.Run("tap OnUnlockEverythingClicked|wait 0.1"));
		Assert.Equal("DinnerDate", p.Top);

		// After novideo no rewarded video is on offer, so asking for one opens the try-later
		// pop-up instead of playing.
		p.Run("novideo|tap GridItemClick 0|tap OnWatchVideoButtonClicked");
		Assert.Equal("TryLaterVideoPopUp", p.Top);
		p.Run("tap OnOKButtonClicked|tap GridItemClick 0|tap OnWatchVideoButtonClicked|tap OnUnlockEverythingClicked|wait 0.1");
		Assert.Equal("DinnerDate", p.Top);
		Assert.True(GameManager.Instance.voilinDictionary["0"].isLocked && !InAppPurchases.Instance.EverythingUnlocked);
		Assert.False(Shown("Violinist"));
	}

	[Fact]
	public void StoreCategoryVideoUnlocksItsItemAndGreysItsButton()
	{
		Play p = new Play();
		// Category three in the store unlocks the violin by video without a pop-up first; its lock
		// is hidden at once.
		p.Run("tap GameNavigationController.PushPanel DinnerDate|tap GameNavigationController.PushPanel Store|tap OnCategoryThreeClicked|wait 0.1");
		Assert.Equal("Voilin", Get<UILabel>("Name").text);
		Assert.Equal((290, 200), (Get<UITexture>("Picture").width, Get<UITexture>("Picture").height));
		Assert.False(Shown("Lock"));
		p.Run("wait 6.1|tap GameNavigationController.PushPanel Store");
		// After the unlock the store shows that item's video button greyed and disabled, while the
		// hand CPR button stays live.
		Assert.Equal("WatchGreyed", Get<UITexture>("VoilinVideo").mainTexture.name);
		Assert.False(Get<UIButton>("VoilinVideo").isEnabled);
		Assert.True(Get<UIButton>("HandCPRVideo").isEnabled);

		// A second tap on an item that is already unlocked asks for no video.
		Assert.DoesNotContain("rewarded video", p.Run("tap OnCategoryThreeClicked"));
		p.Run("tap GameNavigationController.PushPanel Store");
		Assert.Contains("store: restore unlock_everything: not paid", p.Run("tap OnRestoreButtonClicked|wait 0.1"));
		Assert.Contains("store: purchase unlock_everything: not paid", p.Run("tap OnUnlockEverythingClicked|wait 0.1"));
		p.Run("tap GameNavigationController.PushPanel Store|tap OnCloseButtonClicked");
		Assert.Equal("DinnerDate", p.Top);
		Assert.True(GameManager.Instance.handPushDictionary["1"].isLocked);
	}

	[Fact]
	public void CallingScreenRevealsTheChatInFiveSends()
	{
		Play p = new Play();
		p.Run("tap GameNavigationController.PushPanel CallingScreen");
		Assert.Contains("sound msgTypingSound", p.Run("wait 5"));
		for (int i = 1; i <= 5; i++)
		{
			Assert.False(Shown("Sent" + i));
			Assert.Contains("sound msgSendingSound", p.Run("tap OnSentButtonClicked"));
			Assert.True(Shown("Sent" + i) && Shown("Received" + i));
		}
		Assert.False(Shown("Next"));
		Assert.Contains("particles EmitShineParticles", p.Run("wait 1"));
		Assert.True(Shown("Next"));
		p.Run("tap OnNextButtonClicked");
		Assert.Equal("DinnerDate", p.Top);
	}

	[Fact]
	public void DinnerDateAddsGlassesCandlesAndTheUnlockedViolinist()
	{
		Play p = new Play();
		p.Run("tap GameNavigationController.PushPanel DinnerDate|tap GridItemClick 1|tap GridItemClick 2");
		Assert.True(Shown("Glass1") && Shown("Glass2") && Shown("Candle1") && Shown("Candle2"));
		Assert.False(Get<UIButton>("1").isEnabled);
		p.Run("tap GridItemClick 0");
		Assert.Equal("WatchVideoPopUp", p.Top);
		p.Run("tap OnWatchVideoButtonClicked|wait 6.2");
		Assert.Contains("sound endGameBGSound", p.Run("tap GridItemClick 0"));
		Assert.True(Shown("Violinist"));
		p.Run("tap PlayNextButton");
		Assert.Equal("FinalScreen", p.Top);
		Assert.True(Shown("Violinist") && Shown("Glass1") && Shown("Candle1"));
	}

	[Fact]
	public void FinalScreenTimelineAndButtons()
	{
		Play p = new Play();
		GameObject menu = Commands.Top();
		p.Run(ToRescue + "|tap NextButtonClick|tap OnNextButtonClicked|tap GridItemClick 1");
		string said = p.Run("tap PlayNextButton|wait 1.9");
		Assert.Contains("Chartboost: interstitial at GameOver", said);
		Assert.True(Shown("Glass1") && !Shown("Candle1") && !Shown("Violinist") && !Shown("PopUp"));
		Assert.True(AdvertisementManager.Instance.firstSessionPlayed);
		p.Run("wait 0.2");
		Assert.True(Shown("PopUp") && !Shown("Buttons"));
		p.Run("wait 1");
		Assert.True(Shown("Buttons") && Shown("Particles"));
		Assert.Contains("sound dailyBonusSound", p.Run("wait 0.7"));
		Assert.Contains("share: Hey, Checkout this awesome game, its just amazing.", p.Run("tap OnShareButtonClicked"));
		Assert.Contains("Chartboost: more apps", p.Run("tap OnMoreGamesButtonClicked"));

		Assert.Contains("Chartboost: banner at Default", p.Run("tap OnRestartButtonClicked"));
		Assert.Equal("StoryBoard", p.Top);
		p.Run("tap NextButtonClick|tap NextButtonClick|tap OnNextButtonClicked|tap PlayNextButton");
		Assert.Contains("Chartboost: banner hidden", p.Run("tap OnHomeButtonClicked"));
		Assert.Equal("MainMenu", p.Top);
		Assert.NotSame(menu, Commands.Top());
	}

	[Fact]
	public void PaidPurchaseUnlocksEverything()
	{
		Play p = new Play();
		// BillingStore.paid is static, so from here on every purchase or restore in this play
		// answers paid.
		BillingStore.paid = true;
		string said = p.Run("tap GameNavigationController.PushPanel Store|tap OnUnlockEverythingClicked|wait 0.1");
		Assert.Contains("sound iapSuccessSound", said);
		Assert.Equal("StoreCongratzPopUp", p.Top);
		GameManager gm = GameManager.Instance;
		// One paid purchase unlocks all three items.
		Assert.All(new[] { gm.handPushDictionary["1"], gm.injectionDictionary["4"], gm.voilinDictionary["0"] }, item => Assert.False(item.isLocked));
		p.Run("wait 6.1");
		Assert.Equal("MainMenu", p.Top);
		p.Run("tap GameNavigationController.PushPanel Store");
		Assert.False(Get<UIButton>("UnlockEverything").isEnabled);
		Assert.Equal("BuyGreyed", Get<UITexture>("UnlockEverything").mainTexture.name);
	}

	[Fact]
	public void SurpriseBoxOffersTheFirstLockedItemOnce()
	{
		Play p = new Play();
		// No box at 24.4 s; it appears with its shine before 25.1 s.
		p.Run("wait 24.4");
		Assert.False(Shown("SurprizeBox"));
		Assert.Contains("particles EmitShineParticles", p.Run("wait 0.7"));
		// A cancel, or no video, clears the box's claim: another video's reward leaves the box be.
		p.Run("tap SurprizeBox.OnSurprizeBoxClicked|tap OnCancelButtonClicked|tap GameNavigationController.PushPanel Store|tap OnCategoryTwoClicked|wait 6.2");
		Assert.True(Shown("SurprizeBox"));
		p.Run("novideo|tap SurprizeBox.OnSurprizeBoxClicked|tap OnWatchVideoButtonClicked|tap OnOKButtonClicked");
		ChartboostSDK.Chartboost.videoAvailable = true;
		p.Run("tap GameNavigationController.PushPanel Store|tap OnCategoryThreeClicked|wait 6.2");
		Assert.True(Shown("SurprizeBox"));
		p.Run("tap SurprizeBox.OnSurprizeBoxClicked");
		Assert.Equal("Hand CPR", Get<UILabel>("Name").text);
		p.Run("tap OnWatchVideoButtonClicked|wait 0.1");
		Assert.False(Shown("SurprizeBox"));
		// Once claimed, the box stays gone, even 30 s into a new play on the same prefs.
		new Play(p.prefs).Run("wait 30");
		Assert.False(Shown("SurprizeBox"));

		p = new Play();
		// With firstSessionPlayed set, the next play on the same prefs shows the box between 9.9
		// and 10.1 s instead of after about 25 s.
		AdvertisementManager.Instance.firstSessionPlayed = true;
		new Play(p.prefs).Run("wait 9.9");
		Assert.False(Shown("SurprizeBox"));
		Commands.Run("wait 0.2");
		Assert.True(Shown("SurprizeBox"));
	}

	[Fact]
	public void CharacterSelectionEmitsAndOpensTheStoryBoard()
	{
		Play p = new Play();
		Assert.Contains("particles EmitSlectionParticle", p.Run("tap GameNavigationController.PushPanel SelectionScreen|tap OnCharacterSelection 2"));
		// The character number is kept on GameManager, and the story board opens 1.5 s later.
		Assert.Equal(2, GameManager.Instance.characterSelectedNumebr);
		p.Run("wait 1.5");
		Assert.Equal("StoryBoard", p.Top);
	}

	[Fact]
	public void DailyBonusCloseReturns()
	{
		Play p = new Play();
		GameObject menu = Commands.Top();
		p.Run("tap GameNavigationController.PushPanel DailyBonusPopUp");
		Assert.Equal("DailyBonusPopUp", p.Top);
		p.Run("tap OnCloseButtonClicked");
		// Closing the bonus pop-up must bring back the very menu object that was on top before.
		Assert.Same(menu, Commands.Top());
	}

	[Fact]
	public void PauseStallsTimedStepsUntilUnpaused()
	{
		Play p = new Play();
		// While paused, five seconds pass with no clouds and the camera tween still at 0. After
		// unpausing, 2.2 s is enough to show the clouds.
		p.Run(ToStoryBoard + "|tap GameManager.PauseGame|wait 5");
		Assert.False(Shown("Clouds"));
		Assert.Equal(0f, Get<TweenPosition>("Camera").tweenFactor);
		p.Run("tap GameManager.UnPauseGame|wait 2.2");
		Assert.True(Shown("Clouds"));
	}

	[Fact]
	public void SoundManagerMutesAndSwitchesLoops()
	{
		Play p = new Play();
		// PlayMuteSound makes the next click sound print muted; PlayUnMuteSound brings back the
		// plain line, checked up to its "\n".
		Assert.Contains("sound buttonClickSound (muted)", p.Run("tap SoundManager.PlayMuteSound|tap OnClickMoreGames"));
		Assert.Contains("sound buttonClickSound\n", p.Run("tap SoundManager.PlayUnMuteSound|tap OnClickMoreGames"));
		AudioSource loop = SoundManager.Instance.inGameLoopAudioSource;
		Assert.Contains("sound creamApplySound", p.Run("tap SoundManager.PlayCreamApplySound"));
		Assert.Contains("sound handcpr2Sound", p.Run("tap SoundManager.PlayHandCpr2Sound"));
		// Hand CPR 2 plays on the in-game loop source, and StopInGameLoop stops that same source.
		Assert.True(loop.isPlaying && loop.clip.name == "handcpr2Sound");
		p.Run("tap SoundManager.StopInGameLoop");
		Assert.False(loop.isPlaying);
		Assert.Contains("sound menuBGSound", p.Run("tap SoundManager.PlayMenuBackgroundSound"));
	}
}
