/*
 * Holds fixed string identifiers for screens and user choices and forwards them to a shared
 * analytics tracker. Screen names are sent as app screen hits. Every other choice is sent as an
 * event hit: the method fixes the category string, and the caller's value follows it. Callers pass
 * the constants below so that reports group on identical strings.
 */
using UnityEngine;

public class AnalyticsHelper : MonoBehaviour
{
	/// <summary>
	/// Screen names that callers pass to SendScreen.
	/// </summary>
	public const string SCREEN_START = "start";
	public const string SCREEN_SPINNER = "spinner";
	public const string SCREEN_DREIDEL = "dreidel";
	public const string SCREEN_CANDLES_PLACE = "candles-place";
	public const string SCREEN_ACTIVATE_SHAMASH = "shamash-activated";
	public const string SCREEN_BRACHOT = "brachot";
	public const string SCREEN_CANDLES_LIGHT = "candles-light";
	public const string SCREEN_PRESENTS_START = "presents-start";
	public const string SCREEN_PRESENTS_FINISHED = "presents-finished";
	public const string SCREEN_CREDITS = "credits";
	public const string SCREEN_SONGBOOK = "songbook";
	public const string SCREEN_PARENTS = "parents";
		
	/// <summary>
	/// Song identifiers for SendSongChange, in the same order as the book's section numbers, with
	/// the table of contents first.
	/// </summary>
	public const string SONGS_TOC = "table_of_contents";
	public const string SONGS_LEHADLIK = "lehadlik";
	public const string SONGS_SHEASA = "sheasa";
	public const string SONGS_SHECHECHIYANU = "shechechiyanu";
	public const string SONGS_HANEIROT = "haneirot";
	public const string SONGS_MAOZTZUR = "maoztzur";
	public const string SONGS_SEVIVON_SHAM = "sevivon-sham";
	public const string SONGS_SEVIVON_POH = "sevivon-poh";
	
	/// <summary>
	/// Language identifiers for SendLanguageChange.
	/// </summary>
	public const string LANGUAGE_SEPHARDI = "english-sephardi";
	public const string LANGUAGE_ASHKENAZI = "english-ashkenazi";
	public const string LANGUAGE_HEBREW = "hebrew";
	
	/// <summary>
	/// Values for SendGameMenuChange.
	/// </summary>
	public const string GAMEMENU_HOME = "home";
	public const string GAMEMENU_SPINAGAIN = "spinagain";
	
	/// <summary>
	/// Values for SendSpinnerChoose, which also sends the day.
	/// </summary>
	public const string SPINNERCHOOSE_RANDOM_BUTTON = "random-button";
	public const string SPINNERCHOOSE_TAP = "TAP";
	public const string SPINNERCHOOSE_DRAG = "DRAG";
	
	/// <summary>
	/// Values for SendBrachaOrShamashChoice.
	/// </summary>
	public const string BRACHAORSHAMASH_CHOICE_BRACHA = "bracha";
	public const string BRACHAORSHAMASH_CHOICE_SHAMASH = "shamash";
		
	public static void SendScreen(string type) {
		Analytics.gua.sendAppScreenHit(type);
	}
	public static void SendSongChange(string type) {
		// Event hits pass null as the third argument and -1 as the fourth; only SendSpinnerChoose
		// fills the third argument.
		Analytics.gua.sendEventHit("SongChange", type, null, -1);
	}
	public static void SendLanguageChange(string type) {
		Analytics.gua.sendEventHit("LanguageChange", type, null, -1);
	}
	public static void SendGameMenuChange(string type) {
		Analytics.gua.sendEventHit("GameMenuChange", type, null, -1);
	}
	/// <summary>
	/// The day is sent as its decimal text, so day 3 becomes "3".
	/// </summary>
	public static void SendSpinnerChoose(string type, int day) {
		Analytics.gua.sendEventHit("SpinnerChoose", type, day.ToString(), -1);
	}
	public static void SendBrachaOrShamashChoice(string type) {
		Analytics.gua.sendEventHit("BrachaOrShamash", type, null, -1);
	}
}
