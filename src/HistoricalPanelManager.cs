using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Historical panel manager.
/// Purpose:
/// Controls the Historical panel.
/// </summary>


public class HistoricalPanelManager : MonoBehaviour
{
	
	// Properties
	private static HistoricalPanelManager _selfRef;
	/// <summary>
	/// Minimum vertical scale, plus and minus this value, for stage 1 (g1Max) and every other stage
	/// (g2Max). Larger data values widen the scale.
	/// </summary>
	public readonly int g1Max = 200000;
	public readonly int g2Max = 600000;
	public int MAX_NUM_OF_PTS = 8;
	
	// GameObjects
	public GameObject MAIN_OBJ;
	
	public GameObject POINT_IMG_PREFAB;
	public GameObject LINE_IMG_PREFAB;
	public GameObject DATA_INFO_BUBBLE_PREFAB;
	
	public RectTransform LINEPARENT;
	private List<GameObject> _pointList;
	private List<long> _dataList;
	private List<GameObject> _lineList; 
	private float _pointSpacing;
	// Entry 0 of the turn history is the opening snapshot, so quarter 1 is entry 1.
	private int prevIndex = 1;
	
	public Transform GRIDTRANSFORM;
	public Text _titleHeader;
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	#region Class_Functions
	
	
	public static HistoricalPanelManager selfRef
	{
		get {return _selfRef;}
	}
	

	
	private void initThings()
	{
		_pointList = new List<GameObject>();
		_dataList = new List<long>();
		_lineList = new List<GameObject>();
		// Example: width 800 with 8 points gives spacing 100. Points start at x = -400, so with
		// exact arithmetic nine points, x -400 to 400, fit before shifting starts.
		_pointSpacing = LINEPARENT.rect.width / (float)MAX_NUM_OF_PTS;
	}
	
	#endregion
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	#region API_Functions
	
	public void startUp()
	{
		
		_selfRef = this;
		initThings();

	}
	
	
	public void openHistoricalPanel()
	{
		MAIN_OBJ.SetActive(true);
		// The displayed year is the simulation year offset by _defaultYear.
		_titleHeader.text = SimManager.selfRef.var._cafeName + "\n" + "Year " + (SimManager.selfRef.year + SimManager.selfRef.var._defaultYear); 
	}
	
	public void closeHistoricalPanel()
	{
		MAIN_OBJ.SetActive(false);	
	}
	
	// implementation
	
	
	public void calYearlySummary()
	{
		// Adds four points, one per quarter of the year.
		for(int i=0; i<4; i++)
		{
			calHistoricalPanelInfo();
		}
	}
	
	
	public void calHistoricalPanelInfo()
	{
		
		// Past the end of the turn history, the last entry is repeated. An empty history makes the
		// index -1, and the next line throws.
		if(prevIndex >= SimManager.selfRef.var._previousTurnData.Count)
		{
			prevIndex = SimManager.selfRef.var._previousTurnData.Count-1;
		}

		long newProfit = SimManager.selfRef.var._previousTurnData[prevIndex].money;
		prevIndex++;


		// add new data & check how many pts on chart
		_dataList.Add(newProfit);
		// Must follow the add and precede point creation. It drops the oldest entry from both
		// _dataList and _pointList, so their indices stay aligned.
		shiftLeftIfExceedMax();
		
		// create new point obj
		createNewPoint(newProfit, getQuarterString(prevIndex - 1));
		
		// clear lines
		clearLines();
		
		// recal all pts value
		recalPtYPos();
		
		// draw lines 
		drawNewLines();
	}
	
	#endregion
	
	//******************************************
	// IMPLEMENTATION *****************************
	//******************************************
	
	#region Implementation
	
	// if exceed max allowed pts, move every pt to left; 
	private void shiftLeftIfExceedMax()
	{
		
		if(_pointList.Count == 0)
		{
			return;	
		}
		
		RectTransform latestPt = _pointList[_pointList.Count-1].GetComponent<RectTransform>();
		
		// check for spill over off board
		if((latestPt.anchoredPosition.x + _pointSpacing) > getRightLimXPos())
		{
			// remove & destroy old start pt
			GameObject oldestPoint = _pointList[0];
			_pointList.RemoveAt(0);
			Destroy(oldestPoint);
			
			_dataList.RemoveAt(0);
			
			// move all other pts one index to the left
			for(int i=0; i<_pointList.Count; i++)
			{
				RectTransform rect = _pointList[i].GetComponent<RectTransform>();
				
				Vector2 newPos = rect.anchoredPosition;
				newPos.x -= _pointSpacing; // shift to left
				rect.anchoredPosition = newPos;
				
			}

		}

	}

	
	
	// default position
	private GameObject createNewPoint()
	{
		
		GameObject obj = GameObject.Instantiate(POINT_IMG_PREFAB);
		obj.transform.SetParent(LINEPARENT, false);
		
		int index = _pointList.Count;
		obj.GetComponent<RectTransform>().anchoredPosition = 
			new Vector2( getLeftLimXPos() + ((float)index * (_pointSpacing)) , 0f);
		
		_pointList.Add(obj);
		
		return obj;
	}
	
	// give profit val & quarter year to inject into the data obj
	private GameObject createNewPoint(long profit, string quarterYear)
	{
		
		// create default
		GameObject obj  = createNewPoint();
		
		obj.GetComponent<HistDataDotObj>().initData(profit, quarterYear);
		
		return obj;
	}
	
	private void recalPtYPos()
	{
		
		// The scale never shrinks below the stage bound, so small profits stay near the middle. A
		// value beyond it becomes the new edge.
		long maxVal = 0;
		long minVal = 0;
		
		if(SimManager.selfRef.var._stage == 1)
		{
			maxVal = g1Max;
			minVal = -g1Max;
		}
		else
		{
			maxVal = g2Max;
			minVal = -g2Max;
		}
		
		// find MAX val of data pts
		
		
		
		// _dataList holds just the points shown, which can be one more than MAX_NUM_OF_PTS, so the
		// scale covers every one of them.
		int count = 0;
		
		for(int i = (_dataList.Count-1); i>= count; i--)
		{
			if(i<0)
			{
				break;
			}
			
			if(_dataList[i] > maxVal)
			{
				maxVal = _dataList[i];
			}
			else if(_dataList[i] < minVal)
			{
				minVal = _dataList[i];
			}
			
		}
		
		
		float allowableHeight = LINEPARENT.rect.height;
		float halfheight = allowableHeight / 2f;
		float lastYPos = 0;
		
		
		// Uses _dataList[i] for _pointList[i], which relies on the two lists being index-aligned.
		for(int i=0; i<_pointList.Count; i++)
		{
			float ratio = 1f;
			float yPos = 0f;

			
			// cal ratio
			if(_dataList[i] < 0)
			{
				// Both values are negative, so the ratio is positive and is then flipped. Example:
				// -50000 / -200000 = 0.25, giving -0.25, which is 37.5 below centre when the
				// height is 300.
				ratio = ((float)_dataList[i] / (float)minVal);
				
				if(ratio>=0)
				{
					ratio *= -1;	
				}
			}
			else
			{
				// Example: 100000 with max 200000 gives 0.5, which is half of halfheight above
				// centre.
				ratio = ((float)_dataList[i] / (float)maxVal);
			}
			
			
			
			// cal yPos
			yPos = ratio * halfheight;
			
			

			// lastYPos stays 0, so each y is an offset from the panel's vertical centre.
			Vector2 newPos = new Vector2(( getLeftLimXPos() + ((float)i * (_pointSpacing)) ), lastYPos);
			newPos.y += yPos;
			
			_pointList[i].GetComponent<RectTransform>().anchoredPosition = newPos;
		}
		
	}
	
	// generalized lib function here
	private void clearLines()
	{
		// All lines are rebuilt because recalPtYPos can move every point vertically.
		while(_lineList.Count >0)
		{
			GameObject toRemove = _lineList[0];
			_lineList.RemoveAt(0);
			Destroy(toRemove);
		}
		
		_lineList.Clear();

	}
	
	private void drawNewLines()
	{
		
		// n points give n-1 segments.
		for(int i=0; i<_pointList.Count; i++)
		{
			// cannot draw another line after last pt
			if(i == (_pointList.Count -1))
			{
				continue;
			}
			
			// create line & parent it under LINEPARENT
			GameObject line = GameObject.Instantiate(LINE_IMG_PREFAB);
			line.GetComponent<RectTransform>().SetParent(LINEPARENT, false);
			
			// Reads positions already updated by recalPtYPos, so it must run after it.
			GameUtil.drawUILine(
				line, 
				_pointList[i].GetComponent<RectTransform>().localPosition, 
				_pointList[i + 1].GetComponent<RectTransform>().localPosition,
				3f
				);
			
			_lineList.Add(line);
		}
		

	}
	
	private float getLeftLimXPos()
	{
		return 	-(LINEPARENT.rect.width * 0.5f);
	}
	
	private float getRightLimXPos()
	{
		return 	(LINEPARENT.rect.width * 0.5f);
	}
	
	private float getTopLimYPos()
	{
		return 	(LINEPARENT.rect.height * 0.5f);
	}
	
	private float getBtmLimYPos()
	{
		return 	-(LINEPARENT.rect.height * 0.5f);
	}
	
	/// <summary>
	/// turnNum is 1-based. 1 gives "Year 1\nQ1", 4 gives "Year 1\nQ4", 5 gives "Year 2\nQ1", and 8
	/// gives "Year 2\nQ4". 0 clamps to "Year 1\nQ4".
	/// </summary>
	private string getQuarterString(int turnNum)
	{
		int quarterNum = turnNum % 4; // get remainder
		
		if(quarterNum == 0)
		{
			quarterNum = 4;
		}
		
		
		// determine year
		float yearInc = turnNum / 4f;
		int intYearInc = (int)yearInc;
		float intDecimal = (float)intYearInc;
		int yearNum = 0;
		
		
		// check float if it's a whole full year
		if(yearInc > intDecimal)
		{
			yearNum = intYearInc;	
		}
		else
		{
			yearNum = intYearInc - 1;
			
			// clamp for yearNum at beginning
			if(yearNum<0)
			{
				yearNum = 0;	
			}
		}
		
		yearNum += 1; // first zero index year
		
		return "Year " + yearNum + "\nQ" + quarterNum;			
	}
	
	#endregion
	
	//******************************************
	// TEST ***************************************
	//******************************************
	#region Test
	
	private void testFunc()
	{
		// spawn stuff
		for(int i=0; i<10; i++)
		{	
			GameObject point = GameObject.Instantiate(POINT_IMG_PREFAB);
			point.transform.SetParent(LINEPARENT, false);
			
			float yPos = Random.Range(getBtmLimYPos(), getTopLimYPos());
			point.GetComponent<RectTransform>().anchoredPosition = 
				new Vector2( getLeftLimXPos() + ((float)i * (_pointSpacing)) , yPos);
			
			
	
			_pointList.Add(point);
		}
		
		for(int i=0; i<10; i++)
		{
			
			if(i == 9)
			{
				continue;
			}
			
			GameObject line = GameObject.Instantiate(LINE_IMG_PREFAB);
			line.GetComponent<RectTransform>().SetParent(LINEPARENT, false);
			
			GameUtil.drawUILine(
				line, 
				_pointList[i].GetComponent<RectTransform>().localPosition, 
				_pointList[i + 1].GetComponent<RectTransform>().localPosition,
				3f
				);
		}
	}
	
	#endregion
}
