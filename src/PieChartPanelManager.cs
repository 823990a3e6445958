/*
 * Draws a market-share pie from stacked radial-fill Images under marketSharePieParent, with a
 * percentage label and a legend row per slice. Start runs initPies, which pairs each child slice,
 * in sibling order, with a competitor key from _competeDemandList or with "me" for the player.
 * calculatePies reads the current shares from SimManager and gives each slice a cumulative fill,
 * so the wedges nest. Later siblings draw over earlier ones, so the visible wedge is a slice's
 * fill minus the next slice's fill.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class PieChartPanelManager : MonoBehaviour {
  private static PieChartPanelManager _selfRef;

  public static PieChartPanelManager selfRef {
    get {
      return _selfRef;
    }
  }

  public GameObject marketSharePieParent;
  public GameObject pieLegendPrefab;
  public GameObject pieLegendParent;
  private List<Image> pieList;
  private List<string> pieName;
  private List<GameObject> _pieTextList;
  private Text myCafeName;

  public GameObject PIE_TEXT_PREFAB;

  /// <summary>
  /// selfRef is only set here, so it stays null until this component's Start has run.
  /// </summary>
  private void initPies() {
    _selfRef = this;
    
    pieList = new List<Image> ();
    pieName = new List<string> ();
    _pieTextList = new List<GameObject> ();

    for (int i = 0; i < marketSharePieParent.transform.childCount; i++) {
      Transform child = getSibling (i, marketSharePieParent.transform);
      pieList.Add (child.GetComponent<Image>());
      GameObject pieText = Instantiate (PIE_TEXT_PREFAB);
      pieText.GetComponent<RectTransform> ().SetParent (child, false);
      _pieTextList.Add (pieText);
    }

    // If the slot at the current position is the child named PieMe, "me" takes that slot before
    // the competitor name goes in. Example: children A, PieMe, B with competitors X, Y give X, me,
    // Y.
    int count = 0;
    bool hasMeSlice = false;
    foreach (string eachName in SimManager.selfRef.var._competeDemandList.Keys) {
      
      if (pieList [count].gameObject.name.Equals ("PieMe")) {
        pieName.Add ("me");
        count++;
        hasMeSlice = true;
        if (count >= pieList.Count) {
          break;
        }
      }

      pieName.Add (eachName);
      count++;
      if (count >= pieList.Count) {
        break;
      }
    }

    // If the competitors run out before the PieMe slot is reached, "me" lands at the next free
    // index instead.
    if(!hasMeSlice){
      pieName.Add ("me");
    }

    // Adds one legend row per slice, coloured like its slice. The "me" row shows the cafe name,
    // and its Text is kept so updateSelfName can refresh it.
    for (int i = 0; i < pieList.Count; i++) {
      GameObject pieLegend = Instantiate (pieLegendPrefab);
      pieLegend.transform.SetParent (pieLegendParent.transform, false);

      foreach(Transform child in pieLegend.transform){
        if (child.gameObject.name.Equals ("LegendImg")) {
          Image img = child.GetComponent<Image> ();
          img.color = pieList [i].color;
        } else if (child.gameObject.name.Equals ("LegendText")) {
          Text txt = child.GetComponent<Text> ();
          string name = pieName [i];
          if (pieName [i].Equals ("me")) {
            name = SimManager.selfRef.var._cafeName;
            myCafeName = txt;

          }
          txt.text = name;
        }
      }
    }
  }

  /// <summary>
  /// Depends on initPies having built a "me" legend row; until then myCafeName is null.
  /// </summary>
  public void updateSelfName(){
    myCafeName.text = SimManager.selfRef.var._cafeName;
  }

  /// <summary>
  /// Works from the last slice down, so prevSum holds the share of all higher indices. Example:
  /// total 200 with shares 50, 30, 120 for slices 2, 1, 0 gives fills 0.25 and 0.40, and
  /// percentLeft ends at 0.
  /// </summary>
  public void calculatePies(){
    int totalMarketShare = SimManager.selfRef.var.getTotalMarketShare ();
    float prevSum = 0;
    int percentLeft = 100;      
    for (int i = pieList.Count-1; i >= 0; i--) {
      int value = 0;
      if (pieName [i].Equals ("me")) {
        value = SimManager.selfRef.var.getMarketShare;
      } else {
        value = SimManager.selfRef.var._competeDemandList [pieName [i]];
      }

      float calValue = ((float)value / (float)totalMarketShare);
      float percent = ((float)value * 100f) / (float)totalMarketShare;
      int percentInt = (int)(percent + 0.5f);

      // A slice with no share is hidden and adds nothing to prevSum.
      if (calValue <= 0 && percent <= 0 && percentInt <= 0) {
        pieList [i].fillAmount = 0f;
        calValue = 0f;
        percent = 0f;
        percentInt = 0;
        pieList[i].gameObject.SetActive (false);
      } else {
        pieList[i].gameObject.SetActive (true);
      }

      // Slice 0 is never given a fill here. Its visible part is whatever the slices drawn over it
      // leave uncovered.
      if(i != 0)
        pieList[i].fillAmount = calValue + prevSum;

      prevSum += calValue;

      _pieTextList[i].transform.GetChild(0).GetComponent<Text>().text = percentInt + "%";

      percentLeft -= percentInt;
    }

    // Rounding remainder goes to the last slice, and its label is recomputed from its fill.
    // Example: three equal shares round to 33 each, so the last slice gains 0.01 and reads 34%.
    pieList [pieList.Count - 1].fillAmount = pieList [pieList.Count - 1].fillAmount + (percentLeft * 0.01f);
    _pieTextList[pieList.Count-1].transform.GetChild(0).GetComponent<Text>().text = (int)(pieList [pieList.Count - 1].fillAmount*100f + 0.5f) + "%";

    // Places each label at the middle of its wedge. For the last slice that is half its fill; for
    // the others it is halfway between the next slice's fill and its own. Example: fill 0.25 gives
    // pos 0.125 and a rotation of 315 degrees. The child is then counter-rotated so the text stays
    // upright.
    float prevPie = 0f;
    for (int i = _pieTextList.Count-1; i >= 0; i--) {
      float fillAmount = pieList [i].fillAmount;
      float pos = 0f;
      if(i == _pieTextList.Count-1){
        pos = fillAmount*0.5f;
        prevPie += pos;
      }else{
        float currFill = fillAmount - pieList [i + 1].fillAmount;
        pos = (currFill*0.5f) + pieList [i + 1].fillAmount;
      }

      float inverse = 1f - pos;//start from behind

      RectTransform pieText = _pieTextList [i].GetComponent<RectTransform> ();
      pieText.eulerAngles = new Vector3 (0f, 0f, inverse*360f);//rotate

      RectTransform pieBg = pieText.GetChild (0).GetComponent<RectTransform> ();
      pieBg.localEulerAngles = new Vector3 (0f, 0f, 360f - inverse*360f);//counter rotate
    }
  }

  void Start () {
    initPies ();
  }

  /// <summary>
  /// Linear scan for the child at sibling index ix; returns null when no child has that index.
  /// </summary>
  private Transform getSibling(int ix, Transform parent){
    foreach (Transform each in parent) {
      if (each.GetSiblingIndex () == ix) {
        return each;
      }
    }
    return null;
  }
}
