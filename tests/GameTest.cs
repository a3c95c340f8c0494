/*
 * Base fixture for the xunit game tests. Its constructor redirects the console into a buffer and
 * sets every static delegate field in the game's assembly to null. It then resets the static game
 * state, builds the example scene, runs one frame, seeds Random and fixes the date. Tests then act
 * through the player and check what was logged, such as "Playing ..." clip lines and analytics
 * lines, by reading that buffer. Dispose ends the current scene, clears the engine host and gives
 * the console back. Parallel runs are disabled because all of this state is static and the console
 * is process-wide.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTest : IDisposable {

	protected MainNav nav;
	protected NavInfo info;
	protected Player player = new Player();
	readonly TextWriter console = Console.Out;
	readonly StringWriter output = new StringWriter();

	public GameTest() {
		Console.SetOut(output);
		// Static delegate fields are set to null so that no handler added in an earlier test's
		// scene is still attached in this one.
		foreach (Type type in typeof(MainNav).Assembly.GetTypes()) {
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (typeof(Delegate).IsAssignableFrom(field.FieldType)) {
					field.SetValue(null, null);
				}
			}
		}
		MainNav.currentLanguage = MainNav.LANGUAGE_ENGLISH_SEFARDI;
		AudioButtonScript.toggled = true;
		CoinHolderScript.currentTotal = 0;
		// These private once-only flags are set through reflection so that each test sees
		// first-visit behaviour, which TheParentsWarningAndTheLongIntroComeOnlyTheFirstTime
		// depends on.
		SetStatic(typeof(Scene3Nav), "hasGivenParentalWarning", false);
		SetStatic(typeof(Scene3Nav), "hasIntroducedShamash", false);
		SetStatic(typeof(MainMenuScript), "hasChangedLanguage", false);
		nav = ExampleScene.Build();
		player.Frame(false);
		info = nav.navInfo;
		// With a fixed seed, random spins and dreidel colours come out the same on every run.
		UnityEngine.Random.seed = 7;
		SetDate(2026, 10, 1);
	}

	public void Dispose() {
		if (nav.currentScene != null) {
			nav.currentScene.EndScene();
		}
		EngineHost.Clear();
		Console.SetOut(console);
	}

	static void SetStatic(Type type, string name, object value) {
		type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);
	}

	// The date the game reads, and the day of Chanukah reset() would take from it.
	protected void SetDate(int year, int month, int day) {
		info.hebrewDateInfo = new HebrewDateInfo(new DateTime(year, month, day));
		info.currentDayOfChanukah = info.getSystemDayOfChanukah();
	}

	// As the start's fade does: reset, then the scene, on the given day.
	protected void StartScene(int scene, int day) {
		// reset is private, so it is called through reflection. The day is assigned after it, so
		// the test's day replaces the one reset takes from the date.
		typeof(MainNav).GetMethod("reset", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(nav, null);
		info.currentDayOfChanukah = day;
		nav.changeScene(scene);
	}

	protected string[] Lines() {
		// Splitting on the platform newline leaves an empty last element after the final line.
		return output.ToString().Split(Environment.NewLine);
	}

	protected bool Logged(string line) {
		return Lines().Contains(line);
	}

	protected int Count(string line) {
		return Lines().Count(l => l == line);
	}

	protected bool Played(string clip) {
		return Logged("Playing Voiceover/" + clip);
	}

	protected bool Said(int scene, string clip) {
		return Played("Scene" + scene.ToString("00") + "/English-Sephardi/" + clip);
	}

	protected void Clear() {
		output.GetStringBuilder().Clear();
	}

	protected MainCameraScript Camera {
		get { return info.MainScripts.mainCamera; }
	}

	protected MegaBookBuilder Book(bool ashkenazi = false) {
		BookScript book = info.MainScripts.book;
		return (ashkenazi ? book.ashkenaziGO : book.sefardiGO).GetComponent<MegaBookBuilder>();
	}

	// Scene 2 on the given day, the dreidel tapped and landed, the user candles shown.
	protected void ToCandles(int day) {
		StartScene(2, day);
		player.Wait(2.5f);
		player.Click("Dreidel");
		player.Wait(6);
	}

	protected Color CandleColour(int k) {
		Color c = info.HUDScripts.userCandles[k - 1].renderer.sharedMaterial.color;
		// The colour is rebuilt from r, g and b only, so alpha becomes 1. Comparisons with option
		// colours then ignore whatever alpha the material holds.
		return new Color(c.r, c.g, c.b);
	}

	protected int RightCandle() {
		// Returns the first of the four user candles whose colour is the one to place. First
		// throws if no candle matches.
		return Enumerable.Range(1, 4).First(k => CandleColour(k) == info.currentColorToPlace.color);
	}

	protected string ColourId(int k) {
		return info.MainGameObjects.ColorSets.SelectMany(s => s.colors).First(o => o.color == CandleColour(k)).id;
	}

	// Scene 3 on the given day, the shamash lit and the book in hand.
	protected void ToBook(int day) {
		StartScene(3, day);
		player.Wait(3);
		player.Click("ShamashOnMenorah");
		player.Wait(3);
	}

	protected GameObject[] Coins() {
		FieldInfo field = typeof(CoinHolderScript).GetField("coins", BindingFlags.Instance | BindingFlags.NonPublic);
		// coins is a private ArrayList, so it is read through reflection and cast to GameObjects.
		return ((System.Collections.ArrayList)field.GetValue(info.MainScripts.coinHolder)).Cast<GameObject>().ToArray();
	}
}
