/*
 * Shows a press-and-hold info panel: pressing makes it visible and fills its first child's Text
 * with the labour, output and demand totals from SimManager, and releasing hides it. The text is
 * built once per press, so it does not change while the button is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class CafeButtonController : ButtonController
{
    public GameObject cafeInfoPanel;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
            cafeInfoPanel.SetActive(true);
            Text cafeText = cafeInfoPanel.transform.GetChild(0).GetComponent<Text>();
            cafeText.text = "Labour: " + SimManager.selfRef.var._totalLabour + "/" +
                                         SimManager.selfRef.var._totalMaxLabour + "\n" +
                                         "Ouput: " + SimManager.selfRef.var._totalSupplyOutput + "\n" +
                                         "Demand: " + SimManager.selfRef.var._totalDemand + " unit(s)";
        };

        btnHandler.OnUp += delegate
        {
            cafeInfoPanel.SetActive(false);
        };
    }

    void Update()
    {
    }
    #endregion

    #region Functions
    #endregion
}
