using UnityEngine;

// Hackey way of adding a splash screen for Android

public class VideoHandler : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		// Playback blocks until the movie ends, so the scene load below only runs after the video.
		Handheld.PlayFullScreenMovie ("intro.mp4");
		UnityEngine.SceneManagement.SceneManager.LoadScene (3);
	}
}
