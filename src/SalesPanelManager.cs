/*
 * Shows the player's sales for the quarters of the current year as four sliders. salesNumList,
 * created in Awake, holds _toSell for each quarter. OnEnable clears the list in quarter 1 and
 * stores the current quarter's figure. It then sets each bar to its share of the year's total and
 * animates the current bar up from zero with LeanTween.
 */
using UnityEngine;
using UnityEngine.UI;

public class SalesPanelManager : MonoBehaviour {
  /// <summary>
  /// An instance field, not static, so selfRef is only reachable through an existing reference to
  /// this component.
  /// </summary>
  private SalesPanelManager _selfRef;

  public GameObject SALES_PANEL_MANAGER_CONTAINER_OBJ;
  public Slider SLIDER1, SLIDER2, SLIDER3, SLIDER4;
  private int[] salesNumList;

  protected SalesPanelManager(){}

  public SalesPanelManager selfRef{
    get{
      return _selfRef;
    }
  }

  void OnEnable(){
    int quarter = SimManager.selfRef.yearQuarter;
    if (quarter == 1) {
      resetSalesFigures();
    }

    setSaleFigure (quarter);
    recalBars ();
    tweenBar (quarter);
  }

  private void resetSalesFigures(){
    for (int i = 0; i < salesNumList.Length; i++) {
      salesNumList [i] = 0;
    }
  }

  /// <summary>
  /// Quarter 0 is treated as quarter 1, and the index is quarter minus one, so the quarter must be
  /// between 0 and 4.
  /// </summary>
  private void setSaleFigure(int quarter){
    if (quarter == 0) {
      quarter = 1;
    }
    salesNumList [quarter-1] = SimManager.selfRef.var._toSell;
  }

  /// <summary>
  /// Each bar shows its share of the year's total. Example: 100 and 300 give 0.25 and 0.75. In
  /// quarter 1 the first bar is set to 0.25 instead of its full share.
  /// </summary>
  private void recalBars(){
    Slider bar;
    int total = getTotalSales ();
    for (int i = 0; i < salesNumList.Length; i++) {
      bar = getBar (i);
      float percentage = ((float)salesNumList [i] / (float)total);
      bar.value = percentage;
      //hardcode to show something
      if (SimManager.selfRef.yearQuarter == 1 && i == 0) {
        bar.value = 0.25f;
      }
    }
  }

  /// <summary>
  /// Animates the current bar from 0 up to the value recalBars set, over 0.7 seconds.
  /// </summary>
  private void tweenBar(int quarter){
    if (quarter == 0) {
      quarter = 1;
    }
    Slider bar = getBar (quarter-1);
    float origVal = bar.value;
    LeanTween.value (bar.gameObject, 0f, origVal, 0.7f).setOnUpdate((float val) => {
      bar.value = val;
    });
  }

  private int getTotalSales(){
    int total = 0;
    for (int i = 0; i < salesNumList.Length; i++) {
      total += salesNumList [i];
    }

    return total;
  }

  /// <summary>
  /// Indices outside 0 to 3 fall back to SLIDER1.
  /// </summary>
  private Slider getBar(int i){
    Slider bar;
    switch (i) {
    case 0:
      bar = SLIDER1;
      break;
    case 1:
      bar = SLIDER2;
      break;
    case 2:
      bar = SLIDER3;
      break;
    case 3:
      bar = SLIDER4;
      break;
    default:
      bar = SLIDER1;
      break;
    }

    return bar;
  }
	
	void Awake () {
    _selfRef = this;
    salesNumList = new int[4];
  }
}
