using UnityEngine;

/// <summary>
/// The parts of one action card: ActionsManager builds them and places title and costs by the
/// offsets, relative to the card.
/// </summary>
public class ActionAssetObj : MonoBehaviour {
	public GameObject actionTitleMainObj;
	public GameObject actionCostsMainObj;
	public GameObject actionImgObj;
	public GameObject actionBGObj;
	public Vector3 actionTitleOffset;
	public Vector3 actionCostsOffset;
}
