/*
 * Builds Unity UI pie, horizontal-bar and vertical-bar charts and their legends from string-to-int
 * dictionaries, one prefab instance per key. Each chart gets the next value of a static counter
 * shared by all chart kinds and is stored under it in a static registry; callers keep that id to
 * add a legend or labels and to destroy the chart later. The prevValue list, indexed by each key's
 * position in the dictionary's enumeration, controls animation: a zero entry makes that slot grow
 * from empty over about a second and is then overwritten with the target, so later rebuilds set
 * the value directly. Keys listed in hidden are drawn in HIDDENCOLOR with their numbers replaced
 * by question marks.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[DisallowMultipleComponent]
public class ChartManager : MonoBehaviour {

    // STATIC SELF REFERNECE
    private static ChartManager _selfRef;
    public static ChartManager selfRef { get { return _selfRef; } }

    /// <summary>
    /// Incremented before each chart is registered, so the first id is 1 and ids never collide
    /// between pies, horizontal bars and vertical bars; -1 stays free to mean failure in
    /// makeLegend.
    /// </summary>
    private static int _currId;

    //STANDARDIZATION
    private float fillAmtToAssign;

    //PIECHART
    public GameObject PIE_PREFAB;
    public Color[] PIECOLORS;
    public Color HIDDENCOLOR;
    /// <summary>
    /// Added to each visible vertical bar's fill fraction, so even a zero value shows a small bar.
    /// </summary>
    public float intersectionAmt = .05f;
    /// <summary>
    /// Parallel arrays: the color at index i belongs to the key at index i, as read by
    /// getManualPieColor.
    /// </summary>
    public string[] MANUAL_PIE_KEYS;
    public Color[] MANUAL_PIE_COLORS;

    //Pie List, keyed by id in Dictionary
    private static Dictionary<int, List<PieObj>> _activePieList = null;
    /// <summary>
    /// Indexer lookup: an id with no pie registered throws instead of returning null, unlike
    /// GetLegendList.
    /// </summary>
    public static List<PieObj> GetPieList(int id) {
        return _activePieList[id];
    }
    /// <summary>
    /// Makes the pie chart. Returns an ID.
    /// This ID should be used later if you need to destroy the pie chart.
    /// </summary>
    public int makePieChart(Dictionary<string, int> data, RectTransform parentRect, ref List<float> prevValue, List<string> hidden = null) {
        // Without a parent the chart goes under the scene object named Canvas.
        if(parentRect == null) {
            parentRect = GameObject.Find("Canvas").GetComponent<RectTransform>();
        }

        // Every value is summed first because each slice is its share of this total.
        int totalAmount = 0;
        foreach(string key in data.Keys) {
            totalAmount += data[key];
        }

        List<PieObj> pieList = new List<PieObj>();

        float prevPieAmt = 0f;
        List<float> fillAmt = new List<float>();

        int prevValueCounter = 0;

        // prevValue must hold at least one entry per key, since prevValueCounter indexes it in
        // step with this loop.
        foreach(string key in data.Keys) {
            int val = data[key];
            //Instantiate the pie
            GameObject g = Instantiate(PIE_PREFAB);
            g.GetComponent<RectTransform>().SetParent(parentRect, false);
            g.GetComponent<RectTransform>().localPosition = new Vector3();

            //Find the image and text so we can modify them
            bool toHide = false;
            if(hidden != null) {
                if(hidden.Contains(key)) {
                    toHide = true;
                }
            }
            Color c = HIDDENCOLOR;
            if(!toHide) {
                c = getManualPieColor(key);
            }
            g.GetComponent<Image>().color = c;
            g.GetComponent<PieObj>().color = c;
            g.GetComponent<PieObj>().key = key;

            // Example with values 1 and 3: the total is 4, the slices are 0.25 and 0.75, and the
            // labels read 25% and 75%.
            float toFill = (float)val / (float)totalAmount;
            float percentage = val * 100f / totalAmount;
            // Adding .5 before truncating rounds to the nearest percent, so 37.5 shows as 38.
            int pct = (int)(percentage + .5f);

            //Reference
            PieObj pObj = g.GetComponent<PieObj>();
            Image pieImage = pObj.image;

            //fill amt
            float toAssignFillAmt = toFill + prevPieAmt;
            // Each image is filled to the running total, not its own share: for 1 and 3 the images
            // fill to 0.25 and 1.0, and the layering below turns them into slices.
            fillAmt.Add(toAssignFillAmt);


            if(!toHide) {
                // A nonzero previous value means this slot has already animated, so it jumps
                // straight to its fill.
                if(prevValue[prevValueCounter] != 0) {
                    pieImage.fillAmount = toFill + prevPieAmt;
                } else {
                    //Make animation
                    pieImage.fillAmount = 0f;
                    StartCoroutine(animateChart(pieImage, prevValue[prevValueCounter], toAssignFillAmt));
                    prevValue[prevValueCounter] = toAssignFillAmt;
                }
            } else {
                // Hidden slices take their fill at once and leave prevValue untouched, so a zero
                // entry still animates the first time the slice is shown.
                pieImage.fillAmount = toFill + prevPieAmt;
            }

            //update previous fill amt
            prevPieAmt += toFill;



            Text text = pObj.pieText;
            if(!toHide) {
                text.text = pct + "%";
            } else {
                text.text = "?";
            }

            pObj.sortIndex = prevValueCounter;

            pieList.Add(pObj);

            prevValueCounter++; //VERY IMPORTANT ONE
        }

        //Set Sibling Indexes
        int siblingIndex = pieList[0].transform.GetSiblingIndex();
        // Reverses draw order starting from the first slice's position: the last slice, the full
        // circle, is drawn first and the first slice last, so each shorter cumulative fill sits on
        // top of the longer ones and only its own share stays visible.
        for(int i = pieList.Count - 1; i >= 0; i--) {
            pieList[i].transform.SetSiblingIndex(siblingIndex);
            siblingIndex++;
        }

        //Set Eulers
        for(int i = 0; i < pieList.Count; i++) {
            // The label points at the middle of its slice: for fills 0.25 and 1.0 the midpoints
            // are 0.125 and 0.625.
            float fAmt = fillAmt[i];
            float meanAmt = 0f;
            if(i == 0) {
                meanAmt = fAmt * .5f;
            } else {
                float sliceAmt = fAmt - fillAmt[i - 1];
                meanAmt = sliceAmt * .5f + fillAmt[i - 1];
            }

            // The anchor is turned to (1 - midpoint) of a full turn: midpoint 0.125 gives 315
            // degrees and 0.625 gives 135.
            float frac = 1f - meanAmt;
            RectTransform rSet = pieList[i].textAnchorParent;
            rSet.eulerAngles = new Vector3(0f, 0f, frac * 360f);
            RectTransform rText = pieList[i].pieText.GetComponent<RectTransform>();
            // Counter-rotating the text by the same angle cancels the parent's turn, so 315 plus
            // 45 leaves the label upright.
            rText.localEulerAngles = new Vector3(0f, 0f, 360f - (frac * 360f));
        }

        //set ids
        _currId++;
        // Every slice carries the chart id, so a legend built from the slices registers under the
        // same id.
        for(int i = 0; i < pieList.Count; i++) {
            pieList[i].id = _currId;
        }

        //add to active list
        if(_activePieList == null) { _activePieList = new Dictionary<int, List<PieObj>>(); }
        // Dictionary.Add throws if the id is already present; the counter keeps each new id fresh.
        _activePieList.Add(_currId, pieList);

        return _currId;
    }

    /// <summary>
    /// Lerps over about one second of game time and then snaps to the target. It does nothing when
    /// prevAmount is not below targetAmount, and ends once its pie is destroyed.
    /// </summary>
    IEnumerator animateChart(Image chartImage, float prevAmount, float targetAmount) {
        float lerpTimer = 0f;
        while(prevAmount < targetAmount && lerpTimer < 1f && chartImage != null) {
            chartImage.fillAmount = Mathf.Lerp(prevAmount, targetAmount, lerpTimer);
            lerpTimer += Time.deltaTime;
            // Waiting one deltaTime makes each step last roughly one frame.
            yield return new WaitForSeconds(Time.deltaTime);
        }
        if(prevAmount < targetAmount && chartImage != null) { chartImage.fillAmount = targetAmount; }
    }

    /// <summary>
    /// Slider counterpart of the image animation above: the same one-second lerp, the same final
    /// snap, and nothing happens when prevAmount is not below the target.
    /// </summary>
    IEnumerator animateChart(Slider chartSlider, float prevAmount, float targetAmount) {
        float lerpTimer = 0f;
        while(prevAmount < targetAmount && lerpTimer < 1f) {
            chartSlider.value = Mathf.Lerp(prevAmount, targetAmount, lerpTimer);
            lerpTimer += Time.deltaTime;
            yield return new WaitForSeconds(Time.deltaTime);
        }
        if(prevAmount < targetAmount) { chartSlider.value = targetAmount; }
    }

    /// <summary>
    /// Destroys the pie chart object BASED ON THE ID.
    /// </summary>
    public void destroyPieChart(int id) {
        List<PieObj> pieList = GetPieList(id);
        // The id is unregistered before the objects go, so GetPieList fails for it afterwards.
        _activePieList.Remove(id);

        // The stored list is emptied as well, so any outside reference to it also ends up empty.
        while(pieList.Count > 0) {
            PieObj p = pieList[0];
            pieList.RemoveAt(0);
            Destroy(p.gameObject);
        }
    }



    //HBAR
    public GameObject BAR_PREFAB;

    //HBAR List, keyed by id in Dictionary
    private static Dictionary<int, List<HBarObj>> _activeHBarList = null;
    public static List<HBarObj> GetHBarList(int id) {
        return _activeHBarList[id];
    }

    /// <summary>
    /// Makes the bar chart. Returns an ID.
    /// This ID should be used later if you need to destroy the bar chart.
    /// </summary>
    public int makeHorizontalBarChart(Dictionary<string, int> data, ref List<float> prevValue, RectTransform parentRect, List<string> hidden = null) {
        // Unlike the pie and vertical charts, prevValue comes before parentRect here. Without a
        // parent the bars go under the object named HBARPARENT.
        if(parentRect == null) {
            parentRect = GameObject.Find("HBARPARENT").GetComponent<RectTransform>();
        }

        int totalAmount = 0;
        int counter = 0;
        foreach(string key in data.Keys) {
            totalAmount += data[key];
        }

        List<HBarObj> hList = new List<HBarObj>();
        foreach(string key in data.Keys) {
            //Instantiate the bar
            GameObject g = Instantiate(BAR_PREFAB);
            g.GetComponent<RectTransform>().SetParent(parentRect, false);

            //Find the image and text so we can modify them
            HBarObj h = g.GetComponent<HBarObj>();
            h.CATEGORY.text = key;

            bool toHide = false;
            if(hidden != null) {
                if(hidden.Contains(key)) {
                    toHide = true;
                }
            }
            //calc toAssign amnt
            float toAssignAmt = (float)data[key] / (float)totalAmount;
            // Each bar shows its share of the total, not its raw value: 21 of 235 sets the slider
            // to about 0.089.
            if(!toHide) {
                h.CATEGORY_AMOUNT.text = "" + data[key];
                if(prevValue[counter] != 0) {
                    h.SLIDER.value = (float)data[key] / (float)totalAmount;
                } else {
                    h.SLIDER.value = 0f;
                    //Start Animation
                    StartCoroutine(animateChart(h.SLIDER, prevValue[counter], toAssignAmt));
                    //reset
                    prevValue[counter] = toAssignAmt;
                }
            } else {
                // Hidden bars fill the whole slider in HIDDENCOLOR whatever their value, and their
                // prevValue entry is left as it was.
                h.SLIDER.value = 1f;
                h.FILL_IMG.color = HIDDENCOLOR;
                h.CATEGORY_AMOUNT.text = "?";
            }
            h.key = key;

            counter++;

            hList.Add(g.GetComponent<HBarObj>());
        }

        //Set ids
        _currId++;
        for(int i = 0; i < hList.Count; i++) {
            hList[i].id = _currId;
        }

        //add to active list
        if(_activeHBarList == null) { _activeHBarList = new Dictionary<int, List<HBarObj>>(); }
        _activeHBarList.Add(_currId, hList);

        return _currId;
    }

    /// <summary>
    /// Title and number labels are registered under the id the caller passes, which destroyHBar
    /// expects to be the bar chart's id.
    /// </summary>
    static Dictionary<int, List<Text>> _hBarTitleList = null;
    /// <summary>
    /// One BAR_TEXT per key showing the key itself; without a parent they go under HBARTITLEPARENT.
    /// Adding a second set for the same id throws from Dictionary.Add.
    /// </summary>
    public void makeHorizontalBarTitle(Dictionary<string, int> data, RectTransform parentRect, int id, List<string> hidden = null) {

        if(parentRect == null) {
            parentRect = GameObject.Find("HBARTITLEPARENT").GetComponent<RectTransform>();
        }

        List<Text> tList = new List<Text>();

        foreach(string key in data.Keys) {
            //Instantiate the text
            GameObject g = Instantiate(BAR_TEXT);
            g.GetComponent<RectTransform>().SetParent(parentRect, false);

            g.GetComponent<Text>().text = key;

            tList.Add(g.GetComponent<Text>());
        }

        if(_hBarTitleList == null) { _hBarTitleList = new Dictionary<int, List<Text>>(); }
        _hBarTitleList.Add(id, tList);
    }

    static Dictionary<int, List<Text>> _hbarNumList = null;
    /// <summary>
    /// Like makeHorizontalBarTitle, but shows each value, or ??? for hidden keys, under
    /// HBARNUMPARENT by default.
    /// </summary>
    public void makeHorizontalBarNum(Dictionary<string, int> data, RectTransform parentRect, int id, List<string> hidden = null) {

        if(parentRect == null) {
            parentRect = GameObject.Find("HBARNUMPARENT").GetComponent<RectTransform>();
        }

        List<Text> tList = new List<Text>();

        foreach(string key in data.Keys) {
            //Instantiate the text
            GameObject g = Instantiate(BAR_TEXT);
            g.GetComponent<RectTransform>().SetParent(parentRect, false);

            bool toHide = false;
            if(hidden != null) {
                if(hidden.Contains(key)) {
                    toHide = true;
                }
            }

            if(!toHide) {
                g.GetComponent<Text>().text = data[key] + "";
            } else {
                g.GetComponent<Text>().text = "???";
            }

            tList.Add(g.GetComponent<Text>());
        }

        if(_hbarNumList == null) { _hbarNumList = new Dictionary<int, List<Text>>(); }
        _hbarNumList.Add(id, tList);

    }

    public void destroyHBar(int id, bool destroyLabels = false) {
        List<HBarObj> hList = GetHBarList(id);
        _activeHBarList.Remove(id);

        while(hList.Count > 0) {
            HBarObj h = hList[0];
            hList.RemoveAt(0);
            Destroy(h.gameObject);
        }

        // Labels stay unless asked for; when they are, both the title and number lists must have
        // been made for this id, or the indexer lookups below throw.
        if(!destroyLabels) { return; }

        List<Text> tList = _hBarTitleList[id];

        _hBarTitleList.Remove(id);

        while(tList.Count > 0) {
            Text t = tList[0];
            tList.RemoveAt(0);
            Destroy(t.gameObject);
        }

        List<Text> numList = _hbarNumList[id];

        _hbarNumList.Remove(id);

        while(numList.Count > 0) {
            Text t = numList[0];
            numList.RemoveAt(0);
            Destroy(t.gameObject);
        }
    }


    //VBAR
    public GameObject VBAR_PREFAB,
        VBAR_PREFAB_INVERT;

    //VBAR List, keyed by id in Dictionary
    private static Dictionary<int, List<VBarObj>> _activeVBarList = null;
    public static List<VBarObj> GetVBarList(int id) {
        return _activeVBarList[id];
    }

    /// <summary>
    /// Text prefab used for horizontal bar titles and numbers.
    /// </summary>
    public GameObject BAR_TEXT;

    /// <summary>
    /// Makes the vertical bar chart. Returns an ID.
    /// This ID should be used later if you need to destroy the vertical bar chart.
    /// </summary>
    public int makeVerticalBarChart(Dictionary<string, int> data, RectTransform parentRect, ref List<float> prevValue, List<string> hidden = null) {
        // Without a parent the bars go under VBARPARENT. The total is a float here, so the share
        // below is computed without casting the total.
        if(parentRect == null) {
            parentRect = GameObject.Find("VBARPARENT").GetComponent<RectTransform>();
        }

        //count Amount
        float totalAmount = 0f;
        foreach(string key in data.Keys) {
            totalAmount += data[key];
        }

        int counter = 0;

        List<VBarObj> vList = new List<VBarObj>();

        foreach(string key in data.Keys) {
            //Instantiate the bar
            GameObject g;
            // Only the second bar (counter 1) uses the inverted prefab; the first and any from the
            // third onward use the regular one.
            switch(counter) {
                case 0:
                    g = Instantiate(VBAR_PREFAB);
                    break;
                case 1:
                    g = Instantiate(VBAR_PREFAB_INVERT);
                    break;
                default:
                    g = Instantiate(VBAR_PREFAB);
                    break;
            }
            g.GetComponent<RectTransform>().SetParent(parentRect, false);

            //Find the image and text so we can modify them
            bool toHide = false;
            if(hidden != null) {
                if(hidden.Contains(key)) {
                    toHide = true;
                }
            }

            VBarObj v = g.GetComponent<VBarObj>();

            Color c = HIDDENCOLOR;
            if(!toHide) {
                // Share plus intersectionAmt: 21 of 235 with the default .05 gives about 0.139,
                // and a zero value still gives 0.05.
                float toFill = (float)data[key] / totalAmount + intersectionAmt;
                if(prevValue[counter] != 0) {
                    v.SLIDER.value = toFill;
                } else {
                    v.SLIDER.value = 0f;
                    StartCoroutine(animateChart(v.SLIDER, prevValue[counter], toFill));
                    prevValue[counter] = toFill;
                }
                c = getManualPieColor(key);
                // Zero values show no number.
                if(data[key] != 0) {
                    v.CATEGORY_AMOUNT.text = "" + data[key];
                } else {
                    v.CATEGORY_AMOUNT.text = "";
                }
            } else {
                // Hidden bars keep the slider value the prefab has and show no number; c stays
                // HIDDENCOLOR for the fill below.
                v.CATEGORY_AMOUNT.text = "";
            }

            v.setFillColor(c);
            v.color = c;
            v.key = key;

            vList.Add(v);

            counter++;
        }

        //Set Sibling Indexes
        int siblingIndex = vList[0].transform.GetSiblingIndex();
        // Same reversal as in makePieChart: the first bar ends up drawn last, on top of the
        // others.
        for(int i = vList.Count - 1; i >= 0; i--) {
            vList[i].transform.SetSiblingIndex(siblingIndex);
            siblingIndex++;
        }

        //Set ids
        _currId++;
        for(int i = 0; i < vList.Count; i++) {
            vList[i].id = _currId;
        }

        //add to active list
        if(_activeVBarList == null) { _activeVBarList = new Dictionary<int, List<VBarObj>>(); }
        _activeVBarList.Add(_currId, vList);

        return _currId;
    }

    public void destroyVBar(int id) {
        List<VBarObj> vList = GetVBarList(id);
        _activeVBarList.Remove(id);

        while(vList.Count > 0) {
            VBarObj p = vList[0];
            vList.RemoveAt(0);
            Destroy(p.gameObject);
        }
    }

    /// <summary>
    /// List&lt;T&gt; is not covariant, so a List&lt;VBarObj&gt; cannot be passed where a
    /// List&lt;ChartObj&gt; is needed; the elements are copied into a new list instead.
    /// </summary>
    public List<ChartObj> convertListToChartList<T>(List<T> list) where T : ChartObj {
        List<ChartObj> res = new List<ChartObj>();
        for(int i = 0; i < list.Count; i++) {
            ChartObj c = list[i];
            res.Add(c);
        }

        return res;
    }


    //LEGEND
    public GameObject LEGEND_PREFAB; //makes them like little squares
    public GameObject LEGEND_TEXT; //legend name

    //Legend List, keyed by id in Dictionary
    private static Dictionary<int, List<LegendObj>> _activeLegendList = null;
    /// <summary>
    /// Unlike the other getters, this returns null for an unknown id, which destroyLegend relies
    /// on.
    /// </summary>
    public static List<LegendObj> GetLegendList(int id) {
        List<LegendObj> legendList;
        if(_activeLegendList.TryGetValue(id, out legendList)) { return legendList; }
        return null;
    }

    /// <summary>
    /// True when no bar in the chart has a hidden key, including when hidden is null; false on the
    /// first match.
    /// </summary>
    public bool getVBarWithoutHidden(int id, List<string> hidden = null) {
        List<ChartObj> cList = convertListToChartList<VBarObj>(GetVBarList(id));

        for(int i = 0; i < cList.Count; i++) {
            if(hidden != null) {
                if(hidden.Contains(cList[i].key)) {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Makes the legend chart. Returns an ID.
    /// This ID should be used later if you need to destroy the legend chart.
    /// </summary>
    public int makeLegend(int id, RectTransform parentRect, List<string> hidden = null) {
        // Finds the registry that holds the id, trying pies, then horizontal bars, then vertical
        // bars, and skipping registries not yet created. Because the counter is shared, at most
        // one chart registry holds a given id. Returns -1 when none does.
        List<ChartObj> cList;

        bool hasPieList = false, hasHBarList = false, hasVBarList = false;
        if(_activePieList != null) { hasPieList = true; }
        if(_activeHBarList != null) { hasHBarList = true; }
        if(_activeVBarList != null) { hasVBarList = true; }

        if(hasPieList) {
            List<PieObj> pieList;
            if(_activePieList.TryGetValue(id, out pieList)) {
                cList = convertListToChartList<PieObj>(GetPieList(id));
            } else if(hasHBarList) {
                List<HBarObj> hList;
                if(_activeHBarList.TryGetValue(id, out hList)) {
                    cList = convertListToChartList<HBarObj>(GetHBarList(id));
                } else if(hasVBarList) {
                    List<VBarObj> vList;
                    if(_activeVBarList.TryGetValue(id, out vList)) {
                        cList = convertListToChartList<VBarObj>(GetVBarList(id));
                    } else {
                        return -1;
                    }
                } else {
                    return -1;
                }
            } else if(hasVBarList) {
                List<VBarObj> vList;
                if(_activeVBarList.TryGetValue(id, out vList)) {
                    cList = convertListToChartList<VBarObj>(GetVBarList(id));
                } else {
                    return -1;
                }
            } else {
                return -1;
            }
        } else if(hasHBarList) {
            List<HBarObj> hList;
            if(_activeHBarList.TryGetValue(id, out hList)) {
                cList = convertListToChartList<HBarObj>(GetHBarList(id));
            } else if(hasVBarList) {
                List<VBarObj> vList;
                if(_activeVBarList.TryGetValue(id, out vList)) {
                    cList = convertListToChartList<VBarObj>(GetVBarList(id));
                } else {
                    return -1;
                }
            } else {
                return -1;
            }
        } else if(hasVBarList) {
            List<VBarObj> vList;
            if(_activeVBarList.TryGetValue(id, out vList)) {
                cList = convertListToChartList<VBarObj>(GetVBarList(id));
            } else {
                return -1;
            }
        } else {
            return -1;
        }

        // The legend is registered under the id of the chart's first element, which equals the id
        // passed in.
        return makeLegend(cList, parentRect, hidden);
    }

    /// <summary>
    /// One LEGEND_PREFAB entry per chart element, colored like the element or in HIDDENCOLOR when
    /// its key is hidden; without a parent they go under LEGENDPARENT.
    /// </summary>
    private int makeLegend(List<ChartObj> chartList, RectTransform parentRect, List<string> hidden = null) {
        if(parentRect == null) {
            parentRect = GameObject.Find("LEGENDPARENT").GetComponent<RectTransform>();
        }

        List<LegendObj> lList = new List<LegendObj>();
        int id = -1;

        for(int i = 0; i < chartList.Count; i++) {
            ChartObj val = chartList[i];
            //Instantiate the legend entry
            GameObject g = Instantiate(LEGEND_PREFAB);
            g.GetComponent<RectTransform>().SetParent(parentRect, false);

            //Find the image and text so we can modify them
            LegendObj l = g.GetComponent<LegendObj>();

            bool toHide = false;
            if(hidden != null) {
                if(hidden.Contains(val.key)) {
                    toHide = true;
                }
            }

            if(toHide) {
                l.LEGENDIMG.color = HIDDENCOLOR;
            } else {
                l.LEGENDIMG.color = val.color;
            }

            l.id = val.id;
            // The first element's id becomes the legend id; with an empty chart list it stays -1
            // and the legend is registered under -1.
            if(id == -1) {
                id = val.id;
            }

            l.LEGENDTEXT.text = val.key;

            // The text takes the color of the entry prefab's root Image, not the element's color.
            l.LEGENDTEXT.color = g.GetComponent<Image>().color;

            lList.Add(l);
        }

        if(_activeLegendList == null) { _activeLegendList = new Dictionary<int, List<LegendObj>>(); }
        // A second legend for the same chart throws from Dictionary.Add, so the old one has to be
        // destroyed first.
        _activeLegendList.Add(id, lList);
        return id;
    }

    public void destroyLegend(int id) {
        List<LegendObj> legendList = GetLegendList(id);
        // Unknown ids are ignored, unlike in the chart destroy methods.
        if(legendList == null) {
            return;
        }
        _activeLegendList.Remove(id);

        while(legendList.Count > 0) {
            LegendObj p = legendList[0];
            legendList.RemoveAt(0);
            Destroy(p.gameObject);
        }
    }

    /// <summary>
    /// Returns a copy, so changing the list leaves MANUAL_PIE_COLORS untouched.
    /// </summary>
    public List<Color> getColorsList() {
        List<Color> c = new List<Color>();
        for(int i = 0; i < MANUAL_PIE_COLORS.Length; i++) {
            c.Add(MANUAL_PIE_COLORS[i]);
        }
        return c;
    }

    /// <summary>
    /// Linear search of the parallel key and color arrays: the first matching key wins, and a key
    /// that is not listed gets new Color(), which is fully transparent black.
    /// </summary>
    public Color getManualPieColor(string key) {
        Color c = new Color();
        for(int i = 0; i < MANUAL_PIE_KEYS.Length; i++) {
            if(key == MANUAL_PIE_KEYS[i]) {
                c = MANUAL_PIE_COLORS[i];
                break;
            }
        }

        return c;
    }


    // Use this for initialization
    void Awake() {
        // Set in Awake so other scripts can use selfRef from their Start.
        _selfRef = this;
    }

    void Start() {
        Dictionary<string, int> tmpData = new Dictionary<string, int>();
        tmpData.Add("haha", 15);
        tmpData.Add("haha2", 26);
        tmpData.Add("haha3", 21);
        tmpData.Add("haha4", 81);
        tmpData.Add("haha5", 92);

        List<string> hidden = new List<string>();
        hidden.Add("haha2");
        hidden.Add("haha3");
        hidden.Add("haha4");
    }
}
