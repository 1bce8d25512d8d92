/*
 * Receives video ad results and runs a one-shot callback when the result parses to 1. DelayShow
 * waits four seconds and then asks Evledex4Unity to show the full-screen ad of type "10". Instance
 * is set in Awake.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdVedioCallBack : MonoBehaviour {

	private Action callback;
	private static AdVedioCallBack mInstance;
	public static AdVedioCallBack Instance {
		get {
			return mInstance;
		}
	}

	void Awake ()
	{
		Debug.Log ("+++AdVedioCallBack Awake: ");
		mInstance = this;
		DontDestroyOnLoad (gameObject);
	}

	public void handleResult(String result)
	{
        Debug.Log ("+++AdVedioCallBack handleResult: " + result);
		if (!String.IsNullOrEmpty (result)) {
			// The callback is cleared after it runs, so each SetCallback covers one successful
			// video.
			if (int.Parse(result) == 1) {
				Debug.Log ("+++AdVedioCallBack");
				if (callback != null) {
					callback ();
					callback = null;
				}
			}
		}
	}

	public void SetCallback(Action action){
		this.callback = action;
	}

	public void DelayShow(){
		StartCoroutine(IDelay ());
	}

	IEnumerator IDelay(){
		yield return new WaitForSeconds (4f);
		Evledex4Unity.Instance.ShowFirst ();
	}
}
