/*
 * Drives the top info display: year-quarter indicators and the year label, plus a cash figure that
 * animates with LeanTween toward each new amount. Each money method cancels the running tween
 * before starting another, so only one tween writes the cash text at a time, and _currTweenId
 * keeps the id of the latest one. _actualMoney holds a tween's target, so addMoney can add to the
 * final amount rather than to a half-animated value. The starting value is read back from the cash
 * text itself, so that text must always hold a number formatted by formatMoneyString.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Info panel manager.
/// Purpose:
/// Controls the Info panel.
/// </summary>


public class InfoPanelManager : PanelManager
{

	// Properties
	private readonly int _initMoneyAmt = -999999;
	/// <summary>
	/// Sentinel id meaning no tween has been started yet, so cancel is not tried on it.
	/// </summary>
	private readonly int _initCurrTweenId = -999999;
	private int _currTweenId;
	private long _actualMoney;

	// Objects
	public GameObject turnTextObj;
	public GameObject moneyObj;
	
	public GameObject yearIndicator1;
	public GameObject yearIndicator2;
	public GameObject yearIndicator3;
	public GameObject yearIndicator4;
	public GameObject yearIndicatorText;
	public GameObject yearIndicatorShadow;
	
	
	protected Text turnText;
	public GameObject TURN_MAIN;
	
	protected Text moneyText;
	public GameObject cashAmtText;
	public GameObject CASH_PANEL_MAIN;
	

	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************

	
	private void disableAllyearIndicator() 
	{
		yearIndicator1.SetActive(false);
		yearIndicator2.SetActive(false);
		yearIndicator3.SetActive(false); 
		yearIndicator4.SetActive(false);
	}
	
	private void Awake()
	{
		turnText = turnTextObj.GetComponent<Text>();
		moneyText = moneyObj.GetComponent<Text>();

		// init val
		moneyText.text = formatMoneyString(_initMoneyAmt + "");
		_currTweenId = _initCurrTweenId;
	}
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************

	
	// --- Tween object will happen only once per turn only ----	
	public void updateTurn() 
	{
		
		// Quarter 1 clears the other indicators; later quarters only turn on their own indicator,
		// so the lit indicators build up through the year.
		if(SimManager.selfRef.yearQuarter == 1)
		{
			yearIndicator2.SetActive(false);
			yearIndicator3.SetActive(false);
			yearIndicator4.SetActive(false);
			
			yearIndicator1.SetActive(true);
		}
		else if(SimManager.selfRef.yearQuarter == 2)
		{
			yearIndicator2.SetActive(true);
		}
		else if(SimManager.selfRef.yearQuarter == 3)
		{
			yearIndicator3.SetActive(true);
		}
		else if(SimManager.selfRef.yearQuarter == 4)
		{
			yearIndicator4.SetActive(true);
		}
		
		yearIndicatorText.GetComponent<Text>().text = "Yr\n" + (SimManager.selfRef.year + SimManager.selfRef.var._defaultYear);
	}

	// money has options to show income. We don't ever show the income alone
	public void updateMoney()
	{
		long prevMoney = 0;
		if(SimManager.selfRef.var._previousTurnData != null && SimManager.selfRef.var._previousTurnData.Count != 0)
		{
			// The tween starts from the money of the last recorded turn, or from 0 when there is
			// no history.
			int index = SimManager.selfRef.var._previousTurnData.Count;
			
			prevMoney = SimManager.selfRef.var._previousTurnData[index -1].money;
		}
		
		
		if(_currTweenId != _initCurrTweenId)
		{
			if(LeanTween.isTweening(_currTweenId ))
			{
				LeanTween.cancel(_currTweenId);
			}
		}
		
		_currTweenId = 
		LeanTween.value(gameObject, (float)prevMoney, (float)SimManager.selfRef.var._money, 1f).setOnUpdate((float val)=>
		{
				
				cashAmtText.GetComponent<Text>().text = formatMoneyString("" + (long)val);
				
		}).id;
		
		_actualMoney = SimManager.selfRef.var._money;
	}
	
	public void addMoney(int money)
	{
		long actualPrevMoney = parseMoneyStringToInt();
		
		// reset last tween
		if(_currTweenId != _initCurrTweenId)
		{
			if(LeanTween.isTweening(_currTweenId ))
			{
				LeanTween.cancel(_currTweenId);
				// When a tween was cut short, the shown text is a midway value, so the new amount
				// is added to the previous target instead.
				actualPrevMoney = _actualMoney;
			}
		}
		
		long newMoney = actualPrevMoney + money;
		_actualMoney = newMoney;
		
		_currTweenId = 
		LeanTween.value(gameObject, (float)actualPrevMoney, (float)newMoney, 0.5f).setOnUpdate((float val)=>
		{
				
				cashAmtText.GetComponent<Text>().text = formatMoneyString("" + (long)val);
				
		}).id;
	}
	
	public void addMoneyToCurrent()
	{
		// Unlike addMoney, this starts from whatever value is shown, even midway through a
		// cancelled tween, so the display carries on from where it stopped.
		long actualPrevMoney = parseMoneyStringToInt();
		
		// reset last tween
		if(_currTweenId != _initCurrTweenId)
		{
			if(LeanTween.isTweening(_currTweenId ))
			{
				LeanTween.cancel(_currTweenId);
			}
		}
		
		_currTweenId = 
		LeanTween.value(gameObject, (float)actualPrevMoney, (float)SimManager.selfRef.var._money, 0.5f).setOnUpdate((float val)=>
		{
				
				cashAmtText.GetComponent<Text>().text = formatMoneyString("" + (long)val);
				
		}).id;
	}
	
	public void addMoneyToAmt(long amt)
	{
		long actualPrevMoney = parseMoneyStringToInt();
		// The target is kept, as updateMoney keeps it, for an addMoney during this tween.
		_actualMoney = amt;
		
		// reset last tween
		if(_currTweenId != _initCurrTweenId)
		{
			if(LeanTween.isTweening(_currTweenId ))
			{
				LeanTween.cancel(_currTweenId);
			}
		}
		
		_currTweenId = 
		LeanTween.value(gameObject, (float)actualPrevMoney, (float)amt, 0.5f).setOnUpdate((float val)=>
		{
				
				cashAmtText.GetComponent<Text>().text = formatMoneyString("" + (long)val);
				
		}).id;
	}
	
	public void showMoneyPanel()
	{
		CASH_PANEL_MAIN.SetActive(true);	
	}
	
	public void hideMoneyPanel()
	{
		CASH_PANEL_MAIN.SetActive(false);
	}
	

	
	public void showTurnPanel()
	{
		TURN_MAIN.SetActive(true);	
	}
	
	public void hideTurnPanel()
	{
		TURN_MAIN.SetActive(false);
	}
	
	
	//******************************************
	// IMPLEMENTATION *****************************
	//******************************************

	// due to 3 dp
	private string formatMoneyString(string mon)
	{
		string formatted = string.Empty;
		int digitsInGroup = 0;
		
		// Digits are copied from right to left with a comma before each full group of three,
		// unless the digit just copied is the first: "1234567" becomes "1,234,567", and "123456"
		// becomes "123,456" with no leading comma.
		for(int i = (mon.Length-1); i >= 0 ; i--)
		{
			// insert letter in reverse
			formatted = formatted.Insert(0, mon[i] + string.Empty);
			
	
			if(digitsInGroup == 2)// to 3 dp
			{
				if(i == 0)
				{
					// dun do anything
				}
				else
				{
					formatted = formatted.Insert(0, ",");
					digitsInGroup = 0;
				}
			}
			else
			{
				digitsInGroup += 1;
			}
			
			
		}
		
		return formatted;
	}
	
	private int parseMoneyStringToInt()
	{
		string shownMoney = cashAmtText.GetComponent<Text>().text;
		// Commas and spaces are removed so that int.Parse sees plain digits; the text must fit in
		// an int, or Parse throws.
		shownMoney = string.Join(string.Empty, shownMoney.Split(new char[] {','}));
		shownMoney = string.Join(string.Empty, shownMoney.Split(new char[] {' '}));

		
		return int.Parse(shownMoney);
	}
	
}
