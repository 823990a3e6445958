/*
 * Locks the lesson button each time it is enabled and unlocks it once 1.3 seconds of frame time
 * have passed, so the lesson box's OK action cannot fire at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LessonButtonController : ButtonController 
{
	bool preparing = false;
	const float timeDelay = 1.3f;
	float currTime = 0.0f;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate 
		{

        };

		btnHandler.OnUp += delegate 
		{
			// Clears the countdown state before confirming the lesson box.
			preparing = false;
			currTime = 0.0f;

			DialougueManager.okBtnLessonBox();
        };
	}

	protected void OnEnable()
	{
		btnHandler.interactable = false;
		preparing = true;
	}

	void Update () 
	{
		if(preparing)
		{
			currTime += Time.deltaTime;
			if(currTime >= timeDelay)
			{
				btnHandler.interactable = true;
				preparing = false;
				currTime = 0.0f;
			}
		}
	}
}
