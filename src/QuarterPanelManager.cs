/*
 * Fills a quarter business summary for the player's cafe: price, demand, supply, the P x Q sales
 * line, revenue, rent, wages, raw materials and profit. All values are read from
 * SimManager.selfRef.var in OnEnable. Profit is revenue minus these variable costs only. selfRef
 * is set in Awake. Update drives the scroll arrows the same way as the other report panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuarterPanelManager : MonoBehaviour {
  private static QuarterPanelManager _selfRef;
  public static QuarterPanelManager selfRef { get { return _selfRef; } }

  //start business info
  public Text CAFE_NAME;
  public Text SUM_DATE;
  private static string SUM_DATE_STR= "For the Quarter Ending [D]";
  public Text PRODUCT_PRICE;
  public Text QUANTITY_DEMANDED;
  public Text QUANTITY_SUPPLIED;
  private static string REVENUE_PQ_TITLE_STR = "P x Q = [P] x [Q]";//replace P and Q with the values
  private static string ACTION_TITLE_STR = "[A]";
  public Text PRODUCT_SALE;
  public Text REVENUE;
  public Text TOTAL_REV;
  public Text RENT;
  public Text WAGE;
  public Text RAW_MATERIAL;
  public Text TOTAL_VAR_COST;
  public Text PROFIT;
  //end business info

  public GameObject PARENT_MAIN_OBJ;

  public GameObject ARROW_DOWN_OBJ;
  public GameObject ARROW_UP_OBJ;
  public Scrollbar SCROLL_COMP;
  private float prevSlideVal = -1f;

  /// <summary>
  /// selfRef becomes available as soon as Awake runs, with no separate startUp call.
  /// </summary>
  void Awake(){
    _selfRef = this;
  }

  public void startQuarterInfoPanel(){
    PARENT_MAIN_OBJ.SetActive (true);
    return;
  }

  public void stopQuaterInfoPanel(){
    PARENT_MAIN_OBJ.SetActive (false);
    return;
  }

  void OnEnable(){
    //start calculate values
    CAFE_NAME.text = SimManager.selfRef.var._cafeName;
    // Uses the same quarter-end text plus year and _defaultYear as the profit statement panel.
    SUM_DATE.text = SUM_DATE_STR.Replace ("[D]", getEndDate () + (SimManager.selfRef.year + SimManager.selfRef.var._defaultYear));

    int price = SimManager.selfRef.var._price;
    PRODUCT_PRICE.text = string.Empty + price;

    int demand = SimManager.selfRef.var._totalDemand;
    QUANTITY_DEMANDED.text = string.Empty + demand;

    int suppliedOutput = SimManager.selfRef.var._totalSupplyOutput;
    QUANTITY_SUPPLIED.text = string.Empty + suppliedOutput;

    // Q in the title is _toSell, not demand or supply. Example: price 5 and toSell 120 give "P x Q
    // = $5 x 120" after the leading spaces.
    int toSell = SimManager.selfRef.var._toSell;
    string productTitle = REVENUE_PQ_TITLE_STR;
    productTitle = productTitle.Replace ("[P]", "$" + price + "" );
    productTitle = productTitle.Replace ("[Q]", toSell + "");
    PRODUCT_SALE.text = "      " +productTitle;

    // Revenue is read from var._revenue rather than computed as price times quantity, and it fills
    // both the revenue and total revenue fields.
    int revenue = SimManager.selfRef.var._revenue;
    REVENUE.text = string.Empty + revenue;
    TOTAL_REV.text = string.Empty + revenue;

    // Rent is stores times upkeep per store; for example, 2 stores at 300 give 600.
    int rent = SimManager.selfRef.var._store * SimManager.selfRef.var._upkeepPerStore;
    int wage = SimManager.selfRef.var._totalLabour * SimManager.selfRef.var._costPerLabour;
    int rawMat = 0;//hardcode 0 for now
    RENT.text = string.Empty + rent;
    WAGE.text = string.Empty + wage;
    RAW_MATERIAL.text = string.Empty + rawMat;

    int variableCosts = rent + wage + rawMat; 
    TOTAL_VAR_COST.text = string.Empty + variableCosts;

    // Action costs are not subtracted here, unlike the profit statement panel, which also takes
    // off the last action's cost.
    int profit = revenue - variableCosts;
    PROFIT.text = string.Empty + profit;

    //end calculate values
  }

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
  /// Only on a value change: both arrows show between the ends, and at 0 or 1 only that end's arrow
  /// is hidden.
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
