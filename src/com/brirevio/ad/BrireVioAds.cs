/*
 * Bridges Unity to an Android ad plugin through JNI. A lazily created singleton that persists
 * across scenes forwards app pause and resume, plus each public call, to the Java manager's own
 * singleton, passing Unity's current activity. Callers reach it through getInstance, so its host
 * GameObject exists. The public methods act only when running on Android.
 */
using UnityEngine;


namespace com.brirevio.ad
{
	public class BrireVioAds : MonoBehaviour {

		/// <summary>
		/// The single shared component, held statically so getInstance returns the same one across
		/// scene loads.
		/// </summary>
		private static BrireVioAds instance;

		public static BrireVioAds getInstance(){

			// Unity's bool conversion treats a destroyed component as false, so a destroyed
			// instance is recreated as well as a null one.
			if(!instance){
				GameObject go=new GameObject("SuperADManager");
				// Keeps the host GameObject through scene loads so the static reference stays
				// valid.
				DontDestroyOnLoad(go);
				instance=go.AddComponent<BrireVioAds>();
			}

			return instance;
		}

		/// <summary>
		/// Unity sends true when the app pauses and false when it resumes; this forwards to the
		/// stored instance rather than to this.
		/// </summary>
		void OnApplicationPause(bool pauseStatus) {
			if (pauseStatus){
				instance.onPause();
			}else{
				instance.onResume();
			}
		}

		private void onPause(){
			Debug.Log("onpause");
			// Gets the current activity from Unity's player class, then the Java manager
			// singleton, and hands the activity to its onPause.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject ins = new AndroidJavaClass("com.brirevio.superad.SuperADManager")
				.CallStatic<AndroidJavaObject>("getInstance");

			ins.Call("onPause",activity);
		}

		private void onResume(){
			Debug.Log("onresume");
			// Uses the same lookup chain as onPause, calling the manager's onResume with the
			// activity.
			AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject ins = new AndroidJavaClass("com.brirevio.superad.SuperADManager")
				.CallStatic<AndroidJavaObject>("getInstance");
			
			ins.Call("onResume",activity);
		}

		//初始化,仅广告接入时使用
		public void init(){
			// The nested using blocks dispose each Java reference once the call returns.
			if(Application.platform == RuntimePlatform.Android)   
			{
				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")){
						using (AndroidJavaObject ins = new AndroidJavaClass("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject>("getInstance")){

							Debug.Log("Init");
							ins.Call("init",activity);
						}
					}  
				}  
			}  

		}
		//监听,仅广告接入时使用
		public void setListener(string gameObjectName){
			// Uses the same lookup chain as init, passing the given GameObject name as a second
			// argument to the Java setListener.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {

							Debug.Log ("setListener");
							ins.Call ("setListener", activity,gameObjectName);
						}
					}  
				}  
			}
		}

		//sdk登录
		public void login(){

			// Forwards login with only the activity; nothing comes back to the caller.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {

							Debug.Log ("login");
							ins.Call ("login", activity);
						}
					}
				}
			}
		}
		//退屏
		public void exit(){

			// Calls the Java exit with the activity.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {
							Debug.Log ("exit");
							ins.Call ("exit", activity);
						}
					}  
				}  
			}
		}

		//加载激励视频 placementID 广告ID配置
		public void loadVideoAds(int placementID){
			// The placementID goes over as a Java int to the Java method named loadVideo.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {
							Debug.Log ("load ins video");
							ins.Call ("loadVideo", activity,placementID);
						}
					}  
				}  
			}
		}
		//播放激励视频
		public void videoAds(){
			// The Java method called here is named video, not videoAds.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {
							Debug.Log ("video  start");
							ins.Call ("video", activity);
						}
					}  
				}  
			}
		}
		//加载插页广告
		public void loadInterstitialAds(){
			// The Java method called here is named loadIns.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {
							Debug.Log ("load Ins");
							ins.Call ("loadIns", activity);
						}
					}  
				}  
			}
		}

		//播放插页广告
		public void interstitialAds(){
			// The Java method called here is named Ins; JNI matches names case by case, so the
			// spelling must stay exact.
			if (Application.platform == RuntimePlatform.Android) {

				using (AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
					using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject> ("currentActivity")) {
						using (AndroidJavaObject ins = new AndroidJavaClass ("com.brirevio.superad.SuperADManager")
							.CallStatic<AndroidJavaObject> ("getInstance")) {
							Debug.Log ("Ins  start");
							ins.Call ("Ins", activity);
						}
					}  
				}  
			}
		}
	}

}
