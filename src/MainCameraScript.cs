/*
 * Moves the object it sits on between stored views, either at once or by DOTween tweens of world
 * position and local Euler rotation. Every overload funnels into tweenMoveAndRotate, tweenMove or
 * tweenRotate, filling in defaultTweenTime and a null callback where they are left out. The
 * delayed variants park their arguments in shared fields and schedule a private method with Invoke
 * by name. A second delayed call made before the first one fires therefore overwrites what both
 * scheduled calls will use.
 */
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class MainCameraScript : MonoBehaviour
{
    [System.Serializable]
	public class CameraPositions
	{
		public CameraPosition Wide;
		public CameraPosition Closeup;
		public CameraPosition Dreidel;
        public CameraPosition DreidelAbove;
		public CameraPosition BookView;
        public CameraPosition Home;
		public CameraPosition DreidelAgain;
	}
	
	[System.Serializable]
	public class CameraPosition
	{
		public Vector3 position; //Camera position
		public Vector3 rotation; //Camera Rotation stored as Euler Angels for easier editing in the editor
	}

    public CameraPositions cameraPositions;
    public float defaultTweenTime;
    /// <summary>
    /// These fields carry arguments across an Invoke delay. callbackAfterDelay is shared by both
    /// delay flows, so the most recent call's callback is the one that runs.
    /// </summary>
    CameraPosition positionAfterDelay;
    TweenCallback callbackAfterDelay;
    float tweenTimeAfterDelay;
    Ease defaultEase = Ease.OutExpo;

    /// <summary>
    /// This is the pause between a tween finishing and its callback in
    /// tweenToPositionAndCallAfterDelay.
    /// </summary>
    float callDelay;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Jumps instantly. DOKill stops running tweens so they cannot pull the camera away, but a
    /// tween already scheduled by Invoke still starts later.
    /// </summary>
    public void setToPosition(CameraPosition targetPosition)
    {
    	transform.DOKill();
    	transform.position = targetPosition.position;
    	transform.eulerAngles = targetPosition.rotation;
    }

    public void tweenToPosition(CameraPosition targetPosition, TweenCallback callback, float tweenTime)
    {
        tweenMoveAndRotate(targetPosition.position, targetPosition.rotation, callback, tweenTime);
    }

    public void tweenToPositionAfterDelay(CameraPosition targetPosition, TweenCallback callback, float tweenTime, float delayTime)
    {
        positionAfterDelay = targetPosition;
        callbackAfterDelay = callback;
        tweenTimeAfterDelay = tweenTime;
        // The string must match the method name exactly; after a rename Invoke finds nothing, and
        // the delayed tween never starts.
        Invoke("tweenToPositionAfterDelaySub", delayTime);
    }

    private void tweenToPositionAfterDelaySub()
    {
        tweenToPosition(positionAfterDelay, callbackAfterDelay, tweenTimeAfterDelay);        
    }

    /// <summary>
    /// Tweens at once and starts the delay only when the move completes. For example, tweenTime 1
    /// and delayTime 0.5 run the callback about 1.5 s after this call.
    /// </summary>
    public void tweenToPositionAndCallAfterDelay(CameraPosition targetPosition, TweenCallback callback, float tweenTime, float delayTime)
    {
        callbackAfterDelay = callback;
        callDelay = delayTime;
        tweenToPosition(targetPosition, tweenToPositionAndCallAfterDelaySub,tweenTime);
    }

    private void tweenToPositionAndCallAfterDelaySub()
    {
        Invoke("callAfterDelaySubCaller", callDelay);
    }

    private void callAfterDelaySubCaller()
    {
        callbackAfterDelay();
    }

    public void tweenToPositionAndCallAfterDelay(CameraPosition targetPosition, TweenCallback callback, float delayTime)
    {
        tweenToPositionAndCallAfterDelay(targetPosition, callback, defaultTweenTime, delayTime);
    }

    public void tweenToPositionAfterDelay(CameraPosition targetPosition, float delayTime)
    {
        tweenToPositionAfterDelay(targetPosition, null, defaultTweenTime, delayTime);
    }

    public void tweenToPositionAfterDelay(CameraPosition targetPosition, TweenCallback callback, float delayTime)
    {
        tweenToPositionAfterDelay(targetPosition, callback, defaultTweenTime, delayTime);
    }

    public void tweenToPosition(CameraPosition targetPosition)
    {
        tweenToPosition(targetPosition, null);
    }

    public void tweenToPosition(CameraPosition targetPosition, TweenCallback callback)
    {
        tweenToPosition(targetPosition, callback, defaultTweenTime);
    }

    public void tweenMove(Vector3 targetPosition, TweenCallback callback)
    {
        tweenMove(targetPosition, callback, defaultTweenTime);
    }

    public void tweenRotate(Vector3 targetRotation, TweenCallback callback)
    {
        tweenRotate(targetRotation, callback, defaultTweenTime);
    }

    public void tweenMoveAndRotate(Vector3 targetPosition, Vector3 targetRotation, TweenCallback callback)
    {
        tweenMoveAndRotate(targetPosition, targetRotation, callback, defaultTweenTime);
    }

    public void tweenMove(Vector3 targetPosition)
    {
        tweenMove(targetPosition, null);
    }

    public void tweenRotate(Vector3 targetRotation)
    {
        tweenRotate(targetRotation, null);
    }

    public void tweenMoveAndRotate(Vector3 targetPosition, Vector3 targetRotation)
    {
        tweenMoveAndRotate(targetPosition, targetRotation, null);
    }

    public void tweenMove(Vector3 targetPosition, TweenCallback callback, float tweenTime)
    {
    	transform.DOKill();
        transform.DOMove(targetPosition, tweenTime).OnComplete(callback).SetEase(defaultEase);
    }

    public void tweenRotate(Vector3 targetRotation, TweenCallback callback, float tweenTime)
    {
    	transform.DOKill();
        // The rotation is local while DOMove is in world space; the two agree only when the
        // camera's parent has no rotation.
        transform.DOLocalRotate(targetRotation, tweenTime).OnComplete(callback).SetEase(defaultEase);
    }

    /// <summary>
    /// The callback hangs on the move only. Both tweens share tweenTime and ease, so it fires as
    /// the rotation also ends. DOKill first, so a new call replaces earlier tweens rather than
    /// fighting them.
    /// </summary>
    public void tweenMoveAndRotate(Vector3 targetPosition, Vector3 targetRotation, TweenCallback callback, float tweenTime)
    {
    	transform.DOKill();
        transform.DOMove(targetPosition, tweenTime).OnComplete(callback).SetEase(defaultEase);
        transform.DOLocalRotate(targetRotation, tweenTime).SetEase(defaultEase);
    }
}
