/*
 * Pie chart slice that caches its own Image in Awake and exposes its label, label anchor and a
 * settable sort index; destroySelf destroys its GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class PieObj : ChartObj {
	

	public Text PIETEXT;
	
	public RectTransform TEXTANCHORPARENT;

	private Image _image;

	private int _sortIndex;

	public Text pieText{
		get{
			return PIETEXT;
		}
	}

	public RectTransform textAnchorParent{
		get{
			return TEXTANCHORPARENT;
		}
	}

	public Image image{
		get{
			return _image;
		}
	}

	public int sortIndex{
		get{
			return _sortIndex;
		}
		set{
			_sortIndex = value;
		}
	}

	protected override void destroySelf ()
	{
		base.destroySelf ();

		Destroy(this.gameObject);
	}

	/// <summary>
	/// image stays null until this Awake has run.
	/// </summary>
	void Awake(){
		_image = GetComponent<Image>();
	}
}
