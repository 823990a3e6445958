using UnityEngine;
using UnityEngine.UI;
using MonopolyCafe;

/**
 * Main Menu Scene Manager
 */
public class MainMenuManager : MonoBehaviour 
{
    /**
     * Components to Initialize
     **/
	public DatasheetManager DATASHEETMANAGER;
	
	// Title Text Animations
	public GameObject PATH_TO_MONOPOLY_TITLE_TEXT;
	
	public Sprite SPRITE_Subtitle_PathToMonopoly;
	public Sprite SPRITE_Subtitle_MonopolyPower;
	
	public static bool isLoggedIn = true;
	
	void Awake()
	{
		// Initialize datasheet manager
		DATASHEETMANAGER._Initialize();
		
		// Initialize constants
		Constants.Initialize();
		
		// Initialize ConnectionManager
		ConnectionManager.Initialize();
		
		// Initialize Terms And Conditions Info
		TermsAndConditionsVar._var = GetComponent<TermsAndConditionsVar>();
		// _var is read by LogInManager.logInSuccess. The component must sit on this GameObject, or
		// GetComponent returns null and loadData throws.
		TermsAndConditionsVar._var.loadData();
	}
}
