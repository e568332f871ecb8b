/*
 * Stand-in for the Android device's Java bridge and the ad SDK. Every call is logged as
 * "[android] Class.method(args)"; an object result is a new AndroidJavaObject; runOnUiThread runs
 * its runnable at once. The ad service class (AdManager below) keeps its listener's object name
 * and answers loadVideo and video to that object by message, as the device would; exit quits.
 */
using System;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject : IDisposable
	{
		const string AdManager = "com.brirevio.superad.SuperADManager";

		// The ad service's listener object name; static, so it survives scene loads.
		static string adListener;
		internal static void Reset() { adListener = null; }

		readonly string className;

		// The value of a java.lang.String object.
		readonly string text;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;

			if (className == "java.lang.String" && args != null && args.Length > 0)
			{
				text = args[0] as string;
			}
		}

		public void Call(string method, params object[] args) { Invoke(method, args); }
		public T Call<T>(string method, params object[] args) { Invoke(method, args); return Result<T>(method); }
		public T CallStatic<T>(string method, params object[] args) { Invoke(method, args); return Result<T>(method); }

		public T GetStatic<T>(string field)
		{
			Debug.Log("[android] " + ShortName + "." + field);
			return typeof(T) == typeof(string) ? (T)(object)field : Result<T>(field);
		}

		public void Dispose() { }

		string ShortName { get { return className.Substring(className.LastIndexOf('.') + 1); } }

		// Logs the call, then does what the device or the ad service would.
		void Invoke(string method, object[] args)
		{
			args = args ?? new object[0];

			Debug.Log("[android] " + ShortName + "." + method + "(" + string.Join(",", args.Select(Show)) + ")");

			if (method == "runOnUiThread" && args.Length > 0 && args[0] is AndroidJavaRunnable)
			{
				((AndroidJavaRunnable)args[0])();
			}

			if (className == AdManager)
			{
				if (method == "setListener" && args.Length > 1) adListener = args[1] as string;
				else if (method == "loadVideo") SendToListener("VideoAdsLoadSuccess");
				else if (method == "video") SendToListener("VideoAdsCallBack");
				else if (method == "exit") Application.Quit();
			}
		}

		static void SendToListener(string message)
		{
			if (adListener == null) return;

			var listener = GameObject.Find(adListener);

			if (listener != null)
			{
				listener.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}

		// An object result: the current activity is an Activity; other calls (getInstance,
		// makeText, setAction...) give an object of this class.
		T Result<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(member == "currentActivity" ? "android.app.Activity" : className);
			}
			return default(T);
		}

		static string Show(object arg)
		{
			var javaObject = arg as AndroidJavaObject;

			if (javaObject != null)
			{
				return javaObject.text ?? javaObject.ShortName;
			}
			if (arg is Delegate)
			{
				return arg.GetType().Name;
			}
			return arg == null ? "null" : Convert.ToString(arg, CultureInfo.InvariantCulture);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
