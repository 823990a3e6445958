/*
 * Horizontal bar chart piece with slider, fill image and labels; destroySelf destroys its
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class HBarObj : ChartObj {

	public Slider SLIDER; 
	public Image FILL_IMG;
	public Text CATEGORY;
	public Text CATEGORY_AMOUNT;

	protected override void destroySelf ()
	{
		base.destroySelf ();
		Destroy(this.gameObject);
	}
}
