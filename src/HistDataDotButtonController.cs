using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One info bubble is shared by every data dot, so the prefab and pressed state are static.
/// </summary>
[RequireComponent(typeof(HistDataDotObj))]
public class HistDataDotButtonController : ButtonController 
{
	private static GameObject _bubPrefab;
	private static bool _pressed = false;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnUp += processUp;
		btnHandler.OnDown += processDown;

		if(_bubPrefab == null)
		{
			_bubPrefab = HistoricalPanelManager.selfRef.DATA_INFO_BUBBLE_PREFAB;
		}
	}

    private void processDown()
    {
		// The shared flag flips on each press, so a press on any dot hides a bubble opened by
		// another.
		_pressed = !_pressed;
		showbubPrefab();
    }

	private void processUp()
	{
		return;
	}

	private void showbubPrefab()
	{
		if(_pressed)
		{
			_bubPrefab.SetActive(true);
			
			// Moves the single bubble to this dot and fills it with the quarter on one line and
			// the money below.
			_bubPrefab.GetComponent<RectTransform>().position = this.transform.position;
			_bubPrefab.GetComponentInChildren<Text>().text = GetComponent<HistDataDotObj>().quarterYear +
				"\n" + GetComponent<HistDataDotObj>().money;
		}
		else
		{
			_bubPrefab.SetActive(false);
		}
	}
}
