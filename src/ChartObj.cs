/*
 * Base for chart pieces, holding a key, color and id with plain accessors; destroySelf does
 * nothing here, and subclasses override it to destroy their GameObject.
 */
using UnityEngine;

public class ChartObj : MonoBehaviour {

	protected string _key;
	protected Color _color;
	protected int _id;

	public string key{
		get{
			return _key;
		}
		set{
			_key = value;
		}
	}
	public Color color{
		get{
			return _color;
		}
		set{
			_color = value;
		}
	}

	public int id{
		get{
			return _id;
		}
		set{
			_id = value;
		}
	}

	protected virtual void destroySelf(){

	}
}
