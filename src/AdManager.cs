using UnityEngine;
using System;

/// <summary>
/// Shows the ads guests see. There is no ad network here: an ad is reported as shown and closed,
/// and the close handler runs at once.
/// </summary>
public class AdManager : MonoBehaviour {

	private static AdManager _selfRef;

	public static AdManager selfRef
	{
		get{ return _selfRef; }
	}

	// The menu scene has no Toolbox to call Initialize, so Awake sets the reference too.
	void Awake()
	{
		Initialize();
	}

	public void Initialize()
	{
		_selfRef = this;
	}

	public void showAd(EventHandler<EventArgs> onClosed)
	{
		print("Ad shown");
		print("Ad closed");
		onClosed(this, EventArgs.Empty);
	}
}
