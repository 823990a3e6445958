/*
 * Shows a one-quarter profit statement for the player's cafe. Figures are recomputed from
 * SimManager.selfRef.var in OnEnable, so they refresh each time this component's object becomes
 * active. Variable cost is rent plus wages, and fixed cost is the last action's money cost. Profit
 * is revenue minus both. Update shows or hides the scroll arrows as the scrollbar moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProfitStatePanelManager : MonoBehaviour {
  private static ProfitStatePanelManager _selfRef;

  public static ProfitStatePanelManager selfRef {
    get {
      return _selfRef;
    }
  }

  public GameObject PARENT_MAIN_OBJ;
  public GameObject CAFE_NAME_OBJ;
  public GameObject SUM_DATE_OBJ;
  public GameObject TOTAL_REVENUE_OBJ;
  public GameObject VARIABLE_OBJ;
  public GameObject FIXED_OBJ;
  public GameObject TOTAL_COST_OBJ;
  public GameObject PROFIT_OBJ;

  private static string SUM_DATE_STR = "For the Quarter Ending [D]";

  public GameObject ARROW_DOWN_OBJ;
  public GameObject ARROW_UP_OBJ;
  public Scrollbar SCROLL_COMP;
  private float prevSlideVal = -1f;

  /// <summary>
  /// Records selfRef only while Toolbox has not finished initializing. After completedInitialize is
  /// true the call does nothing.
  /// </summary>
  public void startUp(){
    if (Toolbox.Instance.completedInitialize) {
      return;
    }

    _selfRef = this;
  }

  public void startProfitStatePanel(){
    PARENT_MAIN_OBJ.SetActive (true);
    return;
  }

  public void stopProfitStatePanel(){
    PARENT_MAIN_OBJ.SetActive (false);
    return;
  }

  void OnEnable(){
    //calculate
    CAFE_NAME_OBJ.GetComponent<Text>().text = SimManager.selfRef.var._cafeName;

    string date = SUM_DATE_STR;
    // The quarter's end text is followed by year plus _defaultYear. Quarter 2 gives "30 June, "
    // and then that sum.
    date = date.Replace ("[D]", getEndDate () + (SimManager.selfRef.year + SimManager.selfRef.var._defaultYear));
    SUM_DATE_OBJ.GetComponent<Text>().text = date;

    int revenue = SimManager.selfRef.var._revenue;
    TOTAL_REVENUE_OBJ.GetComponent<Text> ().text = string.Empty + revenue;

    int rent = SimManager.selfRef.var._store * SimManager.selfRef.var._upkeepPerStore;
    int wage = SimManager.selfRef.var._totalLabour * SimManager.selfRef.var._costPerLabour;
    int rawMat = 0;//hardcode 0 for now
    int variables = rent + wage + rawMat;
    int actionCost = 0;
    string actionName = string.Empty;

    // Any exception from the last-action lookup leaves the cost at 0 and the name empty.
    try {
      actionCost = (int)ActionsManager.selfRef.getLastAction ().totalMoneyCost;
      actionName = ActionsManager.selfRef.getLastAction().actionName;
    } catch(System.Exception) {
    }

    // The fixed cost is only the last action's totalMoneyCost, truncated to int.
    int fixedCost = actionCost;
    VARIABLE_OBJ.GetComponent<Text>().text = string.Empty + variables;
    FIXED_OBJ.GetComponent<Text>().text = string.Empty + fixedCost;

    int totalCosts = variables+fixedCost;
    TOTAL_COST_OBJ.GetComponent<Text>().text = string.Empty + totalCosts;
    
    int profit = revenue - totalCosts;
    PROFIT_OBJ.GetComponent<Text>().text = string.Empty + profit;
    //calculate end
  }

  /// <summary>
  /// A quarter outside 1 to 4 yields an empty string, so the date line shows only the year.
  /// </summary>
  private string getEndDate(){
    int quarter = SimManager.selfRef.yearQuarter;
    string endDate = string.Empty;
    switch (quarter) {
    case 1:
      endDate = "31 March, ";
      break;
    case 2:
      endDate = "30 June, ";
      break;
    case 3:
      endDate = "30 September, ";
      break;
    case 4:
      endDate = "31 December, ";
      break;
    }

    return endDate;
  }

  /// <summary>
  /// Arrows are updated only when the value changes. The initial -1 forces an update on the first
  /// frame. Between the ends both arrows show. At 0 only the down arrow is changed, and at 1 only
  /// the up arrow, so the other arrow keeps its previous state.
  /// </summary>
  void Update(){
    if (SCROLL_COMP.value != prevSlideVal) {//update arrows
      if (SCROLL_COMP.value != 0 && SCROLL_COMP.value != 1) {
        ARROW_UP_OBJ.SetActive (true);
        ARROW_DOWN_OBJ.SetActive (true);
      }

      if (SCROLL_COMP.value == 0) {
        ARROW_DOWN_OBJ.SetActive (false);
      }

      if (SCROLL_COMP.value == 1) {
        ARROW_UP_OBJ.SetActive (false);
      }

      prevSlideVal = SCROLL_COMP.value;
    }
  }
}
