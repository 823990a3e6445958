using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// Parses the bundled JSON once into a static JObject that getGameData returns.
/// </summary>
public class DatasheetManager : MonoBehaviour
{
	public TextAsset gamedata;
	private static JObject jobj;
	public DatasheetManager()
	{
	}
	public static JObject getGameData()
	{
		return jobj;
	}
	private void init()
	{
		JObject value = JObject.Parse(gamedata.ToString());
		DatasheetManager.jobj = value;
	}
	public void Initialize()
	{
		if (Toolbox.Instance.completedInitialize)
		{
			return;
		}
		init();
	}
	/// <summary>
	/// Re-parses even after initialization has completed, unlike Initialize.
	/// </summary>
	public void _Initialize()
	{
		init();
	}
}
