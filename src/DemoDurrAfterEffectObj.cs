/// <summary>
/// Records one pending effect so that it can be reverted later. It is either a demographic change
/// selected by age, district and time, or a happiness change when _forHappiness is true.
/// </summary>
public class DemoDurrAfterEffectObj {
	//for demographic change
	public string _age, _dist, _time, _catToChange;
	public int _value;
    public string _effectname;

	//for happiness change
	public bool _forHappiness;
	public int _happiness;

	//for demographic's change
	public DemoDurrAfterEffectObj(string age, string dist, string time, string cat, int value,string effname){
		_age = age;
		_dist = dist;
		_time = time;
		_catToChange = cat;
		_value = value;
        _effectname = effname;
	}

	//for happiness's change
	public DemoDurrAfterEffectObj(int value, string effname){
		_forHappiness = true;
		_happiness = value;
        _effectname = effname;
	}
}
