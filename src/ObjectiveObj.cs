using UnityEngine;

using Newtonsoft.Json.Linq;

//Util class to hold the objective attributes / values, stored as a JObject from json reading , see ObjectiveManager.cs
public class ObjectiveObj {

    public string _id;
    public string _objectiveName;
    public string _desc;

    /// <summary>
    /// 1 means unlocked; any other value is treated as locked.
    /// </summary>
    public int _unlocked = 0;//default is locked

    /// <summary>
    /// id, objectiveName and desc must all be in the JSON item, since a missing key fails on
    /// ToString.
    /// </summary>
    public ObjectiveObj( JObject item)
    {
        _id = item["id"].ToString();
        _objectiveName = item["objectiveName"].ToString();
        _desc = item["desc"].ToString();
    }

}
