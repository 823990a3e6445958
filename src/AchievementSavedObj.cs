/// <summary>
/// The saved state of one achievement; the fields are public so JsonConvert stores them.
/// </summary>
public class AchievementSavedObj {
	public string id;
	public int count;
	public AchievementObj.AchieveStat achieveStatus;
	public bool isAdded;

	public string getId() {
		return id;
	}

	public void saveData(AchievementObj obj) {
		id = obj.id;
		count = obj.count;
		achieveStatus = obj.achieveStatus;
		isAdded = obj.isAdded;
	}

	public void loadData(ref AchievementObj obj) {
		obj.count = count;
		obj.achieveStatus = achieveStatus;
		obj.setIsAdded(isAdded);
	}
}
