/*
 * Holds the resource names of sound effects and music tracks, which callers pass as clip names;
 * several names repeat across fields, such as the open and close sounds shared by the main menu
 * and the game menu.
 */
using UnityEngine;

public class AudioEffectNames 
{
    /// <summary>
    /// These are static fields rather than constants, so any code can reassign them at runtime.
    /// </summary>
    public static string MAINMENU_OPEN = "game-menu-open1";
    public static string MAINMENU_CLOSE = "game-menu-close1";
    public static string MAINMENU_PARENTS = "PARENTS";
    public static string MAINMENU_LANGUAGE_OPEN = "language";       
    public static string MAINMENU_LANGUAGE_CHOSEN = "ENGLISH"; 
    public static string START_GAME = "Start-game"; 
	        
    public static string GAMEMENU_OPEN = "game-menu-open1";
    public static string GAMEMENU_CLOSE = "game-menu-close1";
    public static string GAMEMENU_HOME = "game-home";
    public static string GAMEMENU_REPLAY = "REPLAY";
    
    public static string GAMEMENU_COINS = "COINS-in-menu";
    public static string COINS_ADD = "Coins-drop";
    
    public static string SPIN_BUTTON = "SPIN_BUTTON";
    public static string SPINNER_AUTO = "spinner";
    public static string DREIDEL_SPIN = "dreidel-new";
    public static string BOOK_PAGETURN = "BOOK_PAGE_TURN";
    
    
    public static string CANDLE_LIGHT = "light-candle";
    
    public static string WRONG_ANSWER = "WRONG_ANSWER";
    
    public static string CLOSE_BUTTON = "Close-button";
    
    public static string GIFT_OPEN = "PRESENTS";
    
    
    /// <summary>
    /// Music entries are plain names too; the caller decides which channel and scene number they
    /// play under.
    /// </summary>
    public static string MUSIC_START = "background-fun-for-kids";
    public static string MUSIC_HANEIROT = "Hanerot-Halalu-EDIT";
    public static string MUSIC_SEVIVON = "sevivon-Sham";
    public static string MUSIC_CELEBRATE = "sevivon-snunit";

}
