/*
 * Reads the Android display metrics once through JNI calls and stores them in static properties.
 * It then turns the density and the target DPI of a DpCanvasScaler on the same object into a scale
 * factor. getAndroidScaleFactor calls initialize the first time it is used, so callers need not
 * call it themselves. The statics are shared by every instance, and each instance that initializes
 * overwrites them.
 */
using UnityEngine;
using MaterialKit;

public class AndroidScaler : MonoBehaviour {
	bool initialized;

	public static float Density { get; protected set; }
	public static int DensityDPI { get; protected set; }
	public static int HeightPixels { get; protected set; }
	public static int WidthPixels { get; protected set; }
	public static float ScaledDensity { get; protected set; }
	public static float XDPI { get; protected set; }
	public static float YDPI { get; protected set; }

	public void initialize() 
	{
		AndroidJavaClass  unityPlayer= new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaClass  displayMetrics= new AndroidJavaClass ("android.util.DisplayMetrics");
		AndroidJavaObject metrics = new AndroidJavaObject ("android.util.DisplayMetrics");

		//Get the instance of the Current Android Activity
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");

		//Get the Window and Display Manager for the current Activity
		AndroidJavaObject windowAndDisplayManager = activity.Call<AndroidJavaObject> ("getWindowManager");

		AndroidJavaObject display = windowAndDisplayManager.Call<AndroidJavaObject> ("getDefaultDisplay");
		// getMetrics fills the metrics object in place, so the field reads below only hold real
		// values after this call.
		display.Call ("getMetrics", metrics);


		Density = metrics.Get<float> ("density");
		DensityDPI = metrics.Get<int> ("densityDpi");
		HeightPixels = metrics.Get<int> ("heightPixels");
		WidthPixels = metrics.Get<int> ("widthPixels");
		ScaledDensity = metrics.Get<float> ("scaledDensity");
		XDPI = metrics.Get<float> ("xdpi");
		YDPI = metrics.Get<float> ("ydpi");


		// This is set only after every metric has been read, so an exception partway through
		// leaves it false and the next getAndroidScaleFactor call tries again.
		initialized = true;
	}

	/// <summary>
	/// 160 is Android's baseline DPI, where density is 1. For example, a density of 2 with a target
	/// DPI of 320 gives 2 * (160 / 320) = 1.
	/// </summary>
	public float getAndroidScaleFactor() {
		if (!initialized)
			initialize ();

		//Basically Scale Factor (Android Auto Default Scaling Factor (based mainly on DPI) * targetDPIFactor
		return Density * (160f / GetComponent<DpCanvasScaler> ().getTargetDPI());
	}

	void Update() {
	}


}
