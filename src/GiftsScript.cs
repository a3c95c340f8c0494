/*
 * Runs a gift-opening round: a set of boxes is shuffled into place and each tapped box turns into
 * a present picture. Present textures are drawn from a shuffled queue of indexes, so every texture
 * is used once before the queue is reshuffled and refilled. A tap starts a chain of tweens, first
 * growing the present to a display position, then after a one-second pause shrinking it back onto
 * the box's spot. The preventTouch flag blocks new taps from the moment a box is opened until the
 * shrink tween ends, so the single targetGiftBox field only ever holds one present in flight.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GiftsScript : MonoBehaviour
{
	public GiftBoxScript[] gifts;
	public Texture2D[] presents;
	public Vector3 presentBigPosition;
	public GameObject poofPrefab;
	private GiftBoxScript targetGiftBox;
	private GameObject activeGift;

	private Queue<int> presentIndexes;
	int[] presentIndexesSource;

	private bool preventTouch = true;

	public static event System.Action presentAllocated;
	public static event System.Action OnAllFinished;

	private void Awake()
	{
		// Builds the identity list 0..n-1 once; reshuffles later reorder this same array in place
		// instead of rebuilding it.
		presentIndexesSource = new int[presents.Length];
		for (int i = 0; i < presents.Length; i++) {
			presentIndexesSource[i] = i;	
		}
		createNewPresentsList();
	}

	private void createNewPresentsList()
	{
		// Replaces the queue with a fresh shuffle of every present index, so with 3 presents each
		// texture comes out once per three taps.
		presentIndexes = new Queue<int>();
		ArrayUtils.Shuffle<int>(presentIndexesSource);
		for (int i = 0; i < presentIndexesSource.Length; i++) {
			presentIndexes.Enqueue(presentIndexesSource[i]);
		}
	}

	public void startGifts()
	{
		// Swaps the boxes' scene positions among themselves, so the layout changes each round
		// while the set of spots stays the same.
		Vector3[] giftPositions = new Vector3[gifts.Length];
		for (int i = 0; i < gifts.Length; i++) {
			GameObject giftBox = gifts[i].gameObject;
			giftPositions[i] = giftBox.transform.position;
		}
		ArrayUtils.Shuffle<Vector3>(giftPositions);

		for (int i = 0; i < gifts.Length; i++) {
			GameObject giftBox = gifts[i].gameObject;
			giftBox.transform.position = giftPositions[i];
			giftBox.SetActive(true);
			gifts[i].present.SetActive(false);
		}
		// The first taps are only accepted after this call, because preventTouch starts out true.
		preventTouch = false;
	}

	/// <summary>
	/// Returns false and changes nothing while a previous present is still animating or the round
	/// has not started.
	/// </summary>
	public bool showPresent(GiftBoxScript _targetGiftBox)
	{
		bool didShow;

		if (!preventTouch) {
			preventTouch = true;
			if (presentIndexes.Count == 0) {
				createNewPresentsList();
			}

			Texture2D presentTexture = presents[presentIndexes.Dequeue()];
			targetGiftBox = _targetGiftBox;
			Debug.Log(presentTexture.width + " " + presentTexture.height);
			Vector3 newBoxSize;
			// Fits the longer side to 1 and keeps the aspect ratio, e.g. a 200×100 texture gives
			// (1, 0.5, 1) and a 100×200 one gives (0.5, 1, 1).
			if (presentTexture.width >= presentTexture.height) {
				newBoxSize = new Vector3(1f, (float)presentTexture.height / (float)presentTexture.width, 1f);
			}
			else {
				newBoxSize = new Vector3((float)presentTexture.width / (float)presentTexture.height, 1f, 1f);
			}

			targetGiftBox.present.renderer.sharedMaterial.SetTexture("_MainTex", presentTexture);
			targetGiftBox.present.transform.position = targetGiftBox.gameObject.transform.position;
			targetGiftBox.present.transform.localScale = new Vector3(0, 0, 0);

			targetGiftBox.present.transform.DOScale(newBoxSize, 1.0f);
			// Both tweens last one second, and only the move's completion continues the sequence.
			targetGiftBox.present.transform.DOMove(presentBigPosition, 1).OnComplete(allocatePresent);

			targetGiftBox.present.SetActive(true);
			// Hiding the box is what checkAllFinished later counts to detect the end of the round.
			targetGiftBox.gameObject.SetActive(false);

			Instantiate(poofPrefab, targetGiftBox.gameObject.transform.position, Quaternion.identity);

			didShow = true;
		}
		else {
			didShow = false;
		}

		return didShow;
	}

	private void allocatePresent()
	{
		// The pause is triggered by method name, so renaming allocatePresentReady breaks it
		// without a compile error.
		Invoke("allocatePresentReady", 1.0f);
	}

	private void allocatePresentReady()
	{
		Vector3 allocatedPosition;
		Vector3 allocatedScale;

		float smallBoxFactor = 0.2f;

		// Bounds now reflect the grown size. The longer side is scaled to 0.2 with the ratio kept,
		// e.g. bounds 1×0.5 give (0.2, 0.1, 0.2).
		if (targetGiftBox.present.renderer.bounds.size.x >= targetGiftBox.present.renderer.bounds.size.y) {
			allocatedScale = new Vector3(smallBoxFactor, smallBoxFactor * targetGiftBox.present.renderer.bounds.size.y / targetGiftBox.present.renderer.bounds.size.x, smallBoxFactor);
		}
		else {
			allocatedScale = new Vector3(smallBoxFactor * targetGiftBox.present.renderer.bounds.size.x / targetGiftBox.present.renderer.bounds.size.y, smallBoxFactor, smallBoxFactor);
		}

		// Centres the small present on the box's x and z and raises it by half its shrunk height,
		// e.g. 0.5 × 0.2 / 2 = 0.05 for a 1×0.5 present.
		allocatedPosition = new Vector3(targetGiftBox.gameObject.transform.position.x,
		                                targetGiftBox.gameObject.transform.position.y + targetGiftBox.present.renderer.bounds.size.y * smallBoxFactor / 2.0f,
		                                targetGiftBox.gameObject.transform.position.z);
		targetGiftBox.present.transform.DOMove(allocatedPosition, 1).OnComplete(checkAllFinished);
		// Taps are accepted again only when the shrink ends. presentAllocated below fires
		// immediately, as the shrink begins.
		targetGiftBox.present.transform.DOScale(allocatedScale, 1.0f).OnComplete(readyForNextTouch);

		if (presentAllocated != null) {
			presentAllocated();
		}
	}

	private void readyForNextTouch()
	{
		preventTouch = false;
	}

	private void checkAllFinished()
	{
		// The round counts as finished only when every box has been opened and deactivated.
		bool didFinish = true;
		for (int i = 0 ; i < gifts.Length ; i++) {
			if (gifts[i].gameObject.activeSelf) {
				didFinish = false;
				break;
			}
		}
		if (didFinish && OnAllFinished != null) {
			OnAllFinished();
		}
	}

	/// <summary>
	/// Hides only the boxes and leaves the presents and the touch flag untouched.
	/// </summary>
	public void hideGifts()
	{
		for (int i = 0 ; i < gifts.Length ; i++) {
			GameObject giftBox = gifts[i].gameObject;
			giftBox.SetActive(false);
		}
	}

}
