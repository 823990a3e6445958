/*
 * Shows a yearly revenue chart with four profit bars and four loss bars. startRevenueFeedback
 * opens the panel and rebuilds both lists from SimManager's last four quarters. It sets each
 * slider to that quarter's share of the year's total and tweens the nonzero bars up from zero.
 * After three seconds it hides the panel and tells SimManager it is done. The static arrays are
 * allocated by startUp.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup chart which shows the revenue for the year
/// </summary>
public class RevenueFeedback : MonoBehaviour {

    public GameObject MAIN_REVENUE_CONTAINER_OBJ;
    static RevenueFeedback _selfRef;

    public GameObject BAR_PARENT_PROFIT;
    public GameObject BAR_PARENT_LOSS;

    /// <summary>
    /// Fixed slider value that processBarRevenue gives bar 0 instead of a computed share.
    /// </summary>
    static float defaultQ1Value = 0.30f;

    /// <summary>
    /// One slot per quarter. A quarter's profit goes into profitList when it is zero or more, and
    /// into lossList as a negative number otherwise.
    /// </summary>
    static int[] profitList;
    static int[] lossList;

    #region Props

    public static RevenueFeedback selfRef {
        get { return _selfRef; }
    }

    #endregion

    protected RevenueFeedback() {}


    #region Initializations

    /// <summary>
    /// Must run before the static methods, because it sets selfRef and allocates the arrays they
    /// use.
    /// </summary>
    public void startUp() {
        if (Toolbox.Instance.completedInitialize)
            return;
        _selfRef = this;
        initBarThings();
    }

    void initBarThings() {
        profitList = new int[4];
        lossList = new int[4];
    }

    #endregion

    #region Chart/Bar Functionalities

    public static void startRevenueFeedback() {
        int currYrQuarter = SimManager.selfRef.yearQuarter;
		if (currYrQuarter == 1) {
			resetBars();
		}
        selfRef.MAIN_REVENUE_CONTAINER_OBJ.SetActive(true);
        selfRef.processAllBarRevenue();
        //auto-close this show after three seconds
        selfRef.Invoke("doneWithRevenueFeedback",3f);
    }

    public static void stopRevenueFeedback() {
        selfRef.MAIN_REVENUE_CONTAINER_OBJ.SetActive(false);
    }

    static void resetBars() {
        foreach (Transform child in selfRef.BAR_PARENT_PROFIT.transform) {
            var slide = child.GetComponent<Slider>();
            slide.value = 0;
        }

        foreach (Transform child in selfRef.BAR_PARENT_LOSS.transform) {
            var slide = child.GetComponent<Slider>();
            slide.value = 0;
        }

        for (int i = 0; i < profitList.Length; i++) {
            profitList[i] = 0;
        }
        for (int i = 0; i < lossList.Length; i++) {
            lossList[i] = 0;
        }
    }

	private void collectRevenueDataForYear() {
		//loops thru the quarters of one whole year
		int totalQ = 4;
		int currIx = 0;
        int j = totalQ - 1;
		while (currIx < totalQ) {
            int profit = SimManager.selfRef.getDataFrom(j).profit;
            if (profit >= 0)
                profitList[currIx] = profit;
            else
                lossList[currIx] = profit;
            currIx++;
            j--;
        }

    }    

    /// <summary>
    /// Order matters: bars and lists are zeroed, refilled, turned into shares, then animated.
    /// tweenAllBars reads the share that reCalBars set as its target.
    /// </summary>
    void processAllBarRevenue() {
 	    resetBars();
		collectRevenueDataForYear();
		//redo the values for each bar
		reCalBars("profit");
		reCalBars("loss");
		//tween between the 2 values
		tweenAllBars();
    }

    void tweenAllBars() {
        foreach (Transform child in selfRef.BAR_PARENT_PROFIT.transform) {
            var slide = child.GetComponent<Slider>();
            // Bars with a zero share stay at zero and are not tweened.
            if (slide.value == 0)
                continue;
            // The share just set by reCalBars becomes the target, and the tween starts from 0. For
            // example, a share of 0.4 rises from 0 to 0.4 over 0.7 seconds.
            var targetVal = slide.value;

            LeanTween.value(slide.gameObject, 0, targetVal, 0.7f).setOnUpdate(delegate(float val) {
                slide.value = val;
            });
        }
        foreach (Transform child in selfRef.BAR_PARENT_LOSS.transform) {
            var slide = child.GetComponent<Slider>();
            if (slide.value == 0)
                continue;
            var targetVal = slide.value;

            LeanTween.value(slide.gameObject, 0, targetVal, 0.7f).setOnUpdate(delegate(float val) {
                slide.value = val;
            });
        }
    }

    /// <summary>
    /// barIx is a bar index from 0 to 3 and picks the sibling bar at that index.
    /// </summary>
    static void processBarRevenue(int barIx) {
        string posOrNeg = "loss";
        float sliderV = 0;
        if (barIx == 0) {
            sliderV = defaultQ1Value;
        }
        // Uses only the current profit. A positive value fills profitList and a negative one fills
        // lossList. Zero touches neither list and draws the loss bar at 0, or at the fixed value
        // for bar 0.
        if (SimManager.selfRef.var._profit > 0) {
            posOrNeg = "profit";
            profitList[barIx] = SimManager.selfRef.var._profit;
            if (barIx != 0)
                sliderV = getRatioOfAmt(ref profitList,SimManager.selfRef.var._profit);
        }else if (SimManager.selfRef.var._profit < 0) {
            posOrNeg = "loss";
            lossList[barIx] = SimManager.selfRef.var._profit;
            if (barIx != 0)
                sliderV = getRatioOfAmt(ref lossList,SimManager.selfRef.var._profit);
        }

		//redo the values for each bar
        //bar_Q1 is always fixed up here this because the ratio is the same value on every playthrough

		reCalBars(posOrNeg);

        //update based on value of barIx
        var bar = getSiblingChild(barIx,posOrNeg);
        var slide = bar.GetComponent<Slider>();
        // The bar restarts at its minimum and tweens to sliderV, overriding the share reCalBars
        // has just set.
        slide.value = slide.minValue;

        LeanTween.value(slide.gameObject, slide.value, sliderV, 0.7f).setOnUpdate(delegate(float val) {
            slide.value = val;
        });
    }

    void doneWithRevenueFeedback() {
        stopRevenueFeedback();
        SimManager.selfRef.doneWithRevenueFeedback();
    }

    #endregion

    #region Extra Functions

    /// <summary>
    /// Returns amt divided by the sum of arr. For losses both numbers are negative, so the ratio is
    /// positive: -50 against a total of -200 gives 0.25.
    /// </summary>
    static float getRatioOfAmt(ref int[] arr, int amt) {
        int totalAmt = 0;
        for (int i = 0; i < arr.Length; i++) {
            totalAmt += arr[i];
        }
        return (float)amt / totalAmt;
    }

    /// <summary>
    /// Sets each slider to its quarter's share of the list total, pairing the i-th child with slot
    /// i. The parent therefore needs no more children than the list has slots. For example, profits
    /// 100, 300, 0 and 100 (total 500) give 0.2, 0.6, 0 and 0.2. A zero total sets every bar to 0.
    /// Losses work the same way because both sums are negative.
    /// </summary>
    static void reCalBars(string mode) {
        Transform targetParent;
        int[] specMoneyList;
        if (mode.Equals("profit")) {
            targetParent = selfRef.BAR_PARENT_PROFIT.transform;
            specMoneyList = profitList;
        } else {
            targetParent = selfRef.BAR_PARENT_LOSS.transform;
            specMoneyList = lossList;
        }
        int totalAmt = 0;
        for (int i = 0; i < specMoneyList.Length; i++) {
            totalAmt += specMoneyList[i];
        }

        //increment child
        Slider[] sliders = new Slider[targetParent.transform.childCount];
        int j = 0;
        foreach (Transform child in targetParent) {
            sliders[j] = child.GetComponent<Slider>();
            j++;
        }
        for (int i = 0; i < sliders.Length; i++) {
            if (totalAmt == 0)
                sliders[i].value = 0;
            else
                sliders[i].value = ((float)specMoneyList[i] / totalAmt);
        }
    }

    /// <summary>
    /// Finds the direct child at sibling index ix under the profit or loss parent; any mode other
    /// than "profit" picks the loss bars. Returns null when no child matches.
    /// </summary>
    static Transform getSiblingChild(int ix, string mode) {
        Transform targetParent;
        if (mode.Equals("profit")) {
            targetParent = selfRef.BAR_PARENT_PROFIT.transform;
        } else {
            targetParent = selfRef.BAR_PARENT_LOSS.transform;
        }
        foreach (Transform child in targetParent) {
            var siblingIx = child.GetSiblingIndex();
            if (siblingIx == ix)
                return child;
        }
       
        return null;
    }
    #endregion
}
