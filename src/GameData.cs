using UnityEngine;
using System.Collections.Generic;
using ActionProperties = ActionPropertiesMonoB;

public class GameData : MonoBehaviour {

	private Dictionary<string, ActionProperties> actionData;

	/// <summary>
	/// Builds an empty action table; nothing in this class calls it.
	/// </summary>
	private void initData() {
		actionData = new Dictionary<string, ActionProperties>();
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
