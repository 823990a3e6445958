/*
 * Parses the gamedata text asset as JSON into a static JObject returned by getGameData; Initialize
 * parses only before Toolbox completes initialization, _Initialize always.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class DatasheetManager : MonoBehaviour
{
	public TextAsset gamedata;
	private static JObject parsedGameData;
	public DatasheetManager()
	{
	}
	public static JObject getGameData()
	{
		return parsedGameData;
	}
	private void init()
	{
		parsedGameData = JObject.Parse(gamedata.ToString());
	}
	public void Initialize()
	{
		if (Toolbox.Instance.completedInitialize)
		{
			return;
		}
		init();
	}
	public void _Initialize()
	{
		init();
	}
}
