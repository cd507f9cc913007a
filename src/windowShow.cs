/*
 * Shows a message popup with one Ok button; closing it through Ok or dismissal can re-enable
 * raycasting on a given object after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class windowShow : MonoBehaviour {

	string toastString;
	AndroidJavaObject currentActivity; 

	/// <summary>
	/// With raycast null, closing the popup only logs.
	/// </summary>
	public void showToastOnUiThread(string toastString, GameObject raycast = null) {
		MNPopup popup = new MNPopup ("FUT 18 Pack Opener", toastString);
		popup.AddAction ("Ok", () => {
			Debug.Log("Ok action callback");
			if (raycast) {
				StartCoroutine(DelayDone(raycast));
			}
		});
		popup.AddDismissListener (() => {
			Debug.Log("dismiss listener");
			if (raycast) {
				StartCoroutine(DelayDone(raycast));
			}
		});
		popup.Show ();
	}

	/// <summary>
	/// Waits 0.2 seconds before setting shouldRay.
	/// </summary>
	private IEnumerator DelayDone(GameObject raycast) {
		yield return new WaitForSeconds (0.2f);
		raycast.GetComponent<squadBuilderCreate> ().shouldRay = true;
	}
}
