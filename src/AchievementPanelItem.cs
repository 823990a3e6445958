using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement in the achievement panel, keyed by its achievement id.
/// </summary>
public class AchievementPanelItem : MonoBehaviour {
	public string _id;
	public Text NAMETEXT;
	public Text COUNTTEXT;
	public Image FILL_IMAGE;
	public GameObject GREYOUT_BACKING;
	public GameObject LOCKIMG;
	public GameObject TROPHYIMG;
}
