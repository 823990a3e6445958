/*
 * Adds no members, so it behaves exactly as PanelManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardInfoPanelManager : PanelManager {

}
