/*
 * Shows wages, store costs and the played action one at a time in a single feedback element, each
 * replacing the last every two seconds. Each cost is deducted from the money panel as it appears.
 * After the action row, it tells SimManager that the feedback is done. _currIx and
 * _currFeedbackElement carry the step and the row between the timed continueSalesFeedback calls.
 */
using UnityEngine;

public class SalesFeedbackManager : MonoBehaviour {
    private static SalesFeedbackManager _selfRef;
    public GameObject SALES_FEEDBACK_ELEMENT_PREFAB;
    public RectTransform SALES_FEEDBACK_ANCHOR;

    #region Fields
    GameObject _currFeedbackElement;
    int _currIx;
    readonly string _catTitWages = "Wages";
    readonly string _catTitStoreKeep = "Store Costs";
    readonly string _catTitActionCost = "[Act]";

    #endregion Fields

    public static SalesFeedbackManager selfRef { get { return _selfRef; } }

    public void showSalesFeedback() {
        // _currIx counts the steps: 0 is wages (here), 1 is store costs, 2 is the action, and 3
        // finishes.
        _currIx = 0;
        int labourCost = SimManager.selfRef.var._labourUpkeep;
        GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB);
        instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
        instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = _catTitWages;
        instance.GetComponent<SalesFeedbackObj>().FIGURE.text = "-" + labourCost + string.Empty;
        _currFeedbackElement = instance;
        // The deduction happens as the row shows, so the money display drops in step with the
        // rows.
        MainPanelManager.addMoneyInfoPanel(-labourCost);

        Invoke("continueSalesFeedback", 2f);

    }

    private void continueSalesFeedback() {
        // Destroying the previous row keeps only one element on screen at a time.
        if (_currFeedbackElement != null) {
            Destroy(_currFeedbackElement);
        }
        
        _currIx++;
        if(_currIx == 1) {
            int storeCost = SimManager.selfRef.var._storeUpkeep;
            GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB);
            instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
            instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = _catTitStoreKeep;
            instance.GetComponent<SalesFeedbackObj>().FIGURE.text = "-" + storeCost + string.Empty;
            _currFeedbackElement = instance;
            MainPanelManager.addMoneyInfoPanel(-storeCost);

            Invoke("continueSalesFeedback", 2f);

        }
        else if(_currIx == 2) {
            // The action row takes its title from the played action's name rather than from a
            // fixed category title.
            int actionCost = SimManager.selfRef.var._otherCosts;
            string actionName = SimManager.selfRef.var._actionPlayed;
            GameObject instance = Instantiate(SALES_FEEDBACK_ELEMENT_PREFAB);
            instance.GetComponent<RectTransform>().SetParent(SALES_FEEDBACK_ANCHOR, false);
            instance.GetComponent<SalesFeedbackObj>().CATEGORY.text = actionName;
            instance.GetComponent<SalesFeedbackObj>().FIGURE.text = "-" + actionCost + string.Empty;
            _currFeedbackElement = instance;
            MainPanelManager.addMoneyInfoPanel(-actionCost);

            Invoke("continueSalesFeedback", 2f);

        }
        else {
            // This branch is reached when _currIx is 3, about six seconds after showSalesFeedback;
            // the action row has already been destroyed above.
            SimManager.selfRef.doneWithSalesFeedback();
        }

    }

    public void Initialize()
    {
        // Once Toolbox reports initialization complete, this returns before _selfRef is set, so a
        // later call keeps the earlier instance.
        if (Toolbox.Instance.completedInitialize)
        {
            return;
        }
        _selfRef = this;
    }
}
