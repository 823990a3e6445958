using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inherits open and close handling from PanelManager and adds no initialisation or clearing of its
/// own.
/// </summary>
public class SimulatePanelManager : PanelManager {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
