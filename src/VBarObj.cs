/*
 * Vertical bar chart piece whose fill color is set through setFillColor; destroySelf destroys its
 * GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class VBarObj : ChartObj {

	public Slider SLIDER; 
	public Image FILL;
	public Text CATEGORY_AMOUNT;

	public void setFillColor(Color col){
		FILL.color = col;
	}

	protected override void destroySelf ()
	{
		base.destroySelf ();
		Destroy(this.gameObject);
	}
}
