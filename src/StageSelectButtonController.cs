using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using TMPro;
using MonopolyCafe;

/// <summary>
/// Stores the chosen stage in a static field before loading the login scene, so the choice outlives
/// the scene change.
/// </summary>
public class StageSelectButtonController : ButtonController 
{
	public int stage;
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{
			OptionManager.stage = stage;
			SceneManager.LoadScene((int) Constants.scenesEnum.LOGIN);
        };
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
