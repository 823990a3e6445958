/*
 * Fills and toggles an objectives panel made of a compact drop-down list, an expanded list and a
 * detail view for one objective. startUp records the instance behind the static selfRef. Depending
 * on OptionManager.stage, it then fills the main item and the header texts from objects looked up
 * in ObjectiveManager.selfRef. Stage 1 fills three sub-goal items in both lists, stage 2 hides
 * them, and any other stage leaves the panel as it was. The expanded list and the detail view are
 * switched so that opening one deactivates the other.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectivePanelManager : MonoBehaviour {

  private static ObjectivePanelManager _selfRef;

  public static ObjectivePanelManager selfRef {
    get {
      return _selfRef;
    }
  }


  public ObjectivePanelItem MAIN_OBJECTIVE;
  public GameObject OBJ_PANEL_DD;
  public ObjectivePanelItem MARKETSHAREOBJ_DD;
  public ObjectivePanelItem PATENTOBJ_DD;
  public ObjectivePanelItem SUPPLYMONO_DD;
  public GameObject OBJ_EXP_PANEL;
  public ObjectivePanelItem MARKETSHAREOBJ_EXP;
  public ObjectivePanelItem PATENTOBJ_EXP;
  public ObjectivePanelItem SUPPLYMONO_EXP;
  public GameObject OBJ_EXP_DET_PANEL;
  public Text OBJ_EXP_DET_HEADER_NAME;
  public Text OBJ_EXP_DET_DESC;
  public Text OBJ_EXP_DET_MAIN_OBJ_NAME;
  public Text OBJ_PANEL_HEADER;
  public Text OBJ_PANEL_SUB_HEADER;


  /// <summary>
  /// Shows the expanded list and makes sure the detail view is hidden.
  /// </summary>
  public void openExpandPanel(){
    closeExpandDetPanel ();
    OBJ_EXP_PANEL.SetActive (true);
    OBJ_EXP_DET_PANEL.SetActive (false);
  }

	/// <summary>
	/// Swaps the expanded list for the detail view and fills it from the objective with the given
	/// id, plus the name of the objective under MainObjId. The returned objects are read directly,
	/// so id must be one ObjectiveManager can resolve.
	/// </summary>
	public void openExpandDetPanel(string id){
		OBJ_EXP_DET_PANEL.SetActive (true);
		OBJ_EXP_PANEL.SetActive (false);
    ObjectiveObj obj = ObjectiveManager.selfRef.getObjectiveObj (id);
    OBJ_EXP_DET_HEADER_NAME.text = obj._objectiveName;
    OBJ_EXP_DET_DESC.text = obj._desc;
    string mainObjId = ObjectiveManager.MainObjId;
    ObjectiveObj mainObj = ObjectiveManager.selfRef.getObjectiveObj (mainObjId);
    OBJ_EXP_DET_MAIN_OBJ_NAME.text = mainObj._objectiveName;
	}

  /// <summary>
  /// Only activates the drop-down; nothing in this class deactivates it.
  /// </summary>
  public void openDropDownPanel(){
    OBJ_PANEL_DD.SetActive (true);
  }

  public void closeExpandDetPanel(){
    OBJ_EXP_DET_PANEL.SetActive (false);
  }

  /// <summary>
  /// selfRef stays null until this runs, so other code must not read it earlier.
  /// </summary>
  public void startUp(){
    _selfRef = this;
    switch (OptionManager.stage){
      case 1:
        startUpGame1 ();
        break;
      case 2:
        startUpGame2 ();
        break;
      default:
        break;
    }
	}

  /// <summary>
  /// Each sub-goal object is fetched once and handed to both its drop-down item and its expanded
  /// item, so the two lists show the same three objectives.
  /// </summary>
  public void startUpGame1(){
    string mainObjId = ObjectiveManager.MainObjId;
    string marketSharedObjId = ObjectiveManager.MarketShareId;
    string techPatId = ObjectiveManager.TechnologyPatId;
    string suppMonoId = ObjectiveManager.SupplyMonopolyId;

    ObjectiveObj mainObj = ObjectiveManager.selfRef.getObjectiveObj (mainObjId);
    MAIN_OBJECTIVE.initItem (mainObj);

    ObjectiveObj marketSharedObj = ObjectiveManager.selfRef.getObjectiveObj (marketSharedObjId);
    ObjectiveObj techPatObj = ObjectiveManager.selfRef.getObjectiveObj (techPatId);
    ObjectiveObj suppMonoObj = ObjectiveManager.selfRef.getObjectiveObj (suppMonoId);
    MARKETSHAREOBJ_DD.initItem (marketSharedObj);
    PATENTOBJ_DD.initItem (techPatObj);
    SUPPLYMONO_DD.initItem (suppMonoObj);

    MARKETSHAREOBJ_EXP.initItem (marketSharedObj);
    PATENTOBJ_EXP.initItem (techPatObj);
    SUPPLYMONO_EXP.initItem (suppMonoObj);
    OBJ_PANEL_HEADER.text = "ACHIEVE MONOPOLY STATUS";
    OBJ_PANEL_SUB_HEADER.text = "You can achieve monopoly status by achieving ONE of the following sub-goals: ";

    
  }

  /// <summary>
  /// Stage 2 has a single main objective; the sub-goal items, expanded and drop-down, are hidden.
  /// </summary>
  public void startUpGame2(){
    string maxProfitId = ObjectiveManager.MaximumProfitsId;

    ObjectiveObj mainObj = ObjectiveManager.selfRef.getObjectiveObj (maxProfitId);
    MAIN_OBJECTIVE.initItem (mainObj);

    MARKETSHAREOBJ_EXP.gameObject.SetActive (false);
    PATENTOBJ_EXP.gameObject.SetActive (false);
    SUPPLYMONO_EXP.gameObject.SetActive (false);
    MARKETSHAREOBJ_DD.gameObject.SetActive (false);
    PATENTOBJ_DD.gameObject.SetActive (false);
    SUPPLYMONO_DD.gameObject.SetActive (false);

    OBJ_PANEL_HEADER.text = "ACHIEVE MAXIMUM PROFITS";
    OBJ_PANEL_SUB_HEADER.text = "You can achieve maximum profits by achieving 1 million coins.";

  }
}
