/*
 * Keeps whether the terms were accepted, saving and loading it as 1 or 0 under the PrefConst terms
 * key.
 */
using UnityEngine;

public class TermsAndConditionsVar : MonoBehaviour
{
    public static TermsAndConditionsVar _var = null;

    public bool _hasAcceptedTOS = false;

    public void saveData()
    {
        PlayerPrefs.SetInt(PrefConst._hasAcceptedTOSPref, System.Convert.ToInt32(_hasAcceptedTOS));
    }
    public void loadData()
    {
        _hasAcceptedTOS = PlayerPrefs.GetInt(PrefConst._hasAcceptedTOSPref) > 0;
    }
}
