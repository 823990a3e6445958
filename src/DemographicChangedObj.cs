using System.Collections.Generic;
using UnityEngine;

//_effectName is the id for that effect (e.g. Promote)

//Store the changes to DemographicObj instance such as what value is the effect going to effect and by how much, the default value before changed etc
public class DemographicChangedObj {
	//identifier (attacker and defender their are the same thing)
	public string _effectName;
	//duration of effect (in turn, 0 means all the time apply this effect)
	public int _duration;

	//the serialNum, ageGroup, district and time which determines which DemographicObj object to change
	public int _serialNum;
	public string _ageGroup, _district, _time;

	//Demographic's original value
	public int _orgLoyalty, _orgCustomers, _orgPopulation, _orgPrice;
	//What value should the DemographicObj be changed to. i.e. Original value + changes
	public int _changedLoyalty, _changedCustomers, _changedPopulation, _changedPrice;
	//Changes to value caused by _effectName
	public int _deltaLoyalty, _deltaCustomers, _deltaPopulation, _deltaPrice;
	//Present value, (put it here for debugging purpose)
	public int _currentLoyalty, _currentCustomers, _currentPopulation, _currentPrice;

	//the same as the ones above. So that it could change each happiness in _demographicHapp List<int> in CharacteristicControlMonoBehavior if it is about happiness
	public bool _forHappiness;
	public int _orgHappiness, _changedHappiness, _deltaHappiness, _currentHappiness;

	//Setting the the unchanged demographic value
	public DemographicChangedObj(DemographicObj demo){
		_serialNum = demo.serialNum;
		_ageGroup = demo.ageGroup;
		_district = demo.district;
		_time = demo.time;
		_orgLoyalty = demo.loyalty;
		_orgCustomers = demo.customers;
		_orgPopulation = demo.population;
		_orgPrice = demo.price;
	}

	//the same as the one above except it is used when the effect effect happiness instead of demographic
	public DemographicChangedObj(int happy){
		_forHappiness = true;
		_orgHappiness = happy;
	}

	//Setting the value of loyalty, customers population and price.
	public void setChanged(DemographicObj demo){
		_changedLoyalty = demo.loyalty;
		_changedCustomers = demo.customers;
		_changedPopulation = demo.population;
		_changedPrice = demo.price;

	}

	//the same as the one above except it is used when the effect effect happiness instead of demographic
	public void setChanged(int happy){
		_changedHappiness = happy;
	}

	/// <summary>
	/// Call after setChanged. The delta is original minus changed: for example, a loyalty of 50
	/// changed to 60 gives -10.
	/// </summary>
	public void setDelta(){
		_deltaLoyalty = _orgLoyalty - _changedLoyalty;
		_deltaCustomers = _orgCustomers - _changedCustomers;
		_deltaPopulation = _orgPopulation - _changedPopulation;
		_deltaPrice = _orgPrice - _changedPrice;
	}

	/// <summary>
	/// The argument is not used. The delta comes only from the stored original and changed
	/// happiness.
	/// </summary>
	public void setDelta(int happy){
		_deltaHappiness = _orgHappiness - _changedHappiness;
	}

	public void setCurrent(DemographicObj demo){
		_currentLoyalty = demo.loyalty;
		_currentCustomers = demo.customers;
		_currentPopulation = demo.population;
		_currentPrice = demo.price;
	}

	public void setCurrent(int happy){
		_currentHappiness = happy;
	}

	//Remove the effect of the demographic change based on the change in value (i.e. how much difference was there)
	public void removeEffect(ref DemographicObj demo){
		demo.loyalty = demo.loyalty + _deltaLoyalty;
		demo.customers = demo.customers + _deltaCustomers;
		demo.population = demo.population + _deltaPopulation;
		demo.price = demo.price + _deltaPrice;
	}

	//same as above but for happiness
	public void removeEffect(ref int happy){
		happy = happy + _deltaHappiness;
	}
}
