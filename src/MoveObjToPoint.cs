/*
 * Coroutine that moves the object through targetPoint in order, or with reverse set back to the
 * position it had at Start. Callers run startMovement as a coroutine and check completedMovement
 * until it becomes true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MoveObjToPoint : MonoBehaviour 
{

	public List<Transform> targetPoint;
	public List<Transform> targetPointReverse;
	
	public float defaultSpeed = 2f;
	private Vector3 originalPos;
	private bool _completedMovement;
	
	// Use this for initialization
	void Start () 
	{
		originalPos = transform.position;
	}

	
	public bool completedMovement
	{
		get {return _completedMovement;}
	}
	
	public IEnumerator startMovement(float assignedSpeed = 0f, bool reverse = false)
	{
		_completedMovement = false;
		
		// if no speed is assigned
		if(assignedSpeed == 0f)
		{
			// 0 means no speed was given, so defaultSpeed is used.
			assignedSpeed = defaultSpeed;
		}
		
		// The timer is shared by all points and never reset, so it only grows; once it reaches 1,
		// Lerp returns the target exactly and the loop ends. At speed 2 and 60 fps it gains about
		// 0.033 per frame.
		float timer = 0f;
		
		// for reverse function
		if(reverse == false)
		{
			for(int i=0; i<targetPoint.Count; i++)
			{
				while(transform.position != targetPoint[i].position)
				{
					transform.position = Vector3.Lerp(transform.position, targetPoint[i].position, timer);
					timer += assignedSpeed * Time.deltaTime;
					
					yield return new WaitForSeconds(Time.deltaTime);
				}	
				
			}
			
			_completedMovement = true;
		}
		else
		{
			while(transform.position != originalPos)
			{
				transform.position = Vector3.Lerp(transform.position, originalPos, timer);
				timer += assignedSpeed * Time.deltaTime;
				
				yield return new WaitForSeconds(Time.deltaTime);
			}

			_completedMovement = true;
		}
	}
}
