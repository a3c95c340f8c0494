// Stand-in for the MegaBook page-turning book component: keeps the page number, pages 0 to NumPages-1.
using UnityEngine;

public class MegaBookBuilder : MonoBehaviour {

	public int seed;
	public int Flex_RandomSeed;
	// The page count set on the object.
	public int NumPages = 20;

	int page;

	// Turns to the page, kept inside the book; immediately makes no difference without a renderer.
	public void SetPage(int page, bool immediately) {
		if (page > NumPages - 1) {
			page = NumPages - 1;
		}
		if (page < 0) {
			page = 0;
		}
		this.page = page;
		Debug.Log("Book page " + page);
	}

	public int GetPage() {
		return page;
	}

	public int GetPageCount() {
		return NumPages;
	}

	public void NextPage() {
		SetPage(page + 1, false);
	}
}
