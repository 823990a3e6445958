/*
 * Runs a modal text-input box driven by a dialogue list and a two-click button. startUpInputBox
 * shows the list's first entry as the prompt and enables typing. The first click submits, acts on
 * the input according to the box id and shows the next entry as the reply. The second click hides
 * the box, clears the list and tells DialougueManager that the input box is finished.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Input text field panel manager.
/// Purpose:
/// Controls the Input text field panel.
/// </summary>

public class InputTextFieldPanelManager : MonoBehaviour
{

	// Properties
	public GameObject MAIN_OBJ;
	private static InputTextFieldPanelManager _selfRef;
	
	// Objects
	public GameObject INPUT_INS_TEXT_OBJ;
	public GameObject INPUT_TXT_TEXT_OBJ;
	private Text inputInsText;
	private InputField inputTxtText;
	
	private string currId;
	private int currDIndex;
	private List<DialougueObj> currList;
	
	//******************************************
	// CLASS FUNCTIONS ****************************
	//******************************************
	#region Class_Functions
	
	public static InputTextFieldPanelManager selfRef
	{
		get {return _selfRef;}
	}
	
	private void initInputThings()
	{
		inputInsText = INPUT_INS_TEXT_OBJ.GetComponent<Text>();
		inputTxtText = INPUT_TXT_TEXT_OBJ.GetComponent<InputField>();
	}
	
	#endregion
	
	//******************************************
	// API FUNCTIONS ******************************
	//******************************************
	#region API_Functions
	
	#region Actions
	
	public void startUpInputBox(string id, List<DialougueObj> list)
	{
		currId = id;
		currList = list;
		currDIndex = 0;
		
		MAIN_OBJ.SetActive(true);
		
		inputInsText.text = currList[currDIndex].text;
		inputTxtText.interactable = true;
		
		// The index now points at the reply entry, so the list needs at least two entries.
		currDIndex++;
	}
	
	public void buttonClick(InputPanelButtonController ctrl)
	{
		// The click count is kept on the button controller and reset to 0 by clickOk, so each new
		// box starts again in the submit state.
		if(ctrl.clickTime == 0)
		{
			submitInput(ctrl);
		}
		else
		{
			clickOk(ctrl);
		}
	}
	
	private void submitInput(InputPanelButtonController ctrl)
	{
		inputTxtText.interactable = false;

		// This runs before the reply is built, so a [Name] in the reply shows the name that was
		// just entered.
		processInput(currId);

		string reply = currList[currDIndex].text;
		reply = reply.Replace("[Name]",SimManager.selfRef.var._cafeName);
		inputInsText.text = reply;
		
		currDIndex++;
		ctrl.clickTime++;
	}
	
	private void clickOk(InputPanelButtonController ctrl)
	{
		MAIN_OBJ.SetActive(false);
		// This clears the list object the caller passed in, not a copy of it.
		currList.Clear();
		DialougueManager.doneWithInputBox();
		
		MAIN_OBJ.SetActive(false);
		
		ctrl.clickTime = 0;
	}
	
	/// <summary>
	/// Processes the input.
	/// </summary>
	/// <param name="id">Identifier.</param>
	private void processInput(string id)
	{
		// Only the id "N0001" is acted on: it stores the typed text as the cafe name, using "No
		// Name" when the field is empty, in SimManager and in StoreManager at index 0.
		if(id.Equals("N0001"))
		{
			string cafeName = inputTxtText.text;
			
			if(cafeName.Equals(string.Empty))
			{
				cafeName = "No Name";	
			}
			
			SimManager.selfRef.var._cafeName = cafeName;
			StoreManager.selfRef.setCafeName(0, cafeName);
		}
	}
	#endregion
	
	public void startUp()
	{
		
		if(Toolbox.Instance.completedInitialize)
		{
			return;
		}
		
		_selfRef = this;
		initInputThings();
	}
	
	#endregion
	
	//******************************************
	// IMPLEMENTATION *****************************
	//******************************************
	#region Implementation
		
	#endregion
}
