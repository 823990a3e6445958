/*
 * Shows a stage's cost rows one per interval; each row is made at START_POINT and sent by
 * SalesFeedbackObj toward END_POINT, and its cost is deducted from the money panel as it appears.
 * Stage 1 lists wages, store costs and, when nonzero, the action cost. Stage 2 shows a green
 * revenue row first, then the action cost one second later. createSalesFeedbackObj and
 * continueSalesFeedback share currentRow to walk costArray and nameArray in order, and after the
 * last cost, finishSalesFeedback tells SimManager the feedback is done.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SalesFeedbackManager2 : MonoBehaviour {
    private static SalesFeedbackManager2 _selfRef;
    public GameObject SALES_FEEDBACK_ELEMENT_PREFAB;
    public GameObject SALES_FEEDBACK_ELEMENT_PREFAB_GREEN;
    public RectTransform SALES_FEEDBACK_ANCHOR;
    /// <summary>
    /// Rows from both create methods are appended here, and moveEverythingDown reads them.
    /// </summary>
    public List<GameObject> salesElementPrefabs = new List<GameObject>();
    public RectTransform START_POINT, END_POINT;

    #region Fields
    public float speed;
    Vector3 currentRowInitialLocalPosition;
    public float elementHeight;
    int[] costArray;
    string[] nameArray;
    /// <summary>
    /// currentRow is read by createSalesFeedbackObj for the row's text and advanced by
    /// continueSalesFeedback.
    /// </summary>
    int currentRow;
    int revenueEarned;
    private float lerpProgress;
    private float durationMoveDown = 0.5f, interval = 1f, finalDelay = 1f;
    #endregion Fields

    public static SalesFeedbackManager2 selfRef { get { return _selfRef; } }
    // Use this for initialization
    void Start () {
    }

    public void showSalesFeedback(int stage) {
        currentRow = 0;
        int labourCost = SimManager.selfRef.var._labourUpkeep;
        int storeCost = SimManager.selfRef.var._storeUpkeep;
        int eventCost = SimManager.selfRef.var._otherCosts;
        string eventName = SimManager.selfRef.var._actionPlayed;
        revenueEarned = SimManager.selfRef.var._revenue;
        // For any stage other than 1 or 2, no row is scheduled and this class never calls
        // doneWithSalesFeedback.
        switch(stage) {
            case 1:                
                // With no action cost, only two rows are made, so the finish is scheduled after
                // the second one.
                if(eventCost == 0) {
                    costArray = new int[] { labourCost, storeCost };
                    nameArray = new string[] { "Wages", "Store Costs" };
                }
                else {
                    costArray = new int[] {  labourCost, storeCost, eventCost };
                    nameArray = new string[] { "Wages", "Store Costs", "Action Cost" };
                }

                for (int i = 0; i < costArray.Length; i++) {
                    // Rows appear at 0, 1 and 2 seconds; each call reads currentRow when it runs
                    // rather than i, so rows keep their order.
                    Invoke("createSalesFeedbackObj", interval * i);
                }
                break;
            case 2:
                costArray = new int[] { eventCost };
                nameArray = new string[] { "Action Cost" };
                // The green revenue row deducts nothing and does not advance currentRow.
                Invoke("createSalesFeedbackObjGreen", 0f);
                for (int i = 0; i < costArray.Length; i++) {
                    Invoke("createSalesFeedbackObj", interval * i + 1f);
                }
                break;
        }
        

    }

    void createSalesFeedbackObj() {
        GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB);
        instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
        instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = nameArray[currentRow];
        instance.GetComponent<SalesFeedbackObj>().FIGURE.text = "-" + costArray[currentRow];
        // The start is set in world space, while the target is END_POINT's local position.
        instance.transform.position = START_POINT.position;
        instance.GetComponent<SalesFeedbackObj>().moveToTargetLocalPosition(END_POINT.localPosition);
        salesElementPrefabs.Add(instance);
        // The grid cell height is the step moveEverythingDown shifts rows by.
        elementHeight = SALES_FEEDBACK_ANCHOR.GetComponent<GridLayoutGroup>().cellSize.y;
        continueSalesFeedback();
    }

    void createSalesFeedbackObjGreen() {
        GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB_GREEN);
        instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
        instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = "Revenue Earned";
        instance.GetComponent<SalesFeedbackObj>().FIGURE.text = string.Empty + revenueEarned;
        instance.transform.position = START_POINT.position;
        instance.GetComponent<SalesFeedbackObj>().moveToTargetLocalPosition(END_POINT.localPosition);
        salesElementPrefabs.Add(instance);
        elementHeight = SALES_FEEDBACK_ANCHOR.GetComponent<GridLayoutGroup>().cellSize.y;
    }

    private void continueSalesFeedback() {
        MainPanelManager.addMoneyInfoPanel(-costArray[currentRow]);
        currentRow++;
        // For example, in stage 1 with three costs, the third row at 2 seconds makes currentRow 3,
        // and the finish runs 2 seconds later at 4 seconds.
        if (currentRow >= costArray.Length) {
            Invoke("finishSalesFeedback", interval + finalDelay);
        }
    }

    private void finishSalesFeedback() {
        SimManager.selfRef.doneWithSalesFeedback();
    }

    public void moveEverythingDown() {
        // The loop stops before the last, newest row, so only earlier rows shift down by one cell.
        for (int i=0; i< salesElementPrefabs.Count-1;i++) {
            salesElementPrefabs[i].GetComponent<SalesFeedbackObj>().moveDownByPixels(elementHeight);
        }
    }

    public void moveDown() {
        lerpProgress = 0;
        currentRowInitialLocalPosition = SALES_FEEDBACK_ANCHOR.localPosition;
        salesElementPrefabs[currentRow].GetComponent<Animator>().enabled = true;
    }     

    public void Initialize()
    {
        if (Toolbox.Instance.completedInitialize)
        {
            return;
        }
        _selfRef = this;

        // For example, with points 300 units apart and durationMoveDown of 0.5, speed is 600 units
        // per second.
        speed = Vector2.Distance(START_POINT.localPosition, END_POINT.localPosition) / durationMoveDown;
    }
}
