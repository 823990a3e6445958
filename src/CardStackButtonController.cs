/*
 * Represents one selected card in a stack: releasing removes that card from the ActionsManager
 * selection, clears its label and hides the button itself. setCardRef has to be called before the
 * first release, because the release handler reads cardRef.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardStackButtonController : ButtonController
{
    ActionPropertiesMonoB cardRef;

    #region Main Functions
    protected override void Start()
    {
        base.Start();

        btnHandler.OnDown += delegate
        {
        };

        btnHandler.OnUp += delegate
        {
            ActionsManager.selfRef.removeSelectCard(cardRef.GetComponent<ActionPropertiesMonoB>());
            this.transform.GetChild(0).GetComponent<Text>().text = string.Empty;
            this.gameObject.SetActive(false);
        };
    }

    void Update()
    {
    }
    #endregion

    #region Functions
    public void setCardRef(ActionPropertiesMonoB card)
    {
        cardRef = card;
    }
    #endregion
}
