/*
 * Keeps the detail-page navigation for whichever game stage is current, using only static state so
 * static calls such as openDetail work without an instance. startUp copies the inspector page
 * array into static storage, builds the list of pages whose DetailPanelObj flag matches
 * SimManager's stage, and then hides this object's parent. Each time the panel becomes active,
 * OnEnable hides every listed page and shows the page at the current index. openDetail then steps
 * forward or back through that list, wrapping at both ends.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Detail panel manager.
/// Purpose:
/// Controls the detail panel.
/// </summary>


public class DetailPanelManager : MonoBehaviour
{
	
	// Properties
	private static DetailPanelManager _selfRef;
	
	// Objects
	public GameObject DETAIL_PANEL_CONTAINER;
	private static int currPageIx = 0;
	
	public GameObject[] detailPanelPage; 
	/// <summary>
	/// Static copy of detailPanelPage, so the static list builder can read the pages without an
	/// instance.
	/// </summary>
	private static GameObject[] _detailPanelPage;
	private static List<GameObject> availableDetailsList;
	
	public GameObject fwdChangeCategoryBtn;
	public GameObject backChangeCategoryBtn;
	private static GameObject _fwdChangeCategoryBtn;
	private static GameObject _backChangeCategoryBtn;
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	
	
	public static DetailPanelManager selfRef
	{
		get {return _selfRef;}
	}
	
	private void initDetailThings() 
	{
		currPageIx = 0;
		
		_detailPanelPage = detailPanelPage;
		availableDetailsList = new List<GameObject>();	
	}
	
	/// <summary>
	/// Rebuilds the list from scratch and resets the index to 0, so it can be called again when the
	/// stage changes; stage values other than 1 or 2 leave the list empty.
	/// </summary>
	public static void initAvailableDetailList()
	{
		if(availableDetailsList == null)
		{
			availableDetailsList = new List<GameObject>();	
		}
		if(availableDetailsList.Count > 0)
		{
			availableDetailsList.Clear();	
		}
		
		currPageIx = 0;
		
		for(int i=0; i<_detailPanelPage.Length; i++)
		{
			DetailPanelObj page = _detailPanelPage[i].GetComponent<DetailPanelObj>();
			
			if(SimManager.selfRef.var._stage == 1)
			{
				if(page.stage1)
				{
					availableDetailsList.Add(page.gameObject);
				}
			}
			else if(SimManager.selfRef.var._stage == 2)
			{
				if(page.stage2)
				{
					availableDetailsList.Add(page.gameObject);
				}
			}
		}
	}
	
	
	public static void deactvAllAvailDetailPanel()
	{
		for(int i=0; i<availableDetailsList.Count; i++)
		{
			availableDetailsList[i].gameObject.SetActive(false);
		}
	}
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	
	#region API_Functions
	
	
	public void startUp()
	{
		
		// Once Toolbox reports initialization as completed, repeat calls do nothing, so selfRef
		// and the static lists are set only on the first run.
		if(Toolbox.Instance.completedInitialize)
		{
			return;
		}
		
		_selfRef = this;
		
		initDetailThings();
		initAvailableDetailList();
		
		// The parent is hidden after the list is built, so OnEnable finds the list ready when the
		// panel is later shown.
		base.gameObject.transform.parent.gameObject.SetActive(false);
	}
	
	#endregion
	
	//******************************************
	// EVENTS *************************************
	//******************************************
	
	#region Events
	
	void OnEnable () 
	{	
		deactvAllAvailDetailPanel();
		openDetail(0);
	}
	
	void OnDisable () 
	{
		
	}
	
	
	
	/// <summary>
	/// A positive fwd moves one page on, a negative fwd moves one page back, and 0 re-shows the
	/// current page; with 3 pages, index 2 and fwd 1 become 3 and wrap to 0, while index 0 and fwd
	/// -1 become -1 and wrap to 2.
	/// </summary>
	public static void openDetail(int fwd)
	{
		availableDetailsList[currPageIx].SetActive(false);
		
		
		// check direction
		if(fwd >= 1)
		{
			currPageIx += 1;
			
			
		}
		else if(fwd <= -1)
		{
			currPageIx -= 1;
			
		}
		
		// check for limits
		if(currPageIx >= availableDetailsList.Count)
		{
			currPageIx = 0;	
		}
		else if(currPageIx < 0)
		{
			currPageIx = availableDetailsList.Count-1;
			
		}
		
		availableDetailsList[currPageIx].SetActive(true); // show new page
		

		
	}
	
	
	#endregion
}
