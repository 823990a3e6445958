/*
 * On release, shows the loading splash, sets the stage to 1 and loads the login scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
using MonopolyCafe;

public class StartGameButtonController : ButtonController 
{
	public GameObject selectStageObj;
	public GameObject _loadingSplash;

	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnDown += delegate {

        };
		btnHandler.OnUp += delegate 
		{
			_loadingSplash.SetActive(true);
			// OptionManager.stage is static, so the value set here carries over into the login
			// scene.
			OptionManager.stage = 1;
			SceneManager.LoadScene((int) Constants.scenesEnum.LOGIN);
        };
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
