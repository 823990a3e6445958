using UnityEngine;

public class CarObj : MonoBehaviour {

	Animator animator;

	Transform mainT;
	Vector3 dir;

	Vector3 target;
	GameObject targetObj;

	float speed;
	const float maxSpeed = 4f;
	const float minSpeed = 2.5f;

	public bool isSpecialCar; // A special car is one that has a special purpose

	GameObject nonCanvasHireObj;
	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator> ();
		// The script sits on a child; the parent transform is what moves.
		mainT = transform.parent;

		// Each car keeps one random speed from 2.5 to 4 units per second for its whole life.
		speed = Random.Range (minSpeed, maxSpeed);
	}

	// Update is called once per frame
	void Update () {
		processDir ();
		processMove ();
		if(isSpecialCar == false) {
			checkReachedTarget ();
		}
		else {
			processSpecial ();
		}
	}
	void processDir() {
		dir = target - mainT.position;
		dir = dir.normalized;
	}
	void processMove() {
		mainT.position += dir * speed * Time.deltaTime;


		Vector3 dirView = dir;
		// Collapses each axis to -1 or +1 for the animator; an axis of exactly 0 stays 0.
		if (dirView.x != 0) dirView.x = dirView.x / Mathf.Abs (dirView.x);
		if (dirView.y != 0) dirView.y = dirView.y / Mathf.Abs (dirView.y);
		animator.SetFloat ("VerticalMove", dirView.y);
		animator.SetFloat ("HorizontalMove", dirView.x);
		
	}
	void checkReachedTarget() {
		// The 0.1 tolerance must stay above one frame's step (at most 4 units/s × deltaTime) or
		// the car can overshoot and circle the node.
		if (Vector3.Distance (target, mainT.position) <= 0.1f) {
            PathNode pn = null;
            try {
                pn = targetObj.GetComponent<PathNode>();
            }catch(System.NullReferenceException) {
                print(pn.gameObject.name);
            }

			// Despawn is checked before choosing a next node, so despawn points need no links.
			if (pn.IS_DESPAWN_POINT == true) {
				CarManager.selfRef.carReachDespawnPoint (mainT.gameObject);
				return;
			}

			chooseNextPath (pn.LINKED_PATHS);	//Choose for me a random neighbour of whatever i just reached!
		}
	}

	GameObject chooseNextPath(GameObject[] paths ) {
		// The int overload excludes the upper bound, so every index is valid; an empty
		// LINKED_PATHS throws.
		int i = Random.Range (0, paths.Length);
		setNextPath (paths [i]);
		return paths [i];
	}


	void setNextPath (GameObject node) {
		targetObj = node;
		target = targetObj.transform.position;
	}

	/// <summary>
	/// Places the car on the start node and heads it toward a random neighbour of that node.
	/// </summary>
	public void initTarget(GameObject startPt) {
		transform.parent.transform.position = startPt.transform.position;
		targetObj = startPt;
		chooseNextPath (startPt.GetComponent<PathNode> ().LINKED_PATHS);	//Choose for me a random neighbour of whatever i just reached!
	}

	void processSpecial(){
		
	}
}
