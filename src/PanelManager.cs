/*
 * Base panel that runs the initOpenPanel hook once before the first show. When
 * clearStateAndDataOnClose is set, closing runs clearStateAndData and re-arms the init for the
 * next open.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour {
  public MainPanelManager.PanelType panelType;
  bool dataIsInit;
  public bool clearStateAndDataOnClose = true;

  public void openPanel () {
    if (!dataIsInit) {
      initOpenPanel ();
      dataIsInit = true;
    }
    this.gameObject.SetActive (true);
  }

  protected virtual void initOpenPanel () {
  }

  public void closePanel () {
    if (clearStateAndDataOnClose) {
      clearStateAndData ();
      dataIsInit = false;
    }
    this.gameObject.SetActive (false);
  }

  protected virtual void clearStateAndData () {
  }
}
