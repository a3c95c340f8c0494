/*
 * Checks single game rules, calling game methods directly where a full play-through isn't needed.
 * Results are read from the console log the GameTest base collects and from object state. A clip
 * with no WAV file loads as one second long, and the audio tests' waits are timed on that.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

	[Fact]
	public void ClipPathsFollowTheSceneFolderAndLanguage() {
		// Scene 1 with Hebrew gives the folder Scene01/Hebrew, so the scene number is padded to
		// two digits.
		info.audioManager.PlaySequence(new[] { "1c" }, 1, AudioManager.CHANNEL_FX, null, MainNav.LANGUAGE_HEBREW);
		Assert.True(Played("Scene01/Hebrew/1c"));
	}

	[Fact]
	public void ASequencePlaysClipAfterClipAndCompletesOnceUnlessStopped() {
		int done = 0;
		// Scene 13 plays from the Effects folder. Each clip lasts one second, so b starts at 1 s
		// and ends at 2 s. That means b is heard by 1.5 s and the callback fires once between 1.5
		// and 4.5 s.
		info.audioManager.PlaySequence(new[] { "a", "b" }, 13, AudioManager.CHANNEL_FX, () => done++);
		player.Wait(0.5f);
		Assert.True(Played("Effects/a"));
		Assert.False(Played("Effects/b"));
		player.Wait(1);
		Assert.True(Played("Effects/b"));
		Assert.Equal(0, done);
		player.Wait(3);
		Assert.Equal(1, done);
		// The second FX sequence replaces the first before its callback runs, and stopping AUX
		// drops that channel's callback, so done stays 1.
		info.audioManager.PlaySequence(new[] { "c" }, 13, AudioManager.CHANNEL_FX, () => done++);
		info.audioManager.PlaySequence(new[] { "d" }, 13, AudioManager.CHANNEL_FX, null);
		info.audioManager.PlaySequence(new[] { "e" }, 13, AudioManager.CHANNEL_AUX, () => done++);
		info.audioManager.StopSequence(AudioManager.CHANNEL_AUX);
		player.Wait(2);
		Assert.Equal(1, done);
	}

	[Fact]
	public void AReloadedSceneHearsEachEffectOnce() {
		// After the host is cleared and the scene is built again, the menu effect plays once
		// rather than once per build.
		EngineHost.Clear();
		nav = ExampleScene.Build();
		player.Frame(false);
		player.Click("openclose");
		Assert.Equal(1, Count("Playing Voiceover/Effects/game-menu-open1"));
	}

	/// <summary>
	/// The cases are the day before the first day, the first day, the eighth day, the day after it,
	/// and an eighth day in a later year.
	/// </summary>
	[Theory]
	[InlineData("2026-12-04", 0)]
	[InlineData("2026-12-05", 1)]
	[InlineData("2026-12-12", 8)]
	[InlineData("2026-12-13", 0)]
	[InlineData("2029-12-09", 8)]
	public void TheDayOfChanukahRunsFromKislev25ForEightDays(string date, int chanukahDay) {
		info.hebrewDateInfo = new HebrewDateInfo(DateTime.Parse(date));
		Assert.Equal(chanukahDay, info.getSystemDayOfChanukah());
	}

	/// <summary>
	/// Prepares the book the way a scene would: the container is made active, navInfo is linked and
	/// the visible state is set. The log is then cleared so that only what follows is checked.
	/// </summary>
	BookScript OpenBook(BookScript.VISIBLE_STATE state) {
		BookScript book = info.MainScripts.book;
		info.MainGameObjects.BookContainer.SetActive(true);
		book.navInfo = info;
		book.visibleState = state;
		Clear();
		return book;
	}

	/// <summary>
	/// The contents open page 1 with no narration, the audio toggle shown and the index hidden. A
	/// song opens its page with its Scene12 voiceover and the opposite buttons.
	/// </summary>
	[Theory]
	[InlineData(BookScript.TOC, 1, null)]
	[InlineData(BookScript.SONGS_SEVIVON_SHAM, 18, "Sevivon-Sham")]
	public void ABookSectionOpensItsPageWithItsNarration(int section, int page, string clip) {
		BookScript book = OpenBook(BookScript.VISIBLE_STATE.Songs);
		book.gotoSection(section);
		Assert.Equal(page, Book().GetPage());
		Assert.Equal(clip == null ? new string[0] : new[] { "Playing Voiceover/Scene12/English-Sephardi/" + clip }, Lines().Where(l => l.StartsWith("Playing")));
		Assert.Equal(section != BookScript.TOC, book.indexButton.activeSelf);
		Assert.Equal(section == BookScript.TOC, book.audioToggle.activeSelf);
	}

	/// <summary>
	/// With Ashkenazi, the Ashkenazi book is shown and reaches page 2 by 0.37 s, with clips from
	/// its own folder. Hebrew uses the Sephardi book at page 3 and the English-Sephardi clip.
	/// </summary>
	[Theory]
	[InlineData(MainNav.LANGUAGE_ENGLISH_ASHKENAZI, 2, "English-Ashkenazi")]
	[InlineData(MainNav.LANGUAGE_HEBREW, 3, "English-Sephardi")]
	public void TheAshkenaziBookAndTimingServeOnlyAshkenazi(int language, int page, string folder) {
		MainNav.currentLanguage = language;
		BookScript book = OpenBook(BookScript.VISIBLE_STATE.Brachot);
		book.startBrachot();
		player.Wait(0.37f);
		bool ashkenazi = language == MainNav.LANGUAGE_ENGLISH_ASHKENAZI;
		Assert.Equal(ashkenazi, book.ashkenaziGO.activeSelf);
		Assert.NotEqual(ashkenazi, book.sefardiGO.activeSelf);
		Assert.Equal(page, Book(ashkenazi).GetPage());
		Assert.True(Played("Scene12/" + folder + "/18"));
	}

	[Fact]
	public void TheBlessingsStopAfterTheThirdAndAZeroTimingHoldsItsPage() {
		BookScript book = OpenBook(BookScript.VISIBLE_STATE.Brachot);
		// With the timing of the ninth blessing entry set to 0, page 9 is logged but page 10 never
		// is. Only clips 18, 220 and 221 play, and the book reads page 14 at the end.
		book.brachot[8].timing = 0;
		book.startBrachot();
		player.Wait(6);
		string[] played = Lines().Where(l => l.StartsWith("Playing")).ToArray();
		Assert.Equal(new[] { "18", "220", "221" }, played.Select(l => l.Substring(l.LastIndexOf('/') + 1)));
		Assert.True(Logged("Book page 9"));
		Assert.False(Logged("Book page 10"));
		Assert.Equal(14, Book().GetPage());
	}

	[Theory]
	[InlineData(210, 4)]
	[InlineData(36, 8)]
	public void ADraggedWheelChoosesTheNearestDay(float end, int day) {
		StartScene(2, 0);
		player.Wait(2.1f);
		// The drag follows a 50-pixel circle round the wheel's screen centre, from 60 degrees to
		// the end angle. 210 degrees chooses day 4 and 36 degrees chooses day 8.
		Vector3 c = Player.ScreenPoint("Wheel");
		float a = 60 * Mathf.Deg2Rad, b = end * Mathf.Deg2Rad;
		player.Drag(c.x + 50 * Mathf.Cos(a), c.y + 50 * Mathf.Sin(a), c.x + 50 * Mathf.Cos(b), c.y + 50 * Mathf.Sin(b));
		player.Wait(1.2f);
		Assert.True(Logged("Analytics event: SpinnerChoose DRAG " + day + " -1") && Said(2, "6a-" + day));
	}

	[Fact]
	public void AShortDragIsATapAndTheRightColourAwayFromTheGhostJustGoesBack() {
		ToCandles(2);
		int k = RightCandle();
		Vector3 p = Player.ScreenPoint("UserCandle" + k);
		// A 6-pixel drag counts as a tap and plays the colour hint.
		player.Drag(p.x, p.y, p.x + 6, p.y);
		Assert.True(Played("Scene10/English-Sephardi/8-" + info.currentColorToPlace.id));
		player.Wait(1.2f);
		Clear();
		// Dropping the right candle on candle 8 instead of the ghost plays nothing and puts the
		// candle back at its start point. The ghost keeps its material and no coin is added.
		player.Drag("UserCandle" + k, "MenorahCandle8");
		player.Wait(3.5f);
		Assert.DoesNotContain(Lines(), l => l.StartsWith("Playing"));
		Assert.Equal(p, Player.ScreenPoint("UserCandle" + k));
		MenorahCandle ghost = info.MainScripts.menorahCandles[0];
		Assert.Same(ghost.ghostMaterial, ghost.renderer.sharedMaterial);
		Assert.Equal(0, CoinHolderScript.currentTotal);
	}

	[Fact]
	public void AfterAResetTheNextCoinSitsAtTheStackOffset() {
		CoinHolderScript holder = info.MainScripts.coinHolder;
		// reset starts the stack over, so the single new coin sits exactly at offset.
		holder.addCoins(2);
		holder.reset();
		holder.addCoins(1);
		Assert.Equal(1, CoinHolderScript.currentTotal);
		Assert.Equal(holder.offset, Coins().Single().transform.position);
	}

	[Fact]
	public void GiftBoxesIgnoreTapsWhileAPresentShowsAndRefillTheirPresents() {
		StartScene(4, 1);
		player.Click("GiftBox1");
		player.Click("GiftBox2");
		// Tapping box 2 while box 1's present is showing leaves box 2 closed.
		Assert.True(info.MainScripts.gifts.gifts[1].gameObject.activeSelf);
		player.Wait(3.2f);
		for (int i = 2; i <= 4; i++) {
			player.Click("GiftBox" + i);
			player.Wait(3.2f);
		}
		// Starting scene 4 again refills the boxes, so box 2's present shows a texture from the
		// presents list.
		StartScene(4, 1);
		player.Click("GiftBox1");
		player.Wait(3.2f);
		player.Click("GiftBox2");
		player.Wait(3.2f);
		GiftBoxScript box = info.MainScripts.gifts.gifts[1];
		Assert.False(box.gameObject.activeSelf);
		Assert.Contains(box.present.renderer.sharedMaterial.GetTexture("_MainTex"), info.MainScripts.gifts.presents);
	}

	[Fact]
	public void AFadeCallsItsMiddleThenItsEndAndIgnoresAnotherMeanwhile() {
		string calls = "";
		FadeEffect.doFade(() => calls += "m", () => calls += "e", 0.5f, 0.5f, FadeEffect.COLORTYPE_BLACK);
		// This white fade is started during the black one and ignored, so x and y never run. The
		// black fade's middle runs between 0.4 and 0.6 s and its end by 1.1 s.
		FadeEffect.doFade(() => calls += "x", () => calls += "y", 0.1f, 0.1f, FadeEffect.COLORTYPE_WHITE);
		player.Wait(0.4f);
		Assert.Equal("", calls);
		player.Wait(0.2f);
		Assert.Equal("m", calls);
		player.Wait(0.5f);
		Assert.Equal("me", calls);
		// The level-number overload logs LoadLevel 3 and calls neither earlier callback.
		FadeEffect.doFade(3, 0.1f, 0.1f, FadeEffect.COLORTYPE_WHITE);
		player.Wait(0.3f);
		Assert.True(Logged("LoadLevel 3"));
		Assert.Equal("me", calls);
	}

	[Fact]
	public void TheCameraCallsBackOnceAfterItsTweenAndDelay() {
		int calls = 0;
		// A 1 s tween followed by a 0.5 s delay: at 1.3 s the camera is in place but the callback
		// hasn't run. By 1.7 s it has run once, and a further second adds no call.
		Camera.tweenToPositionAndCallAfterDelay(Camera.cameraPositions.Dreidel, () => calls++, 1, 0.5f);
		player.Wait(1.3f);
		Assert.Equal(Camera.cameraPositions.Dreidel.position, Camera.transform.position);
		Assert.Equal(0, calls);
		player.Wait(0.4f);
		Assert.Equal(1, calls);
		player.Wait(1);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void TheParentsWarningAndTheLongIntroComeOnlyTheFirstTime() {
		// The first visit plays the long intro 1d and the parents warning 26, because GameTest
		// resets the once-only flags. A second scene 3 on day 1 plays 15-short and 15-light
		// instead, and neither of the first two again.
		ToBook(1);
		Assert.True(Said(3, "1d") && Said(8, "26"));
		Clear();
		StartScene(3, 1);
		player.Wait(1.2f);
		Assert.True(Said(5, "15-short"));
		player.Click("ShamashOnMenorah");
		player.Wait(1.2f);
		Assert.True(Said(8, "15-light"));
		Assert.False(Said(8, "26") || Said(3, "1d"));
	}
}
