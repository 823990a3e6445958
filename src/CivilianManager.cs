/*
 * Runs a fixed pool of civilian objects that walk between path nodes, plus extra civilians that
 * queue at a sales node. Initialize fills the pool with inactive instances parented under
 * CIVILIAN_POOL. Start collects the tagged path and spawn nodes and activates the first
 * civilianActiveSize of those instances under CIVILIAN_PARENT. Which parent an object sits under
 * marks it as pooled or active, and civilianList mirrors the active ones. When a pooled civilian
 * reaches a despawn or store point it goes back to the pool, and a random pooled one is sent out
 * from a spawn node; sales civilians are instantiated fresh and destroyed on arrival.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CivilianManager : MonoBehaviour
{
	/// <summary>
	/// Set by Initialize and returned by the static selfRef accessor, so it is null until
	/// Initialize runs.
	/// </summary>
	private static CivilianManager _selfRef;
	public GameObject CIVILIAN_POOL;
	public GameObject CIVILIAN_PARENT;
	/// <summary>
	/// Number of pooled civilians walking at once. Initialize sets it to 40, capped at
	/// civilianPoolSize, so a pool of 30 gives 30 walkers.
	/// </summary>
	private int civilianActiveSize;
	public GameObject[] CIVILIAN_PREFABS;
	public GameObject[] BARISTA_PREFABS;
	private List<GameObject> civilianList;
	private List<GameObject> _specialCivList;
	private List<GameObject> pathNodeList;
	private List<GameObject> spawnNodes;
	private List<GameObject> _specialPathNodes;
	public static float goToStoreChanceMultiplier = 0.5f;
	public int[] CIVILIAN_WORLD_EXCLUDE;
	public int researcherIx;
	public int workingMaleIx;
	public GameObject[] STORE_LIST_OBJ;
	/// <summary>
	/// Static copies of the inspector arrays, filled by Initialize so they can be read without an
	/// instance.
	/// </summary>
	public static GameObject[] storeListObj;
	public GameObject[] RESEARCH_LIST_OBJ;
	public static GameObject[] researchListObj;
	public GameObject[] FARM_LIST_OBJ;
	public static GameObject[] farmListObj;
	public GameObject dustParticlesPrefab;
	public GameObject SPECIAL_SALES_NODE;
	public int civilianPoolSize = 50;
	private readonly float _salesLinePplGap = 0.3f;
	private readonly int _minSalesLine = 1;
	private readonly int _maxSalesLine = 15;
	public static CivilianManager selfRef
	{
		get
		{
			return _selfRef;
		}
	}
	/// <summary>
	/// The civilian is returned before spawning, which keeps the active count steady; the returned
	/// civilian can itself be drawn again at once.
	/// </summary>
	public void civReachDespawnPoint(GameObject civilian)
	{
		despawnCiv(civilian);
		spawnCiv();
	}
	/// <summary>
	/// Drops a coin where the civilian stands, then recycles it the same way civReachDespawnPoint
	/// does.
	/// </summary>
	public void civReachStorePoint(GameObject civilian)
	{
		CoinManager.selfRef.spawnCoin(civilian.transform.position);
		despawnCiv(civilian);
		spawnCiv();
	}
	/// <summary>
	/// Sales civilians never come from the pool, so after dropping their coin they are destroyed
	/// rather than deactivated.
	/// </summary>
	public void civReachSalesPoint(GameObject civilian)
	{
		CoinManager.selfRef.spawnCoin(civilian.transform.position);
		_specialCivList.Remove(civilian);
		UnityEngine.Object.Destroy(civilian);
	}
	private void despawnCiv(GameObject civilian)
	{
		civilianList.Remove(civilian);
		// Reparenting under CIVILIAN_POOL is what makes the civilian selectable again, because
		// getRandomCivFromPool picks among that parent's children.
		civilian.transform.SetParent(this.CIVILIAN_POOL.transform);
		civilian.SetActive(false);
	}
	private void spawnCiv()
	{
		GameObject randomCivFromPool = getRandomCivFromPool();
		// With an empty pool nothing is spawned, so the walking count shrinks by one.
		if (randomCivFromPool == null)
		{
			return;
		}
		randomCivFromPool.transform.SetParent(this.CIVILIAN_PARENT.transform);
		randomCivFromPool.SetActive(true);
		// Respawned civilians head for a random spawn node, not any path node, and initTarget runs
		// only after the object is active.
		randomCivFromPool.transform.GetComponentInChildren<CivilianObj>().initTarget(getRandSpawnNode(), true);
		civilianList.Add(randomCivFromPool);
	}
	private GameObject getRandomCivFromPool()
	{
		if (CIVILIAN_POOL.transform.childCount == 0)
		{
			return null;
		}
		int index = UnityEngine.Random.Range(0, CIVILIAN_POOL.transform.childCount);
		GameObject civilian = CIVILIAN_POOL.transform.GetChild(index).gameObject;
		return civilian;
	}
	public void Initialize()
	{
		// Skipped once Toolbox reports initialization complete, so the pool is built only while it
		// is not.
		if (Toolbox.Instance.completedInitialize)
		{
			return;
		}
		_selfRef = this;
		civilianList = new List<GameObject>();
		_specialCivList = new List<GameObject>();
		for (int i = 0; i < civilianPoolSize; i++)
		{
			// Each pool slot gets an independently drawn prefab, so one prefab can appear many
			// times or not at all.
			GameObject civilian = UnityEngine.Object.Instantiate(getRandCivPrefabExclude());
			civilian.transform.position = CIVILIAN_POOL.transform.position;
			civilian.transform.SetParent(CIVILIAN_POOL.transform);
			civilian.SetActive(false);
		}
		storeListObj = this.STORE_LIST_OBJ;
		researchListObj = this.RESEARCH_LIST_OBJ;
		farmListObj = this.FARM_LIST_OBJ;
		civilianActiveSize = 40;
		if (civilianActiveSize > civilianPoolSize)
		{
			civilianActiveSize = civilianPoolSize;
		}
	}
	private void Start()
	{
		// Start relies on Initialize having created civilianList and filled the pool. Spawn nodes
		// are the "PathNodesCiv" objects whose PathNode has IS_SPAWN_POINT set.
		pathNodeList = new List<GameObject>(GameObject.FindGameObjectsWithTag("PathNodesCiv"));
		spawnNodes = new List<GameObject>();
		for (int i = 0; i < pathNodeList.Count; i++)
		{
			if (pathNodeList[i].GetComponent<PathNode>().IS_SPAWN_POINT)
			{
				spawnNodes.Add(pathNodeList[i]);
			}
		}
		_specialPathNodes = new List<GameObject>(GameObject.FindGameObjectsWithTag("PathNodesSpecial"));
		initCivilians();
	}
	private void initCivilians()
	{
		// Children are gathered first and reparented in a second loop. Moving a child out of
		// CIVILIAN_POOL shifts the indices that GetChild uses, so reparenting inside the first
		// loop would skip children.
		List<GameObject> tempCivList = new List<GameObject>();
		for (int i = 0; i < this.civilianActiveSize; i++)
		{
			GameObject civilian = CIVILIAN_POOL.transform.GetChild(i).gameObject;
			tempCivList.Add(civilian);
		}
		for (int j = 0; j < tempCivList.Count; j++)
		{
			GameObject civilian = tempCivList[j];
			civilian.transform.SetParent(this.CIVILIAN_PARENT.transform);
			civilian.SetActive(true);
			// Opening civilians start at any civilian path node, while respawns use spawn nodes
			// only.
			civilian.transform.GetComponentInChildren<CivilianObj>().initTarget(getRandPathNode(), true);
			civilianList.Add(civilian);
		}
		tempCivList.Clear();
	}
	private GameObject getRandPathNode()
	{
		// Needs at least one node, because Range(0, 0) returns 0, which is out of range for an
		// empty list.
		int index = UnityEngine.Random.Range(0, pathNodeList.Count);
		return pathNodeList[index];
	}
	private GameObject getRandCivPrefab()
	{
		int index = UnityEngine.Random.Range(0, CIVILIAN_PREFABS.Length);
		return CIVILIAN_PREFABS[index];
	}
	/// <summary>
	/// With exclusions, random indices are drawn until one is not excluded.
	/// If every prefab index is excluded this never returns.
	/// </summary>
	private GameObject getRandCivPrefabExclude()
	{
		if (CIVILIAN_WORLD_EXCLUDE == null || CIVILIAN_WORLD_EXCLUDE.Length <= 0)
		{
			return getRandCivPrefab();
		}
		int index = UnityEngine.Random.Range(0, CIVILIAN_PREFABS.Length);
		while (GameUtil.ArrayContains(CIVILIAN_WORLD_EXCLUDE, index) >= 0)
		{
			index = UnityEngine.Random.Range(0, CIVILIAN_PREFABS.Length);
		}
		return CIVILIAN_PREFABS[index];
	}
	private GameObject getRandSpawnNode()
	{
		// Needs at least one spawn node, for the same reason as getRandPathNode.
		int index = UnityEngine.Random.Range(0, spawnNodes.Count);
		return spawnNodes[index];
	}
	private GameObject spawnNewRandomSpCiv(GameObject node)
	{
		GameObject civilian = UnityEngine.Object.Instantiate(getRandCivPrefabExclude());
		_specialCivList.Add(civilian);
		CivilianObj civilianObj = civilian.transform.GetComponentInChildren<CivilianObj>();
		// setSalesSpeed runs before initTarget. A dust particle child is then attached at the
		// civilian's origin, and its sorter is given the CivilianObj's object.
		civilianObj.setSalesSpeed();
		civilianObj.initTarget(node, true);
		GameObject dustParticles = UnityEngine.Object.Instantiate(dustParticlesPrefab);
		dustParticles.transform.SetParent(civilian.transform);
		dustParticles.GetComponent<CharacterParticleChildSpriteSorter>().init(civilianObj.gameObject);
		dustParticles.transform.localPosition = Vector3.zero;
		return civilian;
	}
	public void showCivSales()
	{
		GameObject salesNode = this.SPECIAL_SALES_NODE;
		PathNode salesPathNode = salesNode.GetComponent<PathNode>();
		// The line extends from the sales node toward its first linked path, so LINKED_PATHS needs
		// at least one entry.
		GameObject nextNode = salesPathNode.LINKED_PATHS[0];
		PathNode nextPathNode = nextNode.GetComponent<PathNode>();
		Vector3 lineDirection = nextPathNode.transform.position - salesNode.transform.position;
		lineDirection = lineDirection.normalized;
		// Line length is the amount to sell in thousands, truncated and clamped to 1..15. For
		// example, 4,500 gives 4, 20,000 gives 15, and 500 gives 0, which is raised to 1.
		int lineLength = (int)(SimManager.selfRef.var._toSell / 1000f);
		if (lineLength > this._maxSalesLine)
		{
			lineLength = this._maxSalesLine;
		}
		if (lineLength < this._minSalesLine)
		{
			lineLength = this._minSalesLine;
		}
		for (int i = 0; i < lineLength; i++)
		{
			GameObject civilian = spawnNewRandomSpCiv(salesNode);
			// Each person is placed i × 0.3 units from the node along that direction, so the first
			// stands on the node and, with 4 people, the last stands 0.9 units away.
			civilian.transform.position = salesNode.transform.position + lineDirection * i * this._salesLinePplGap;
		}
	}
}
