/*
 * Walks one civilian sprite across a graph of PathNode objects. Each frame it steers its parent
 * transform toward the current node and sets the animator's direction. On arrival it hands itself
 * to CivilianManager at store, sales or despawn nodes, may detour into a store with a chance
 * scaled by market share, or otherwise picks a random linked node. Special civilians skip node
 * handling, walk to the target set by a do...Action call, then destroy their parent. initTarget or
 * a do...Action call sets the target that Update steers toward.
 */
using UnityEngine;

public class CivilianObj : MonoBehaviour {

	Animator animator;

	Transform mainT;
	Vector3 dir;

	Vector3 target;
	GameObject targetObj;

	float speed;
	float distanceToTravel;
	int numberOfShadowPointsCrossed;

	readonly float maxSpeed = 0.8f;
	readonly float minSpeed = 0.3f;

	readonly float spMaxSpeed = 2.0f; //Special civilian -> Representing Sales Reps / Staff - usually 2.0f
	readonly float spMinSpeed = 1.0f; //Special civilian -> Representing Sales Reps / Staff - usually 1.0f

	readonly float salesSpeed = 1.5f; //Special civilian -> Representing the average civilian when on sales

	public bool underShadow;
	Path path;

	public bool isSpecialCiv; // A special civilian is one that has don't check for path node during movement

	public GameObject shadow;

	GameObject nonCanvasHireObj;
	string specialMode; //hire, train, etc.

	// Use this for initialization
	void Awake () {
		animator = GetComponent<Animator> ();
		// All movement is applied to this parent transform, not to this object's own transform.
		mainT = transform.parent;

		speed = Random.Range (minSpeed, maxSpeed);
	}

	public void initSpecial() {
		speed = Random.Range (spMinSpeed, spMaxSpeed);
	}

	public void setSalesSpeed() {
		speed = salesSpeed;
	}

	// Update is called once per frame
	void Update () {
		processDir ();
		processMove ();
		if (isSpecialCiv == false) {
			checkReachedTarget ();
		}
		else {
			processSpecial ();
		}
	}
	void processDir() {
		dir = target - mainT.position;
		// A zero vector normalises to zero, so a civilian standing exactly on its target does not
		// move.
		dir = dir.normalized;
	}
	void processMove() {
		Vector3 prevPos = mainT.position;

		// Moves speed units per second, whatever the frame rate.
		mainT.position += dir * speed * Time.deltaTime;

		Vector3 dirView = dir;
		// Same sign trick as CarObj: -1 or +1 per axis, 0 when the axis is exactly 0.
		if (dirView.x != 0) dirView.x = dirView.x / Mathf.Abs (dirView.x);
		if (dirView.y != 0) dirView.y = dirView.y / Mathf.Abs (dirView.y);
		animator.SetFloat ("VerticalMove", dirView.y);
		animator.SetFloat ("HorizontalMove", dirView.x);
		
	}
	/// <summary>
	/// Each tween lasts 0.25 s. Entering shadow greys every RGB channel from 1 to 0.741 and fades
	/// the shadow's alpha to 0, and leaving reverses both. The tweens start from these fixed
	/// values, not the current colour, so a quick toggle jumps before it tweens.
	/// </summary>
	public void setShadowState(bool _underShadow) {
		underShadow = _underShadow;
		if (underShadow) {
			LeanTween.value (gameObject, 1f, 0.741f, 0.25f).setOnUpdate ((float val) => {
				GetComponent<SpriteRenderer> ().color = new Color( val,val,val,1f);
			});
			LeanTween.value (shadow, 1f, 0f, 0.25f).setOnUpdate ((float val) => {
				shadow.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, val);
			});
		}
		else {
			LeanTween.value (gameObject, 0.741f, 1f, 0.25f).setOnUpdate ((float val) => {
				GetComponent<SpriteRenderer> ().color = new Color( val,val,val,1f);
			});
			LeanTween.value (shadow, 0f, 1f, 0.25f).setOnUpdate ((float val) => {
				shadow.GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, val);
			});
		}
	}

	void checkReachedTarget() {
		// Arrival means being within 0.1 units. The flag checks below run in order, so a node with
		// several flags is handled only by the first match.
		if (Vector3.Distance (target, mainT.position) <= 0.1f) {
			PathNode pn = null;
			try {
				pn = targetObj.GetComponent<PathNode>();
			}catch(System.NullReferenceException) {
				print(pn.gameObject.name);
			}
			if ((pn.IS_STORE == true) ) {
				CivilianManager.selfRef.civReachStorePoint (mainT.gameObject);
				return;
			}
			if ((pn.IS_SALES_NODE == true) ) {
				CivilianManager.selfRef.civReachSalesPoint (mainT.gameObject);
				return;
			}
			if (pn.IS_DESPAWN_POINT == true) {
				CivilianManager.selfRef.civReachDespawnPoint (mainT.gameObject);
				return;
			}

			bool goIntoStore = false;
			// The store detour is tried only at nodes that allow it. If it is chosen, the civilian
			// heads to that store and no neighbour is picked.
			if (pn.CAN_GO_TO_STORE) {
				goIntoStore = shouldIGoIntoStore (pn);
				if (goIntoStore) {
					int storeIx = pn.STORE_INDEX;
					// No sorting order is applied here, so the civilian keeps its current order on
					// the way into the store.
					setNextPath (CivilianManager.storeListObj [storeIx]);
					return;
				}
			} 

			if (goIntoStore == false) {
				chooseNextPath (pn.LINKED_PATHS, pn.GetComponent<PathNode>().LINKED_PATHS_SORT_ORDER);	//Choose for me a random neighbour of whatever i just reached!
			}
		}
	}

	/// <summary>
	/// For example, a 20% share with a multiplier of 1.5 gives 30. Random.Range with int arguments
	/// returns a whole number from 0 to 99, so 31 of the 100 results succeed.
	/// </summary>
	bool shouldIGoIntoStore(PathNode pn) {
		float sharePercentage = SimManager.selfRef.var.getMarketSharePercentage;
		sharePercentage *= CivilianManager.goToStoreChanceMultiplier;

		float val = Random.Range (0, 100);
		if (val <= sharePercentage) {
			return true;
		} 
		return false;
	}

	/// <summary>
	/// Any 2D trigger darkens the civilian, whatever the other collider is, and leaving any trigger
	/// brightens it again.
	/// </summary>
	void OnTriggerEnter2D (Collider2D other) {
		setShadowState (true);
	}
	void OnTriggerExit2D (Collider2D other) {
		setShadowState (false);
	}


	/// <summary>
	/// Picks a uniform random index, so an empty array makes paths[i] throw. The sort-order array
	/// runs parallel to paths, and when it is too short for i the sorting order is left as it is.
	/// </summary>
	GameObject chooseNextPath(GameObject[] paths, int[] pathsSortOrders ) {
		int i = Random.Range (0, paths.Length);
		setNextPath (paths [i]);
		if (pathsSortOrders.Length <= i)
			return paths [i];
		setSortingOrder (pathsSortOrders [i]);
		return paths [i];
	}

	void setSortingOrder(int targetSortOrder) {
		GetComponent<SpriteRenderer> ().sortingOrder = targetSortOrder;
	}


	void setNextPath (GameObject node) {
		targetObj = node;
		target = targetObj.transform.position;

		// Measured from this object's own position, not the parent's.
		distanceToTravel = Vector2.Distance (transform.position, target);
	}

	public void initTarget(GameObject startPt, bool forceNonSepia = true) {
		transform.parent.transform.position = startPt.transform.position;
		targetObj = startPt;
		chooseNextPath (startPt.GetComponent<PathNode> ().LINKED_PATHS, startPt.GetComponent<PathNode> ().LINKED_PATHS_SORT_ORDER);	//Choose for me a random neighbour of whatever i just reached!

		if (startPt.GetComponent<PathNode> ().IS_SHADOW_NODE) {
			setShadowState (true);
		}

		// This runs after setShadowState has started its tweens, so the plain white holds only
		// until their first update.
		GetComponent<SpriteRenderer> ().color = new Color (1f, 1f, 1f, 1f);
	}


		//Special (restricted civi. i.e. Employees, Staff, Promoters. Pass in the requsste storeix etc.)

	public void doHireAction(int storeIx, GameObject noncanvas) {
		// Kept so processSpecial can find the smiley on arrival.
		nonCanvasHireObj = noncanvas;
		setNextPath (CivilianManager.storeListObj [storeIx]);
		specialMode = "hire";
	}
	public void doResearchAction() {
		setNextPath (CivilianManager.researchListObj [0]);
		specialMode = "research";
	}
	public void doNegotiateAction() {
		setNextPath (CivilianManager.farmListObj [0]);
		specialMode = "negotiate";
	}

		
	/// <summary>
	/// Uses the same 0.1 arrival radius. If no do...Action method was called, specialMode is null
	/// and Equals throws.
	/// </summary>
	void processSpecial() {
		if (Vector3.Distance (target, mainT.position) <= 0.1f) {
			if (specialMode.Equals ("hire")) {
				HireNonCanvasFB fb = nonCanvasHireObj.GetComponent <HireNonCanvasFB> ();
				fb.SMILEY_OBJ.SetActive (true);
				fb.SMILEY_OBJ.transform.position = mainT.position;
				// The smiley rises 1 unit over 1 s and is then hidden. Meanwhile its alpha fades
				// from 1 to 0 over 0.8 s, and the lambda writes the captured col back each update.
				LeanTween.moveY (fb.SMILEY_OBJ, fb.SMILEY_OBJ.transform.position.y + 1f, 1f).setOnComplete (() => {
					fb.SMILEY_OBJ.SetActive(false);
				});

				Color col = fb.SMILEY_OBJ.GetComponent<SpriteRenderer> ().color;
				col.a = 1f;
				fb.SMILEY_OBJ.GetComponent<SpriteRenderer> ().color = col;
				LeanTween.value (fb.SMILEY_OBJ, col.a, 0, 0.8f).setOnUpdate ((float val) => {
					col.a = val;
					fb.SMILEY_OBJ.GetComponent<SpriteRenderer> ().color = col;
				});

				// The smiley tweens are attached to the smiley object, so destroying the civilian
				// does not stop them.
				Destroy (mainT.gameObject);

			}
			else if(specialMode.Equals("research")) {
				Destroy (mainT.gameObject);

			}
			else if(specialMode.Equals("negotiate")) {
				Destroy (mainT.gameObject);

			}
		}
	}


	/// <summary>
	/// Each axis is -1, 0 or 1 because the int maximum of 2 is excluded. Diagonals are normalised
	/// to unit length, and a 0,0 pick gives no movement.
	/// </summary>
	void testRandomWalk() {
		int vert = Random.Range (-1, 2);
		int hori = Random.Range (-1, 2);

		animator.SetFloat ("VerticalMove", vert);
		animator.SetFloat ("HorizontalMove", hori);

		Vector3 right = new Vector3 (1, 0, 0);
		right *= hori;
		Vector3 up = new Vector3 (0, 1, 0);
		up *= vert;
		dir = right + up;
		dir = dir.normalized;
	}

	/// <summary>
	/// Both axes are reset first. When opposite keys are held, Left beats Right and Down beats Up
	/// because they are checked later.
	/// </summary>
	void processTestCiviInput() {
		animator.SetFloat ("VerticalMove", 0);
		animator.SetFloat ("HorizontalMove", 0);

		if (Input.GetKey (KeyCode.UpArrow)) {
			animator.SetFloat ("VerticalMove", 1);
		}
		if (Input.GetKey (KeyCode.RightArrow)) {
			animator.SetFloat ("HorizontalMove", 1);
		}
		if (Input.GetKey (KeyCode.LeftArrow)) {
			animator.SetFloat ("HorizontalMove", -1);
		}

		if (Input.GetKey (KeyCode.DownArrow)) {
			animator.SetFloat ("VerticalMove", -1);
		}
	}
}
