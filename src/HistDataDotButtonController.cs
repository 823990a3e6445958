/*
 * Shows one info bubble shared by all data dots. Each press toggles a static flag, and when the
 * flag turns on, the bubble moves onto this dot and lists its quarter and money.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(HistDataDotObj))]
public class HistDataDotButtonController : ButtonController 
{
	private static GameObject _bubble;
	/// <summary>
	/// Static, so pressing a second dot while the bubble is showing hides it instead of moving it.
	/// </summary>
	private static bool _pressed = false;
	
	// Use this for initialization
	protected override void Start () 
	{
		base.Start ();
		btnHandler.OnUp += processUp;
		btnHandler.OnDown += processDown;

		// Only the first dot to start fetches the prefab reference; later dots reuse it.
		if(_bubble == null)
		{
			_bubble = HistoricalPanelManager.selfRef.DATA_INFO_BUBBLE_PREFAB;
		}
	}

    private void processDown()
    {
		_pressed = !_pressed;
		showBubble();
    }

	private void processUp()
	{
		return;
	}

	private void showBubble()
	{
		if(_pressed)
		{
			_bubble.SetActive(true);
			
			_bubble.GetComponent<RectTransform>().position = this.transform.position;
			_bubble.GetComponentInChildren<Text>().text = GetComponent<HistDataDotObj>().quarterYear +
				"\n" + GetComponent<HistDataDotObj>().money;
		}
		else
		{
			_bubble.SetActive(false);
		}
	}
}
