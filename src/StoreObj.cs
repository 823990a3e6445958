/*
 * Tracks one store's level and shows it through named child models: one model per level and
 * transition models from 1 to 2 and from 2 to 3. updateCafeActiveStates, run directly or after a
 * delay, shows the next transition model and raises the level.
 */
using UnityEngine;

public class StoreObj : MonoBehaviour {

	private int _storeLvl;
	/// <summary>
	/// Names of direct children, looked up with transform.Find; a missing child makes the lookup
	/// throw NullReferenceException.
	/// </summary>
	private readonly string _starBux1Str = "StarbuxCONST";
	private readonly string _starBux1to2Str = "Starbux1To2CONST";
	private readonly string _starBux2Str = "Starbux2CONST";
	private readonly string _starBux2to3Str = "Starbux2To3CONST";
	private readonly string _starBux3Str = "Starbux3CONST";
	public int _labor;
	public int _maxLabor;
	public int _supply;
	public int _demand;

    public GameObject RESERVED_SIGN;

	public int storeLvl {
		set {
			_storeLvl = value;
		}
		get {
			return _storeLvl;
		}

	}

	public void expandStore() {
		_storeLvl += 1;
	}

	public void expandStoreAfterDelay(float delay) {
		// Invoke finds the method by its name, so renaming updateCafeActiveStates or ActivateCafe
		// breaks the delayed call.
		Invoke("updateCafeActiveStates", delay);
	}

	public void updateCafeActiveStates() {

		int currentLevel = storeLvl;
		// Example: at level 1 the 1-to-2 model is shown, the level-1 model is hidden and the level
		// becomes 2. At level 3 getTransitionCafe returns null, so this method must run only at
		// level 1 or 2.
		getTransitionCafe(currentLevel, currentLevel + 1).SetActive(true);
		if (currentLevel > 1) {
			// From level 2 the previous transition model (1 to 2) is the one on screen after an
			// expansion, the level model after a load; both are hidden.
			getTransitionCafe(currentLevel - 1, currentLevel).SetActive(false);
			getLvlCafe(currentLevel).SetActive(false);
		}
		else {
			getLvlCafe(1).SetActive(false);
		}
		expandStore();
	}

	public void resetValues() {
		_labor = 0;
		_maxLabor = 0;
		_supply = 0;
		_demand = 0;
	}

	public void setActiveAfterDelay(float delay) {
		Invoke("ActivateCafe", delay);
	}

	void ActivateCafe() {
		gameObject.SetActive(true);
	}
	
	public GameObject getLvlCafe(int level) {
		if (level == 2) return transform.Find(_starBux2Str).gameObject;
		if (level == 3) return transform.Find(_starBux3Str).gameObject;
		// Any level other than 2 or 3, including 0 or 4, gives the level-1 model.
		return transform.Find(_starBux1Str).gameObject;
	}

	public GameObject getTransitionCafe(int from, int to) {
		if (from == 1 && to == 2) return transform.Find(_starBux1to2Str).gameObject;
		if (from == 2 && to == 3) return transform.Find(_starBux2to3Str).gameObject;
		return null;
	}

	public void startUp() {
		StoreManager.selfRef.openNewStore(this);
        if (RESERVED_SIGN != null) {
            RESERVED_SIGN.SetActive(false);
        }
	}

	void Awake () {
		// Only a level that is still 0 is raised to 1; a nonzero level set earlier is kept.
		if (_storeLvl == 0) _storeLvl = 1;

	}
	
}
