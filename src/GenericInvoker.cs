/*
 * Runs one stored callback after a delay through Invoke; each call cancels any pending invocation
 * so only the latest callback fires, and cancelInvoker drops it.
 */
using UnityEngine;
using System;

public class GenericInvoker : MonoBehaviour {	
	
	private Action callback;
	
	public void callInvoker(Action _callback,float time)
	{		
		callback = _callback;
		CancelInvoke();
		Invoke("callInvokerSub", time);		
	}
	
	public void cancelInvoker()
	{
		CancelInvoke();
		this.callback = null;
	}
		
	private void callInvokerSub()
	{
		if(callback != null)
		   callback();
	}
}
