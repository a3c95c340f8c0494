/*
 * Runs the songs view of the book. StartScene hides the menorah, snaps the camera to the book
 * view, shows the book in its songs state at the table of contents, and subscribes to the static
 * events of the song, index and back buttons. EndScene must unsubscribe those same handlers. Each
 * pick logs an analytics song change and turns the book, and the back button raises closeSongs.
 */
using System;
using UnityEngine;

public class SongsNav : BaseSceneNav {
	
	/// <summary>
	/// Indexed by the section number a song button sends.
	/// </summary>
	static string[] songIds = {
		AnalyticsHelper.SONGS_TOC,
		AnalyticsHelper.SONGS_LEHADLIK,
		AnalyticsHelper.SONGS_SHEASA,
		AnalyticsHelper.SONGS_SHECHECHIYANU,
		AnalyticsHelper.SONGS_HANEIROT,
		AnalyticsHelper.SONGS_MAOZTZUR,
		AnalyticsHelper.SONGS_SEVIVON_SHAM,
		AnalyticsHelper.SONGS_SEVIVON_POH
	};
	
	BookScript book;
	
	public static event Action closeSongs;
	
	public SongsNav(NavInfo _navInfo) : base(_navInfo) {
		book = navInfo.MainScripts.book;
	}
	
	public override void StartScene() {
		SongButtonsScript.OnSelected += songSelected;
		IndexButtonScript.OnTouched += indexTouched;
		BackButtonScript.OnTouched += backTouched;
		navInfo.MainGameObjects.Menorah.SetActive(false);
		navInfo.MainScripts.mainCamera.setToPosition(navInfo.MainScripts.mainCamera.cameraPositions.BookView);
		navInfo.MainGameObjects.BookContainer.SetActive(true);
		book.navInfo = navInfo;
		book.visibleState = BookScript.VISIBLE_STATE.Songs;
		book.gotoSection(BookScript.TOC);
	}
	
	public override void EndScene() {
		SongButtonsScript.OnSelected -= songSelected;
		IndexButtonScript.OnTouched -= indexTouched;
		BackButtonScript.OnTouched -= backTouched;
		book.visibleState = BookScript.VISIBLE_STATE.None;
	}
	
	void songSelected(int section) {
		AnalyticsHelper.SendSongChange(songIds[section]);
		book.gotoSection(section);
	}
	
	void indexTouched() {
		AnalyticsHelper.SendSongChange(AnalyticsHelper.SONGS_TOC);
		book.gotoSection(BookScript.TOC);
	}
	
	void backTouched() {
		if(closeSongs != null) {
			closeSongs();
		}
	}
}
