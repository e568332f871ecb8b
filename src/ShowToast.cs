/*
 * On Android it fetches Unity's current activity and posts a runnable to its UI thread, which
 * wraps the text as a Java string and shows it as a toast; on any other platform it does nothing.
 */
using UnityEngine;

// Shows a short Android toast with the given text, on the UI thread.
public class ShowToast : MonoBehaviour {

	public void showToastOnUiThread(string toastString){
		if (Application.platform == RuntimePlatform.Android) {

			using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
				AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity");

				activity.Call ("runOnUiThread", new AndroidJavaRunnable (() => {
					using (AndroidJavaClass toast = new AndroidJavaClass ("android.widget.Toast")) {
						AndroidJavaObject text = new AndroidJavaObject ("java.lang.String", toastString);
						// The duration is read from the Toast class's LENGTH_SHORT constant.
						AndroidJavaObject toastObject = toast.CallStatic<AndroidJavaObject> ("makeText", activity, text, toast.GetStatic<int> ("LENGTH_SHORT"));

						toastObject.Call ("show");
					}
				}));
			}
		}
	}
}
