/*
 * On release, deactivates this button's parent object, which closes the panel the button sits in.
 */
using UnityEngine;

public class BackButtonController : ButtonController {

	// Use this for initialization
	protected override void Start () {
		base.Start();

		btnHandler.OnDown += delegate {
		};
		btnHandler.OnUp += delegate {
            transform.parent.gameObject.SetActive(false);
		};
	}

	void Update () {
	}
}
