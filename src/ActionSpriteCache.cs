/*
 * Holds Inspector-assigned sprites for each action card in three variants (small, big and
 * disabled) plus one shared disabled card background, and hands them out by action display name.
 * Callers reach the component through the static selfRef, which is set only when Initialize runs
 * before Toolbox reports that initialization is complete. getSprite, getBigSprite and
 * getDisabledSprite each walk their own chain of exact, case-sensitive name comparisons and return
 * the field that matches. The three chains must list the same names to keep the variants in step.
 * A name that matches nothing, or that is mapped explicitly to null, comes back as null, and
 * callers must handle that.
 */
using UnityEngine;

/// <summary>
/// A component on a scene object, so Unity serializes the public Sprite fields below; the lookups
/// only read these fields and change no state.
/// </summary>
public class ActionSpriteCache : MonoBehaviour {

    //Reference
	private static ActionSpriteCache _selfRef;
	
	//Action Card Sprites
	public Sprite doNothing;
	/// <summary>
	/// Small card sprites returned by getSprite. The name passed in does not always echo the field
	/// name, e.g. "Flyers" returns promote and "Buy 2 Get 1 Free" returns buy1Get1Free.
	/// </summary>
	public Sprite hire;
	public Sprite expandStore;
	public Sprite openNewStore;
	public Sprite fire;
	public Sprite research;
	public Sprite buzzerSelfServedTech;
	public Sprite automatedInstantCoffeeMachine;
	public Sprite patentedTaurineInfusedCoffeeBeans;
	/// <summary>
	/// Reached through the name "Flyers", not "Promote"; promoteDisabled and big_promote are chosen
	/// for the same name.
	/// </summary>
	public Sprite promote;
	public Sprite priceReduction;
	public Sprite tvAds;
	public Sprite negotiate;
	/// <summary>
	/// The three cost-reduction tiers are told apart only by the trailing digit of their names,
	/// "Reduce Cost Of Coffee Beans 1" to "... 3".
	/// </summary>
	public Sprite reduceCostOfCoffeeBeans1;
	public Sprite reduceCostOfCoffeeBeans2;
	public Sprite reduceCostOfCoffeeBeans3;
	public Sprite signExclusiveCoffeeBeansSupply;
	public Sprite surveyOnPopulationDemographic;
	public Sprite surveyOnConsumptionBehaviour;
	public Sprite surveyOnCustomerStatistics;
	public Sprite survey;
	/// <summary>
	/// surveyOnline and surveyOutsource are matched by the bare names "Online" and "Outsource", not
	/// by a name containing "Survey".
	/// </summary>
	public Sprite surveyOnline;
	public Sprite surveyOutsource;
	public Sprite decreasePriceInResidentialDistrict;
	/// <summary>
	/// Matched by the shortened name "Increase Price in Finance Dist"; its residential counterpart
	/// uses "Decrease Price in Residential Dist".
	/// </summary>
	public Sprite increasePriceInFinancialDistrict;
	public Sprite priceHaggling;
	public Sprite aunctioningOfLimitedEditionCoffee;
	/// <summary>
	/// Matched by "Bulk Purchase Card", with the word "Card" included.
	/// </summary>
	public Sprite bulkPurchase;
	public Sprite buy1Get1Free;
	public Sprite LoyaltyCardProgram;
	/// <summary>
	/// Matched by "Online E-Commerce"; this whole string is compared, so it never collides with the
	/// survey's "Online".
	/// </summary>
	public Sprite onlineEcommerce;
	public Sprite peakAndOffPeakHrPrice;
	public Sprite sizePricing;
	public Sprite studentPricing;
	/// <summary>
	/// The three price-discrimination sprites are matched by "1st Degree", "2nd Degree" and "3rd
	/// Degree".
	/// </summary>
	public Sprite firstDegreePD;
	public Sprite secondDegreePD;
	public Sprite thirdDegreePD;
	
	//Big Action Card Sprites
	public Sprite big_doNothing;
	/// <summary>
	/// Large variants returned by getBigSprite under the same names as the small set; "Do Nothing"
	/// selects big_doNothing.
	/// </summary>
	public Sprite big_hire;
	public Sprite big_expandStore;
	public Sprite big_openNewStore;
	public Sprite big_fire;
	public Sprite big_research;
	public Sprite big_buzzerSelfServedTech;
	public Sprite big_automatedInstantCoffeeMachine;
	public Sprite big_patentedTaurineInfusedCoffeeBeans;
	public Sprite big_promote;
	public Sprite big_priceReduction;
	public Sprite big_tvAds;
	public Sprite big_negotiate;
	public Sprite big_reduceCostOfCoffeeBeans1;
	public Sprite big_reduceCostOfCoffeeBeans2;
	public Sprite big_reduceCostOfCoffeeBeans3;
	public Sprite big_signExclusiveCoffeeBeansSupply;
	public Sprite big_surveyOnPopulationDemographic;
	public Sprite big_surveyOnConsumptionBehaviour;
	public Sprite big_surveyOnCustomerStatistics;
	public Sprite big_survey;
	public Sprite big_surveyOnline;
	public Sprite big_surveyOutsource;
	public Sprite big_decreasePriceInResidentialDistrict;
	public Sprite big_increasePriceInFinancialDistrict;
	public Sprite big_priceHaggling;
	public Sprite big_aunctioningOfLimitedEditionCoffee;
	public Sprite big_bulkPurchase;
	public Sprite big_buy1Get1Free;
	public Sprite big_LoyaltyCardProgram;
	public Sprite big_onlineEcommerce;
	public Sprite big_peakAndOffPeakHrPrice;
	public Sprite big_sizePricing;
	public Sprite big_studentPricing;
	public Sprite big_firstDegreePD;
	public Sprite big_secondDegreePD;
	public Sprite big_thirdDegreePD;
	
	//Action Card Disabled's Sprite
    public Sprite ActionCardDisabled;
	
	//Disabled Action Sprites
	public Sprite hireDisabled;
	/// <summary>
	/// Greyed variants returned by getDisabledSprite. This block has no counterpart for doNothing,
	/// so getDisabledSprite hands back the regular doNothing sprite for "Do Nothing".
	/// </summary>
	public Sprite expandStoreDisabled;
	public Sprite openNewStoreDisabled;
	public Sprite fireDisabled;
	public Sprite researchDisabled;
	public Sprite buzzerSelfServedTechDisabled;
	public Sprite automatedInstantCoffeeMachineDisabled;
	public Sprite patentedTaurineInfusedCoffeeBeansDisabled;
	public Sprite promoteDisabled;
	public Sprite priceReductionDisabled;
	public Sprite tvAdsDisabled;
	public Sprite negotiateDisabled;
	public Sprite reduceCostOfCoffeeBeans1Disabled;
	public Sprite reduceCostOfCoffeeBeans2Disabled;
	public Sprite reduceCostOfCoffeeBeans3Disabled;
	public Sprite signExclusiveCoffeeBeansSupplyDisabled;
	public Sprite surveyOnPopulationDemographicDisabled;
	public Sprite surveyOnConsumptionBehaviourDisabled;
	public Sprite surveyOnCustomerStatisticsDisabled;
	public Sprite surveyDisabled;
	public Sprite surveyOnlineDisabled;
	public Sprite surveyOutsourceDisabled;
	public Sprite decreasePriceInResidentialDistrictDisabled;
	public Sprite increasePriceInFinancialDistrictDisabled;
	public Sprite priceHagglingDisabled;
	public Sprite aunctioningOfLimitedEditionCoffeeDisabled;
	public Sprite bulkPurchaseDisabled;
	public Sprite buy1Get1FreeDisabled;
	public Sprite LoyaltyCardProgramDisabled;
	public Sprite onlineEcommerceDisabled;
	public Sprite peakAndOffPeakHrPriceDisabled;
	public Sprite sizePricingDisabled;
	public Sprite studentPricingDisabled;
	public Sprite firstDegreePDDisabled;
	public Sprite secondDegreePDDisabled;
	public Sprite thirdDegreePDDisabled;
	
	/// <summary>
	/// Static access point with no fallback lookup: it stays null until Initialize assigns it, so
	/// reading it earlier gives null.
	/// </summary>
	public static ActionSpriteCache selfRef
    {
        get{ return _selfRef; }
    }
	
	/// <summary>
	/// Registers this component as selfRef. Once Toolbox.Instance.completedInitialize is true the
	/// call returns without doing anything, so a later instance cannot replace the registered one;
	/// before that point, the last instance to call Initialize wins.
	/// </summary>
	public void Initialize()
	{
		if(Toolbox.Instance.completedInitialize)
			return;
			
		_selfRef = this;
	}
	
	//Return the disabled BG Sprite
    public Sprite getDisabledResourceBGSprite()
    {
        // Returns the one disabled card background no matter which action is disabled; the
        // per-action greyed icon comes from getDisabledSprite instead.
        return ActionCardDisabled;
    }

    //Returns Disabled Sprite with a given Name
    public Sprite getDisabledSprite(string actionName)
    {
        // Starts as null so an unmatched name falls through and returns null. actionName must not
        // be null, since Equals is called on it. Example: "Hire" returns hireDisabled, while
        // "Fire", "Aunctioning of Limited Edition Coffee" and the three "Survey on ..." names are
        // matched only to assign null, the same result as an unknown name.
        Sprite sprite = null;

        //Compare name with given and give appropriate sprite.
        if (actionName.Equals("Do Nothing"))
            sprite = doNothing;
        else if (actionName.Equals("Hire"))
            sprite = hireDisabled;
        else if (actionName.Equals("Expand Store"))
            sprite = expandStoreDisabled;
        else if (actionName.Equals("Open New Store"))
            sprite = openNewStoreDisabled;
        else if (actionName.Equals("Fire"))
            sprite = null;
        else if (actionName.Equals ("Research"))
            sprite = researchDisabled;
        else if (actionName.Equals("Buzzer Self Served Tech"))
            sprite = buzzerSelfServedTechDisabled;
        else if (actionName.Equals("Automated Instant Coffee Machine"))
            sprite = automatedInstantCoffeeMachineDisabled;
        else if (actionName.Equals("Patented Taurine Infused Coffee Beans"))
            sprite = patentedTaurineInfusedCoffeeBeansDisabled;
        else if (actionName.Equals("Flyers"))
            sprite = promoteDisabled;
        else if (actionName.Equals("Price Reduction"))
            sprite = priceReductionDisabled;
        else if (actionName.Equals("TV Ads"))
            sprite = tvAdsDisabled;
        else if (actionName.Equals("Negotiate"))
            sprite = negotiateDisabled;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 1"))
            sprite = reduceCostOfCoffeeBeans1Disabled;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 2"))
            sprite = reduceCostOfCoffeeBeans2Disabled;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 3"))
            sprite = reduceCostOfCoffeeBeans3Disabled;
        else if (actionName.Equals("Sign Exclusive Coffee Beans Supply"))
            sprite = signExclusiveCoffeeBeansSupplyDisabled;
        //not actually in use. Since they are replaced with the identifier version of themself.
        //The description is same but the action ID is now different.
        else if (actionName.Equals("Survey on Population Demographic"))
            sprite = null;
        else if (actionName.Equals("Survey on Consumption Behavior"))
            sprite = null;
        else if (actionName.Equals("Survey on Customer Statistics"))
            sprite = null;
        else if (actionName.Equals("Survey"))
            sprite = surveyDisabled;
        else if (actionName.Equals("Online"))
            sprite = surveyOnlineDisabled;
        else if (actionName.Equals("Outsource"))
            sprite = surveyOutsourceDisabled;
        else if (actionName.Equals("Decrease Price in Residential Dist"))
            sprite = decreasePriceInResidentialDistrictDisabled;
        else if (actionName.Equals("Increase Price in Finance Dist"))
            sprite = increasePriceInFinancialDistrictDisabled;
        else if (actionName.Equals("Price Haggling"))
            sprite = priceHagglingDisabled;
        else if (actionName.Equals("Aunctioning of Limited Edition Coffee"))
            sprite = null;
        else if (actionName.Equals("Bulk Purchase Card"))
            sprite = bulkPurchaseDisabled;
        else if (actionName.Equals("Buy 2 Get 1 Free"))
            sprite = buy1Get1FreeDisabled;
        else if (actionName.Equals("Loyalty Card Program"))
            sprite = LoyaltyCardProgramDisabled;
        else if (actionName.Equals("Online E-Commerce"))
            sprite = onlineEcommerceDisabled;
        else if (actionName.Equals("Peak and Off-Peak Hour Price"))
            sprite = peakAndOffPeakHrPriceDisabled;
        else if (actionName.Equals("Size Pricing"))
            sprite = sizePricingDisabled;
        else if (actionName.Equals("Student Pricing"))
            sprite = studentPricingDisabled;
        else if (actionName.Equals("1st Degree"))
            sprite = firstDegreePDDisabled;
        else if (actionName.Equals("2nd Degree"))
            sprite = secondDegreePDDisabled;
        else if (actionName.Equals("3rd Degree"))
            sprite = thirdDegreePDDisabled;
		
        // The comparison is exact and case-sensitive, so "hire" or "Hire " with a trailing space
        // matches nothing and null comes back.
        return sprite;

    }

    //Return Sprite with a given name
    public Sprite getSprite(string actionName)
    {
        // Same name chain as getDisabledSprite but picking the small enabled sprites. "Online"
        // returns surveyOnline and "Online E-Commerce" returns onlineEcommerce, since whole
        // strings are compared and the shorter name never matches as a prefix.
        Sprite sprite = null;

        //Compare name with given and give appropriate sprite.
        if (actionName.Equals("Do Nothing"))
            sprite = doNothing;
        else if (actionName.Equals("Hire"))
            sprite = hire;
        else if (actionName.Equals("Expand Store"))
            sprite = expandStore;
        else if (actionName.Equals("Open New Store"))
            sprite = openNewStore;
        else if (actionName.Equals("Fire"))
            sprite = null;
        else if (actionName.Equals("Research"))
            sprite = research;
        else if (actionName.Equals("Buzzer Self Served Tech"))
            sprite = buzzerSelfServedTech;
        else if (actionName.Equals("Automated Instant Coffee Machine"))
            sprite = automatedInstantCoffeeMachine;
        else if (actionName.Equals("Patented Taurine Infused Coffee Beans"))
            sprite = patentedTaurineInfusedCoffeeBeans;
        else if (actionName.Equals("Flyers"))
            sprite = promote;
        else if (actionName.Equals("Price Reduction"))
            sprite = priceReduction;
        else if (actionName.Equals("TV Ads"))
            sprite = tvAds;
        else if (actionName.Equals("Negotiate"))
            sprite = negotiate;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 1"))
            sprite = reduceCostOfCoffeeBeans1;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 2"))
            sprite = reduceCostOfCoffeeBeans2;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 3"))
            sprite = reduceCostOfCoffeeBeans3;
        else if (actionName.Equals("Sign Exclusive Coffee Beans Supply"))
            sprite = signExclusiveCoffeeBeansSupply;
        //not actually in use. Since they are replaced with the identifier version of themself.
        //The description is same but the action ID is now different.
        else if (actionName.Equals("Survey on Population Demographic"))
            sprite = null;
        else if (actionName.Equals("Survey on Consumption Behavior"))
            sprite = null;
        else if (actionName.Equals("Survey on Customer Statistics"))
            sprite = null;
        else if (actionName.Equals("Survey"))
            sprite = survey;
        else if (actionName.Equals("Online"))
            sprite = surveyOnline;
        else if (actionName.Equals("Outsource"))
            sprite = surveyOutsource;
        else if (actionName.Equals("Decrease Price in Residential Dist"))
            sprite = decreasePriceInResidentialDistrict;
        else if (actionName.Equals("Increase Price in Finance Dist"))
            sprite = increasePriceInFinancialDistrict;
        else if (actionName.Equals("Price Haggling"))
            sprite = priceHaggling;
        else if (actionName.Equals("Aunctioning of Limited Edition Coffee"))
            sprite = null;
        else if (actionName.Equals("Bulk Purchase Card"))
            sprite = bulkPurchase;
        else if (actionName.Equals("Buy 2 Get 1 Free"))
            sprite = buy1Get1Free;
        else if (actionName.Equals("Loyalty Card Program"))
            sprite = LoyaltyCardProgram;
        else if (actionName.Equals("Online E-Commerce"))
            sprite = onlineEcommerce;
        else if (actionName.Equals("Peak and Off-Peak Hour Price"))
            sprite = peakAndOffPeakHrPrice;
        else if (actionName.Equals("Size Pricing"))
            sprite = sizePricing;
        else if (actionName.Equals("Student Pricing"))
            sprite = studentPricing;
        else if (actionName.Equals("1st Degree"))
            sprite = firstDegreePD;
        else if (actionName.Equals("2nd Degree"))
            sprite = secondDegreePD;
        else if (actionName.Equals("3rd Degree"))
            sprite = thirdDegreePD;
		
        // A null here can also come from a field left unassigned in the Inspector, which a caller
        // cannot tell apart from an unknown name.
        return sprite;
    }

    //Same as getSprite but returns big images instead of small ones.
    public Sprite getBigSprite(string actionName)
    {
        // Mirrors getSprite name for name but returns the big_ fields. A new action needs a branch
        // with the same string here, in getSprite and in getDisabledSprite, or one of its variants
        // comes back null.
        Sprite sprite = null;

        //Compare name with given and give appropriate sprite.
        if (actionName.Equals("Do Nothing"))
            sprite = big_doNothing;
        else if (actionName.Equals("Hire"))
            sprite = big_hire;
        else if (actionName.Equals("Expand Store"))
            sprite = big_expandStore;
        else if (actionName.Equals("Open New Store"))
            sprite = big_openNewStore;
        else if (actionName.Equals("Fire"))
            sprite = null;
        else if (actionName.Equals("Research"))
            sprite = big_research;
        else if (actionName.Equals("Buzzer Self Served Tech"))
            sprite = big_buzzerSelfServedTech;
        else if (actionName.Equals("Automated Instant Coffee Machine"))
            sprite = big_automatedInstantCoffeeMachine;
        else if (actionName.Equals("Patented Taurine Infused Coffee Beans"))
            sprite = big_patentedTaurineInfusedCoffeeBeans;
        else if (actionName.Equals("Flyers"))
            sprite = big_promote;
        else if (actionName.Equals("Price Reduction"))
            sprite = big_priceReduction;
        else if (actionName.Equals("TV Ads"))
            sprite = big_tvAds;
        else if (actionName.Equals("Negotiate"))
            sprite = big_negotiate;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 1"))
            sprite = big_reduceCostOfCoffeeBeans1;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 2"))
            sprite = big_reduceCostOfCoffeeBeans2;
        else if (actionName.Equals("Reduce Cost Of Coffee Beans 3"))
            sprite = big_reduceCostOfCoffeeBeans3;
        else if (actionName.Equals("Sign Exclusive Coffee Beans Supply"))
            sprite = big_signExclusiveCoffeeBeansSupply;
        //not actually in use. Since they are replaced with the identifier version of themself.
        //The description is same but the action ID is now different.
        else if (actionName.Equals("Survey on Population Demographic"))
            sprite = null;
        else if (actionName.Equals("Survey on Consumption Behavior"))
            sprite = null;
        else if (actionName.Equals("Survey on Customer Statistics"))
            sprite = null;
        else if (actionName.Equals("Survey"))
            sprite = big_survey;
        else if (actionName.Equals("Online"))
            sprite = big_surveyOnline;
        else if (actionName.Equals("Outsource"))
            sprite = big_surveyOutsource;
        else if (actionName.Equals("Decrease Price in Residential Dist"))
            sprite = big_decreasePriceInResidentialDistrict;
        else if (actionName.Equals("Increase Price in Finance Dist"))
            sprite = big_increasePriceInFinancialDistrict;
        else if (actionName.Equals("Price Haggling"))
            sprite = big_priceHaggling;
        else if (actionName.Equals("Aunctioning of Limited Edition Coffee"))
            sprite = null;
        else if (actionName.Equals("Bulk Purchase Card"))
            sprite = big_bulkPurchase;
        else if (actionName.Equals("Buy 2 Get 1 Free"))
            sprite = big_buy1Get1Free;
        else if (actionName.Equals("Loyalty Card Program"))
            sprite = big_LoyaltyCardProgram;
        else if (actionName.Equals("Online E-Commerce"))
            sprite = big_onlineEcommerce;
        else if (actionName.Equals("Peak and Off-Peak Hour Price"))
            sprite = big_peakAndOffPeakHrPrice;
        else if (actionName.Equals("Size Pricing"))
            sprite = big_sizePricing;
        else if (actionName.Equals("Student Pricing"))
            sprite = big_studentPricing;
        else if (actionName.Equals("1st Degree"))
            sprite = big_firstDegreePD;
        else if (actionName.Equals("2nd Degree"))
            sprite = big_secondDegreePD;
        else if (actionName.Equals("3rd Degree"))
            sprite = big_thirdDegreePD;

        // Each call is a linear run of string comparisons, so a late name such as "3rd Degree"
        // passes through every earlier test first; the cost grows with the list.
        return sprite;
    }
}
