/*
 * Shows a splash sprite that starts transparent, fades in after 0.1 s over 0.4 s, holds 1.6 s,
 * then fades out over 0.6 s. Separately, Update loads build scene 3 after 3 s. The fades total 0.1
 * + 0.4 + 1.6 + 0.6 = 2.7 s, so the fade-out ends before the scene changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Hackey way of adding a splash screen for Android

public class SpriteSplashHandler : MonoBehaviour
{

	public SpriteRenderer SPRITE_RENDERER;

	float currTime;
	float timeToNxtScene = 3.0f;

	// Use this for initialization
	void Start ()
	{
		Color color = SPRITE_RENDERER.color;
		color.a = 0;
		SPRITE_RENDERER.color = color;	

		StartCoroutine (tweenSplash (0.1f));
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The check runs before the increment, so the load is requested on the first frame after
		// the total reaches 3 s.
		if (currTime >= timeToNxtScene) {
			UnityEngine.SceneManagement.SceneManager.LoadScene (3);
		}
		currTime += Time.deltaTime;
	}

	IEnumerator tweenSplash(float time) {
		yield return new WaitForSeconds (time);
		Color from = SPRITE_RENDERER.color;
		Color to = from;
		to.a = 1;
		LTDescr tween = LeanTween.value (gameObject, from, to, 0.4f);
		tween.setOnUpdate ((Color val) => {
			SPRITE_RENDERER.color = val;
		});
		// The fade-out is chained to the fade-in's completion, so the 1.6 s hold counts from full
		// opacity.
		tween.setOnComplete (() => {
			StartCoroutine( tweenBackSplash (1.6f));
		});
	}

	IEnumerator tweenBackSplash(float time) {
		yield return new WaitForSeconds (time);
		Color from = SPRITE_RENDERER.color;
		Color to = from;
		to.a = 0;
		LTDescr tween = LeanTween.value (gameObject, from, to, 0.6f);
		tween.setOnUpdate ((Color val) => {
			SPRITE_RENDERER.color = val;
		});
	}
}
