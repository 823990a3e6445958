/*
 * A waypoint in the movement graph. Its flags tell arriving walkers to despawn, enter a store or
 * sales point, or possibly detour to the store at STORE_INDEX, and LINKED_PATHS lists its
 * neighbours.
 */
using UnityEngine;

public class PathNode : MonoBehaviour {

	public GameObject[] LINKED_PATHS;
	/// <summary>
	/// Entry i is the sorting order a civilian takes when heading to LINKED_PATHS[i]. If this array
	/// is shorter, the order is left unchanged.
	/// </summary>
	public int[] LINKED_PATHS_SORT_ORDER;
	public bool IS_SPAWN_POINT;
	public bool IS_DESPAWN_POINT;
	public bool IS_STORE;
	public bool IS_SALES_NODE;

	public bool CAN_GO_TO_STORE;
	public int STORE_INDEX;
	public bool LOG;

	[Tooltip("Whether this node falls under the shadow of a nearby building. (If so, a civilian that spawns here will be cast under a shadow)")]
	public bool IS_SHADOW_NODE;
	// Use this for initialization
	void Awake () {
		
	}

	/// <summary>
	/// Draws an editor line to each neighbour: blue for PathNodesCiv, cyan for PathNodesSpecial,
	/// red for any other tag.
	/// </summary>
	void OnDrawGizmosSelected ()
	{
		if (tag == "PathNodesCiv") {
			Gizmos.color = Color.blue;
		} else if (tag == "PathNodesSpecial") {
			Gizmos.color = Color.cyan;
		} else {
			Gizmos.color = Color.red;
		}
		for (int i = 0; i < LINKED_PATHS.Length; i++) {
			Gizmos.DrawLine (transform.position, LINKED_PATHS [i].transform.position);
		}
	}
}
