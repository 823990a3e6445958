using System.Collections.Generic;
using Newtonsoft.Json.Linq;

/// <summary>
/// One achievement, read from a row of "Achievement Data". Its condition is a rule string in the
/// form the action cards use, "Func:p1,p2#Func:p1": at the end of each turn in which every part
/// holds, count goes down by one, and the achievement is done when count reaches 0.
/// </summary>
public class AchievementObj {
	public enum AchieveStat {na, reduceCount, reduceAndComplete, complete}

	public string id, desc, longDesc, hint, reward;
	public string condition;
	public int maxCount;
	// What is still to do: the panel shows maxCount - count.
	public int count;
	public AchieveStat achieveStatus = AchieveStat.na;
	// "Default" alone shows it from the start; otherwise the completion of any of these ids does.
	public List<string> revealedByIdList;

	private bool _isAdded;
	public bool isAdded { get { return _isAdded; } }

	public AchievementObj(JObject row) {
		id = row["id"].ToString();
		desc = row["desc"].ToString();
		longDesc = row["longDesc"].ToString();
		hint = row["hint"].ToString();
		reward = row["reward"].ToString();
		maxCount = int.Parse(row["maxCount"].ToString());
		count = maxCount;
		revealedByIdList = new List<string>(row["revealedBy"].ToString().Split(','));
		condition = row["condition"].ToString();
	}

	public void setIsAdded(bool added) {
		_isAdded = added;
	}

	/// <summary>
	/// Checks the condition once for this turn. A completed achievement stays complete.
	/// </summary>
	public AchieveStat processAchievement() {
		if (achieveStatus == AchieveStat.complete) {
			return achieveStatus;
		}
		achieveStatus = AchieveStat.na;
		foreach (string conditionPart in condition.Split('#')) {
			string[] parts = conditionPart.Split(':');
			if (!holds(parts[0], parts.Length > 1 ? parts[1].Split(',') : new string[0])) {
				return achieveStatus;
			}
		}
		count--;
		achieveStatus = count > 0 ? AchieveStat.reduceCount : AchieveStat.reduceAndComplete;
		return achieveStatus;
	}

	/// <summary>
	/// The parts a condition can have. An unknown name never holds.
	/// </summary>
	private bool holds(string func, string[] args) {
		SimVar sim = SimManager.selfRef.var;
		switch (func) {
			case "ActionCount": return ActionsManager.selfRef.var._cardUseCount[args[0]] >= int.Parse(args[1]);
			case "Money": return sim._money >= long.Parse(args[0]);
			case "Stores": return sim._store >= int.Parse(args[0]);
			case "MarketShare": return sim.getMarketSharePercentage >= int.Parse(args[0]);
			case "ReachedTurn": return sim._turnNum >= int.Parse(args[0]);
		}
		return false;
	}

	public void finishAchievement() {
		achieveStatus = AchieveStat.complete;
	}

	public bool checkIfRevealed() {
		if (achieveStatus == AchieveStat.complete) {
			return false;
		}
		return revealedByIdList.Exists(AchievementManager.selfRef.var._completedList.Contains);
	}
}
