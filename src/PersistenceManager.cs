/*
 * Instance stays null until Initialize, an instance method, assigns it a newly constructed
 * PersistenceManager.
 */
using UnityEngine;

public class PersistenceManager {
    #region Fields

    private readonly string _keyUser;
    private readonly string _keyTurnNum;
    private static PersistenceManager _Instance;
    public static PersistenceManager Instance { get { return _Instance; } }

    #endregion Fields

    #region Functional

    void Initialize() {
        _Instance = new PersistenceManager();
    }

    void storeData() {

    }
}
#endregion Functional
