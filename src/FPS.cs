using UnityEngine;
using UnityEngine.UI;

public class FPS : MonoBehaviour {
	public float updateInterval = 0.5f;
	/// <summary>
	/// These extremes make the first measured interval replace both values.
	/// </summary>
	public float minFPS = int.MaxValue;
	public float maxFPS = int.MinValue;

	private float _accum = 0; 	// FPS accumulated over the interval
	private int _frames = 0; 	// Frames drawn over the interval
	private float _timeleft; 	// Left time for current interval
	private Text _fpsText;

	public Text fpsRangeText;

	void Awake() {
		// Kept across scene loads, so min and max span the whole session.
		DontDestroyOnLoad(this);

		Application.targetFrameRate = 60;
		// A Text component is required on this same GameObject.
		_fpsText = this.transform.GetComponent<Text>();
		_timeleft = updateInterval;
	}

	// Update is called once per frame
	void Update() {
		_timeleft -= Time.deltaTime;
		// Adds each frame's rate scaled by timeScale. For example, at 60 frames per second with
		// timeScale 1, 30 frames add 1800, and 1800 / 30 gives 60.
		_accum += Time.timeScale / Time.deltaTime;
		++_frames;

		// Interval ended - update GUI text and start new interval
		if (_timeleft <= 0.0) {
			// display two fractional digits (f2 format)
			float fps = _accum / _frames;
			_fpsText.text = string.Format("{0:F2}", fps);

			// Magenta above 30, yellow above 10, red otherwise.
			if (fps > 30) {
				_fpsText.color = new Color(1, 0, 1);
			}
			else if (fps > 10) {
				_fpsText.color = new Color(1, 1, 0);
			}
			else {
				_fpsText.color = new Color(1, 0, 0);
			}

			if (fps < minFPS) minFPS = fps;
			if (fps > maxFPS) maxFPS = fps;

			if (fpsRangeText != null) {
				fpsRangeText.text 
					= "(" + minFPS.ToString("F2") 
					+ " ~ " + maxFPS.ToString("F2") + " FPS)";
			}

			_timeleft = updateInterval;
			_accum = 0f;
			_frames = 0;
		}
	}
}
