/*
 * Legend entry with image and label; destroySelf destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class LegendObj : ChartObj {
	public Image LEGENDIMG;
	public Text LEGENDTEXT;

	protected override void destroySelf ()
	{
		base.destroySelf ();

		Destroy(this.gameObject);
	}
}
