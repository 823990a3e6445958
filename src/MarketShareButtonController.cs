using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using MonopolyCafe;

/// <summary>
/// Both handlers are empty, so the button currently does nothing when pressed.
/// </summary>
public class MarketShareButtonController : ButtonController 
{

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{

        };
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
