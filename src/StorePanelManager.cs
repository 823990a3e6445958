/*
 * Lists per-store figures in a grid. Each time the panel is enabled it destroys the old cells and
 * recalculates store values through StoreManager. It then adds three cells per store: labour over
 * max labour centred, then demand and supply right-aligned. Finally it hides one padlock for each
 * store beyond the first.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorePanelManager : MonoBehaviour {
  private static StorePanelManager _selfRef;

  public static StorePanelManager selfRef {
    get {
      return _selfRef;
    }
  }

  public RectTransform GRIDPARENT;
  public GameObject GRID_ELEMENT_PREFAB;
  public GameObject[] padlocks;

  void OnEnable(){
    resetInfo(); 
    openStoreInfo();
    resetPadlocks();
  }

  /// <summary>
  /// Hides padlocks 0 to count minus 2; with 3 stores, padlocks 0 and 1 are hidden. The array needs
  /// at least count minus 1 entries.
  /// </summary>
  void resetPadlocks(){
    for (int i = 1; i < StoreManager.selfRef.getStoreCount(); i++) {
      padlocks [i - 1].SetActive (false);
    }
  }

  /// <summary>
  /// Records selfRef only while Toolbox has not finished initializing. Later calls do nothing.
  /// </summary>
  public void startUp(){
    if (Toolbox.Instance.completedInitialize) {
      return;
    }

    _selfRef = this;
  }

  /// <summary>
  /// Recalculates first so the cells show current figures. Cells are appended in order, so each
  /// store's three values stay adjacent.
  /// </summary>
  public void openStoreInfo () {
    StoreManager.selfRef.calculateStoreValues ();

    for (int i = 0; i < StoreManager.selfRef.getStoreCount (); i++) {
      StoreObj store = StoreManager.selfRef.getStore (i);

      GameObject inst = Instantiate (GRID_ELEMENT_PREFAB);
      inst.GetComponent<RectTransform>().SetParent (GRIDPARENT, false);
      inst.GetComponent<Text> ().text = "" + store._labor + "/" + store._maxLabor;
      inst.GetComponent<Text> ().alignment = TextAnchor.MiddleCenter;

      store = StoreManager.selfRef.getStore (i);
      inst = Instantiate (GRID_ELEMENT_PREFAB);
      inst.GetComponent<RectTransform>().SetParent (GRIDPARENT, false);
      inst.GetComponent<Text> ().text = store._demand + "";
      inst.GetComponent<Text> ().alignment = TextAnchor.MiddleRight;

      store = StoreManager.selfRef.getStore (i);
      inst = Instantiate (GRID_ELEMENT_PREFAB);
      inst.GetComponent<RectTransform>().SetParent (GRIDPARENT, false);
      inst.GetComponent<Text> ().text = store._supply + "";
      inst.GetComponent<Text> ().alignment = TextAnchor.MiddleRight;
    }
  }

  /// <summary>
  /// The children are copied into a list first, so GRIDPARENT is not enumerated while its children
  /// are being destroyed.
  /// </summary>
  private void resetInfo(){
    //reference all children with rectTransform
    System.Collections.Generic.List<RectTransform> children = new System.Collections.Generic.List<RectTransform> ();
    foreach (RectTransform child in GRIDPARENT) {
      children.Add (child);
    }

    //remove them one by one
    while (children.Count > 0) {
      GameObject child = children [0].gameObject;
      children.RemoveAt (0);//just have to remove at 0 as list shrinks with every delete

      Destroy (child);
    }

  }

  void Start () {
    StoreManager.selfRef.calculateStoreValues ();
  }


}
