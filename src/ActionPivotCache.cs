using UnityEngine;

/// <summary>
/// Gives the pivot of each action card's art. Other code reaches it through selfRef once
/// Initialize has run.
/// </summary>
public class ActionPivotCache : MonoBehaviour {

	private static ActionPivotCache _selfRef;

	public static ActionPivotCache selfRef
	{
		get{ return _selfRef; }
	}

	/// <summary>
	/// Sets the static reference only on the first initialization pass, as ActionSpriteCache does.
	/// </summary>
	public void Initialize()
	{
		if(Toolbox.Instance.completedInitialize)
			return;

		_selfRef = this;
	}

	/// <summary>
	/// No card art has a pivot of its own, so every card is centred.
	/// </summary>
	public Vector2 getPivot(string actionName)
	{
		return new Vector2(0.5f, 0.5f);
	}
}
