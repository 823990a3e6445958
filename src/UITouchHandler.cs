using UnityEngine;

/// <summary>
/// Reads the primary touch from Input. The touch is looked at once a frame, on the first call;
/// Moved stays true from the frame a touch leaves its starting point until the next touch
/// begins, so the release of a drag still counts as moved.
/// </summary>
public static class UITouchHandler {

	private static int _frame = -1;
	private static bool _touching;
	private static bool _moved;
	private static Vector2 _startPos;
	private static Vector2 _lastPos;
	private static Vector2 _delta;

	private static void readTouch()
	{
		if(_frame == Time.frameCount)
			return;
		_frame = Time.frameCount;

		_delta = Vector2.zero;
		if(Input.touchCount == 0)
		{
			_touching = false;
			return;
		}

		Touch touch = Input.GetTouch(0);
		// A touch not seen before starts here, even if the frame it began on was not looked at.
		if(!_touching || touch.phase == TouchPhase.Began)
		{
			_startPos = touch.position;
			_lastPos = touch.position;
			_moved = false;
		}
		_delta = touch.position - _lastPos;
		_lastPos = touch.position;
		if(touch.position != _startPos)
			_moved = true;
		_touching = touch.phase != TouchPhase.Ended;
	}

	public static bool Down()
	{
		readTouch();
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
	}

	public static bool Up()
	{
		readTouch();
		return Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended;
	}

	public static bool Moved()
	{
		readTouch();
		return _moved;
	}

	/// <summary>
	/// Screen pixels the touch moved since the frame before.
	/// </summary>
	public static Vector2 DeltaPositionAlt()
	{
		readTouch();
		return _delta;
	}

	public static int getCurrentTouchCount()
	{
		readTouch();
		return Input.touchCount;
	}

	public static bool Touching(int index)
	{
		return Input.GetTouch(index).phase != TouchPhase.Ended;
	}

	public static Vector2 GetPosition(int index)
	{
		return Input.GetTouch(index).position;
	}
}
