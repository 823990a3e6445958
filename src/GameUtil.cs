/*
 * Static helpers for Unity objects: counting enum values, popping a GameObject in with a
 * horizontal bounce, stretching a sprite or a UI image into a line between two points, and a
 * linear index search in an array.
 */
using UnityEngine;

public static class GameUtil {

	public static float defaultStartScale = 0.1f;

	/// <summary>
	/// Counts every entry Enum.GetValues returns for T, so a type with named values 0 to 3 gives 4.
	/// </summary>
	public static int getEnumCount<T>() {
		int count = 0;
		foreach(var i in System.Enum.GetValues(typeof(T))) {
			count += 1;
		}

		return count;
	}

	/// <summary>
	/// Squashes x to defaultStartScale before activating, so the object appears thin and bounces
	/// out to an x scale of 1 over 0.6 seconds; y and z keep their values.
	/// </summary>
	public static void activateAndTweenScaleX(GameObject target) {
		Vector3 scale = target.transform.localScale;
		scale.x = defaultStartScale;
		target.transform.localScale = scale;

		target.SetActive(true);

		LeanTween.scaleX(target, 1f, 0.6f).setEase(LeanTweenType.easeOutBounce);
	}

	public static void Strech(GameObject _sprite, Vector3 _initialPosition, Vector3 _finalPosition, bool _mirrorZ)
	{
		Vector3 _position = (_initialPosition + _finalPosition) / 2.0f;
		_sprite.transform.position = _position;
		
		Vector3 _differenceVector = _finalPosition - _initialPosition;
		
		_differenceVector.Normalize();
		
		_sprite.transform.right = _differenceVector;

		if (_mirrorZ)
			_sprite.transform.right *= -1;
		
		// y and z are reset to 1 and x becomes the span: points (0,0,0) and (4,0,0) put the sprite
		// at (2,0,0) with x scale 4.
		Vector3 _scale = new Vector3(1,1,1);
		_scale.x = Vector3.Distance(_initialPosition, _finalPosition);
		
		_sprite.transform.localScale = _scale;
	}

	public static void drawUILine(GameObject UISprite, Vector3 pointA, Vector3 pointB, float lineWidth = 3f) {
		RectTransform rectTrans = UISprite.GetComponent<RectTransform>();
		Vector3 rightVect = pointB - pointA;
		rectTrans.sizeDelta = new Vector2(rightVect.magnitude, lineWidth);
		// The left-middle pivot makes localPosition pointA the line's start; for A (0,0) and B
		// (3,4) the line is 5 long and turned about 53 degrees.
		rectTrans.pivot = new Vector2(0f, 0.5f);
		rectTrans.localPosition = pointA;

		var angle = Mathf.Atan2(rightVect.y, rightVect.x) * Mathf.Rad2Deg;
		rectTrans.rotation = Quaternion.Euler(0f, 0f, angle);
	}

	// Returns the index of a value in the array, -1 if not found
	public static int ArrayContains<T>(T[] arr, T val) {
		for(int i = 0; i < arr.Length; i++) {
			if(arr[i].Equals(val)) {
				return i;
			}
		}

		return -1;
	}
}
