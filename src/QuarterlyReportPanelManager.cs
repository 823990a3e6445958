/*
 * Shows the previous and current quarter side by side. Previous values come from var._previousData
 * and current values from the live fields on SimManager.selfRef.var. Most current figures are
 * tinted by setTextColour against their previous counterpart. Everything is recomputed in
 * OnEnable. startQuarterlyReportPanel activates this component's own object, so opening the panel
 * refreshes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuarterlyReportPanelManager : MonoBehaviour {

  public static QuarterlyReportPanelManager selfRef;

  //start year and Quarterly index
  public Text DATE_TITLE_TEXT;
  //end year and Quarterly index

  public Text QUANTITY_DEMANDED_PREV;
  public Text QUANTITY_SUPPLIED_PREV;
  public Text LABOUR_PREV;
  public Text TOTAL_REVENUE_PREV;
  public Text VARIABLE_COST_PREV;
  public Text ACTION_COST_PREV;
  public Text TOTAL_COST_PREV;
  public Text PROFIT_PREV;

  public Text QUANTITY_DEMANDED_CURR;
  public Text QUANTITY_SUPPLIED_CURR;
  public Text LABOUR_CURR;
  public Text TOTAL_REVENUE_CURR;
  public Text VARIABLE_COST_CURR;
  public Text ACTION_COST_CURR;
  public Text TOTAL_COST_CURR;
  public Text PROFIT_CURR;

  public Scrollbar SCROLL_COMP;
  private float prevSlideVal = -1f;
  public GameObject ARROW_UP_OBJ, ARROW_DOWN_OBJ;

  void Awake(){
    selfRef = this;
  }

  // Use this for initialization
  void Start () {
  }
	
	// Update is called once per frame
	void Update () {
    // The initial -1 forces an update on the first frame. At 0 or 1 only that end's arrow is
    // hidden, and the other arrow keeps its state.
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

  /// <summary>
  /// The comparison uses the two ints, not str. Lower than before wraps the string in a red
  /// rich-text tag, higher wraps it in lime, and equal returns it unchanged. Example: previous 100
  /// and current 80 give "&lt;color=red&gt;80&lt;/color&gt;".
  /// </summary>
  public string setTextColour(string str, int prevValue, int currValue){
    if (prevValue > currValue) {
      return "<color=red>" + str + "</color>";
    } else if(prevValue < currValue){
      return "<color=lime>" + str + "</color>";
    }

    return str;
  }

  private bool previousColumnIsBlank(){
    return (SimManager.selfRef.year == 0 && SimManager.selfRef.yearQuarter == 1);
  }

  public void startQuarterlyReportPanel() {
    this.gameObject.SetActive (true);
    return;
  }

  public void stopQuarterlyReportPanel() {
    this.gameObject.SetActive (false);
    return;
  }

  /// <summary>
  /// Any yearQuarter other than 2, 3 or 4 is labelled "1st". The year shown is one-based, so year 0
  /// displays as Year 1.
  /// </summary>
  void OnEnable(){
    //start calculate values
    string quarter = "1st";
    if (SimManager.selfRef.yearQuarter == 2) {
      quarter = "2nd";
    } else if (SimManager.selfRef.yearQuarter == 3) {
      quarter = "3rd";
    } else if (SimManager.selfRef.yearQuarter == 4) {
      quarter = "4th";
    }

    DATE_TITLE_TEXT.text = quarter +" Quarter, Year "+ (SimManager.selfRef.year+1);

    int prevQuarterDemand = SimManager.selfRef.var._previousData.totalDemand;
    QUANTITY_DEMANDED_PREV.text = string.Empty + prevQuarterDemand;

    int prevQuarterSuppliedOutput = SimManager.selfRef.var._previousData.totalSupplyOutput;
    QUANTITY_SUPPLIED_PREV.text = string.Empty + prevQuarterSuppliedOutput;

    int prevLabour = SimManager.selfRef.var._previousData.totalLabour;
    int prevMaxLabour = SimManager.selfRef.var._previousData.totalMaxLabour;
    LABOUR_PREV.text = prevLabour+"/"+prevMaxLabour;

    int demand = SimManager.selfRef.var._totalDemand;
    QUANTITY_DEMANDED_CURR.text = setTextColour(string.Empty + demand, prevQuarterDemand, demand);

    int suppliedOutput = SimManager.selfRef.var._totalSupplyOutput;
    QUANTITY_SUPPLIED_CURR.text = setTextColour(string.Empty + suppliedOutput, prevQuarterSuppliedOutput, suppliedOutput);

    int labour = SimManager.selfRef.var._totalLabour;
    int maxLabour = SimManager.selfRef.var._totalMaxLabour;
    // Used and maximum labour are coloured separately. Example: 3/5 before and 4/5 now tints only
    // the 4.
    LABOUR_CURR.text = setTextColour(labour+string.Empty, prevLabour, labour)+"/"+setTextColour (maxLabour+string.Empty, prevMaxLabour, maxLabour);

    int prevQuarterRevenue = SimManager.selfRef.var._previousData.revenue;
    TOTAL_REVENUE_PREV.text = prevQuarterRevenue + string.Empty;

    int revenue = SimManager.selfRef.var._revenue;
    TOTAL_REVENUE_CURR.text = setTextColour(revenue + string.Empty, prevQuarterRevenue, revenue);

    // Action costs come from previousData.actionCosts and _otherCosts and are shown without
    // colour, as are total costs.
    ACTION_COST_PREV.text = SimManager.selfRef.var._previousData.actionCosts + string.Empty;
    ACTION_COST_CURR.text = SimManager.selfRef.var._otherCosts + string.Empty;

    TOTAL_COST_PREV.text = SimManager.selfRef.var._previousData.totalCosts + string.Empty;
    TOTAL_COST_CURR.text = SimManager.selfRef.var._totalCosts + string.Empty;

  //store last quarter
    int prev_quarter_rent = SimManager.selfRef.var._previousData.store * SimManager.selfRef.var._previousData.upkeepPerStore;
    int prev_quarter_wage = SimManager.selfRef.var._previousData.totalLabour * SimManager.selfRef.var._previousData.costPerLabour;
    int prev_quarter_rawMat = 0;//hardcode 0 for now

  //store Current quarter
    int rent = SimManager.selfRef.var._store * SimManager.selfRef.var._upkeepPerStore;
    int wage = SimManager.selfRef.var._totalLabour * SimManager.selfRef.var._costPerLabour;
    int rawMat = 0;//hardcode 0 for now

    int prevVariableCosts = prev_quarter_rent + prev_quarter_wage + prev_quarter_rawMat; 
    VARIABLE_COST_PREV.text = prevVariableCosts +string.Empty ;

    int variableCosts = rent + wage + rawMat; 
    VARIABLE_COST_CURR.text = setTextColour(variableCosts+string.Empty, prevVariableCosts, variableCosts);

    // Both profits use the stored total costs, so unlike the quarter summary panel they include
    // action costs.
    int prevQuarterCosts = SimManager.selfRef.var._previousData.totalCosts;
    int prevQuarterProfit = prevQuarterRevenue - prevQuarterCosts;
    PROFIT_PREV.text = string.Empty + prevQuarterProfit;

    int costs = SimManager.selfRef.var._totalCosts;
    int profit = revenue - costs;
    PROFIT_CURR.text = setTextColour(string.Empty + profit, prevQuarterProfit, profit);

    //end calculate values
  }
}
