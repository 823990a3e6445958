/*
 * Fills a yearly balance sheet panel from SimManager each time it is enabled, except the first
 * time: cafe name, year-end line, carry-over cash, four quarter profits, their total and current
 * money. startUp sets the singleton and caches the Text components, and the two static methods
 * show or hide MAIN_YEARLY_SUMMARY_OBJ through that singleton.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class YearlySummaryPanelManager : MonoBehaviour {

	/// <summary>
	/// [Y] is replaced in OnEnable; with fullYear 5 these read "For the year ending 31 December,
	/// Year 5" and "     Carry over from Year 4".
	/// </summary>
	private static string balanceSheetDateStr = "For the year ending [Y]";
	private static string previousYrDateStr = "     Carry over from Year [Y]";

	private static YearlySummaryPanelManager _selfRef;

	public GameObject MAIN_YEARLY_SUMMARY_OBJ;

	public GameObject CAFE_NAME_OBJ;
	public GameObject BALANCE_SHEET_DATE_OBJ;
	public GameObject PREVIOUS_YR_DATE_OBJ;
	public GameObject PREVIOUS_YR_CASH_OBJ;

	public GameObject Q1PROFIT_OBJ;
	public GameObject Q2PROFIT_OBJ;
	public GameObject Q3PROFIT_OBJ;
	public GameObject Q4PROFIT_OBJ;
	public GameObject TOTAL_PROFIT_OBJ;

	public GameObject NET_FUNDS_OBJ;

	private Text cafeNameTxt;
	private Text balanceSheetDateTxt;
	private Text previousYrDateTxt;
	private Text previousYrCashTxt;

	private Text q1profitTxt;
	private Text q2profitTxt;
	private Text q3profitTxt;
	private Text q4profitTxt;
	private Text totalProfitTxt;

	private Text netFundsTxt;

	/// <summary>
	/// Makes the first OnEnable return without writing any text.
	/// </summary>
	private bool firstEnable = true;

	public static YearlySummaryPanelManager selfRef{
		get{
			return _selfRef;
		}
	}

	private void initTxtThings() {
		cafeNameTxt = CAFE_NAME_OBJ.GetComponent<Text>();
		balanceSheetDateTxt = BALANCE_SHEET_DATE_OBJ.GetComponent<Text>();
		previousYrDateTxt = PREVIOUS_YR_DATE_OBJ.GetComponent<Text>();
		previousYrCashTxt = PREVIOUS_YR_CASH_OBJ.GetComponent<Text>();

		q1profitTxt = Q1PROFIT_OBJ.GetComponent<Text>();
		q2profitTxt = Q2PROFIT_OBJ.GetComponent<Text>();
		q3profitTxt = Q3PROFIT_OBJ.GetComponent<Text>();
		q4profitTxt = Q4PROFIT_OBJ.GetComponent<Text>();
		totalProfitTxt = TOTAL_PROFIT_OBJ.GetComponent<Text>();

		netFundsTxt = NET_FUNDS_OBJ.GetComponent<Text>();
	}

	public void startUp() {
		// Once Toolbox reports completed initialization, startUp does nothing, leaving the
		// singleton and cached texts as they are.
		if(Toolbox.Instance.completedInitialize) {
			return;
		}
		_selfRef = this;
		initTxtThings();
	}

	void OnEnable() {
		if(firstEnable) {
			firstEnable = false;
			return;
		}

		cafeNameTxt.text = SimManager.selfRef.var._cafeName;

		// Balance Sheet
		string newBalanceText = balanceSheetDateStr;
		newBalanceText = newBalanceText.Replace("[Y]", "31 December, Year " + SimManager.selfRef.fullYear);
		balanceSheetDateTxt.text = newBalanceText;

		// Carry Over
		string newPreviousText = previousYrDateStr;
		newPreviousText = newPreviousText.Replace("[Y]", "" + (SimManager.selfRef.fullYear - 1));
		previousYrDateTxt.text = newPreviousText;

		previousYrCashTxt.text = "" + SimManager.selfRef.getDataFrom(1).cashAtStartOfYear;


		// Index 3 fills Q1 and index 0 fills Q4; the total is their plain sum, so 100, -20, 50 and
		// 70 give 200.
		int q1profit = SimManager.selfRef.getDataFrom(3).profit;
		int q2profit = SimManager.selfRef.getDataFrom(2).profit;
		int q3profit = SimManager.selfRef.getDataFrom(1).profit;
		int q4profit = SimManager.selfRef.getDataFrom(0).profit;
		q1profitTxt.text = "" + q1profit;
		q2profitTxt.text = "" + q2profit;
		q3profitTxt.text = "" + q3profit;
		q4profitTxt.text = "" + q4profit;

		int totalProfit = q1profit + q2profit + q3profit + q4profit;
		totalProfitTxt.text = "" + totalProfit;

		netFundsTxt.text = "" + SimManager.selfRef.var._money;
	}

	/// <summary>
	/// Needs startUp to have set selfRef first; both methods only toggle MAIN_YEARLY_SUMMARY_OBJ.
	/// </summary>
	public static void openYearlySummaryPanel() {
		selfRef.GetComponent<YearlySummaryPanelManager>().MAIN_YEARLY_SUMMARY_OBJ.SetActive(true);

	}

	public static void closeYearlySummaryPanel() {
		selfRef.GetComponent<YearlySummaryPanelManager>().MAIN_YEARLY_SUMMARY_OBJ.SetActive(false);
	}
}
