using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows wages, store costs and the played action as rows, one per interval, each deducted from the
/// money display as it shows, and slides the anchor down one grid cell per row.
/// </summary>
public class SalesFeedbackElementManager : MonoBehaviour {
    private static SalesFeedbackElementManager _selfRef;
    public GameObject SALES_FEEDBACK_ELEMENT_PREFAB;
    public RectTransform SALES_FEEDBACK_ANCHOR;
    GameObject[] salesElementPrefabs;

    #region Fields
    private float durationMoveDown = 0.5f;
    private float interval = 1f, finalDelay = 1f;
    Vector3 initialLocalPosition;
    Vector3 currentRowInitialLocalPosition;
    float elementHeight;
    int[] costArray;
    string[] nameArray;
    int currentRow;
    private float lerpProgress;

    #endregion Fields
    public static SalesFeedbackElementManager selfRef { get { return _selfRef; } }
    // Use this for initialization
    void Start () {
    }

    // Update is called once per frame
    void Update () {
        // lerpProgress runs from 0 to 1. moveDown resets it to 0, so each slide takes
        // durationMoveDown seconds, about 30 frames at 60 fps for 0.5 s.
        if (lerpProgress < 1) {
            lerpProgress += Time.deltaTime / durationMoveDown;
            SALES_FEEDBACK_ANCHOR.localPosition = new Vector2(SALES_FEEDBACK_ANCHOR.localPosition.x, Mathf.Lerp(currentRowInitialLocalPosition.y, currentRowInitialLocalPosition.y - elementHeight, lerpProgress));
        }
	}

    void resetPosition() {
        SALES_FEEDBACK_ANCHOR.localPosition = initialLocalPosition;
    }

    /// <summary>
    /// Initialize must run first so initialLocalPosition is captured. Each call restarts from that
    /// position.
    /// </summary>
    public void showSalesFeedback() {
        resetPosition();
        currentRow = 0;
        int labourCost = SimManager.selfRef.var._labourUpkeep;
        int storeCost = SimManager.selfRef.var._storeUpkeep;
        int actionCost = SimManager.selfRef.var._otherCosts;
        string actionName = SimManager.selfRef.var._actionPlayed;

        costArray = new int[] { labourCost, storeCost, actionCost };
        nameArray = new string[] { "Wages", "Store Costs", actionName };

        // The rows of the round before go before this round's are made.
        if (salesElementPrefabs != null) {
            foreach (GameObject row in salesElementPrefabs) {
                Destroy(row);
            }
        }
        salesElementPrefabs = new GameObject[costArray.Length];
        for (int i = 0; i < costArray.Length; i++) {
            GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB);
            instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
            instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = nameArray[i];
            instance.GetComponent<SalesFeedbackObj>().FIGURE.text = "-" + costArray[i];
            instance.GetComponent<CanvasGroup>().alpha = 0;
            instance.GetComponent<Animator>().enabled = false;
            salesElementPrefabs[i] = instance;
            // Read from the grid cell size, so the slide distance follows the layout rather than
            // the prefab.
            elementHeight = SALES_FEEDBACK_ANCHOR.GetComponent<GridLayoutGroup>().cellSize.y;
            print("cell:" + elementHeight);

            // Calls fire at 0 s, 1 s and 2 s with interval 1. Each call handles the row at
            // currentRow, not i, so rows go in array order.
            Invoke("continueSalesFeedback", interval * i);
        }
    }

    private void continueSalesFeedback() {
        MainPanelManager.addMoneyInfoPanel(-costArray[currentRow]);
        moveDown();
        currentRow++;
        // Three rows are always queued, so the finish runs interval + finalDelay after the third
        // row, 4 s after the start.
        if (currentRow >= 3) {
            Invoke ("finishSalesFeedback", interval + finalDelay);
        }
    }

    private void finishSalesFeedback() {
        SimManager.selfRef.doneWithSalesFeedback();
    }

    public void moveDown() {
        lerpProgress = 0;
        // The slide starts from wherever the anchor is now, so successive rows add one cell height
        // each.
        currentRowInitialLocalPosition = SALES_FEEDBACK_ANCHOR.localPosition;
        print("<color=red>Y:" + SALES_FEEDBACK_ANCHOR.localPosition.y + "</color>");
        print("<color=maroon>LerpTo:" + (SALES_FEEDBACK_ANCHOR.localPosition.y - elementHeight) + "</color>");
        salesElementPrefabs[currentRow].GetComponent<Animator>().enabled = true;
    }     

    public void Initialize()
    {
        // Skipped entirely once the toolbox has finished initializing, so selfRef and the start
        // position are set only on the first pass.
        if (Toolbox.Instance.completedInitialize)
        {
            return;
        }
        _selfRef = this;

        initialLocalPosition = SALES_FEEDBACK_ANCHOR.localPosition;
    }
}
