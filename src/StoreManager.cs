/*
 * Manages the store GameObjects. Initialize sets the singleton, creates the store list, starts
 * each store that is already active, and then sets up names, models and particles for the current
 * stage. openNewStore appends a store and copies the shared per-store labour, demand and supply
 * figures from SimManager into every listed store. reOpenStoresOnLoadGame activates inactive
 * stores to make up the gap between the saved count and the list size. saveData and loadData
 * persist only the main store's level in PlayerPrefs, and Initialize must run before any method
 * that reads the list.
 */
using System.Collections.Generic;
using UnityEngine;
				
public class StoreManager : MonoBehaviour
{
	
    private static StoreManager _selfRef;

    public GameObject[] STORES;
    public GameObject[] STAGE2_ADDITIONAL_STORES;
    public GameObject[] COMPETITOR_STORES;

    public CafeNameObj[] CAFE_NAME_OBJS;

    public ParticleSystem[] CAFE_EDGE_PARTICLES;
    /// <summary>
    /// Holds stores added through openNewStore; it is created in Initialize, so getStore and
    /// getStoreCount need Initialize to have run.
    /// </summary>
    private List<StoreObj> _storeList;

    public static StoreManager selfRef
    {
        get { return _selfRef; }
    }

    public StoreObj getStore(int index)
    {
        return _storeList[index];
    }
    public int getStoreCount()
    {
        return _storeList.Count;
    }

    public void setCafeName(int cafeIndex, string cafeName)
    {
        CAFE_NAME_OBJS[cafeIndex].CAFE_NAME_TEXT_MESH.text = cafeName;
    }
    /// <summary>
    /// Returns the first entry of STORES, in array order, whose GameObject is inactive, or null
    /// when all are active.
    /// </summary>
    public GameObject getNextUnopenStore()
    {
        for (int i = 0; i < STORES.Length; i++)
        {
            if (!STORES[i].activeSelf)//if false
            {
                return STORES[i];
            }
        }
        return null;
    }

    public void openNewStore(StoreObj store)
    {
        _storeList.Add(store);
        calculateStoreValues();
    }
    public void reOpenStoresOnLoadGame()
    {
        int savedStoreCount = SimManager.selfRef.var._store;
        // Example: a saved count of 3 with 1 listed store reopens 2. A zero or negative difference
        // reopens none, and the loop reopens fewer when getNextUnopenStore returns null.
        int numStoresReopen = savedStoreCount - _storeList.Count;
        for (int i = 0; i < numStoresReopen; i++)
        {
            GameObject store = selfRef.getNextUnopenStore();
            if (store != null)
            {
                store.SetActive(true);
                store.GetComponent<StoreObj>().startUp();

            }
        }
    }
    //needs to be called whenever the individual stores need relculate their values
    public void calculateStoreValues()
    {
        if (_storeList.Count > 0)
        {
            for (int i = 0; i < _storeList.Count; i++)
            {
                // Every listed store gets the same individual figures; nothing is split or scaled
                // per store here.
                _storeList[i]._labor = SimManager.selfRef.var._individualLabour;
                _storeList[i]._maxLabor = SimManager.selfRef.var._individualMaxLabour;
                _storeList[i]._demand = SimManager.selfRef.var._individualDemand;
                _storeList[i]._supply = SimManager.selfRef.var._individualSupplyOutput;
            }
        }
        
    }

    public void saveData()
    {
        // Only the level of STORES[0] is saved; the other stores' levels are not written here.
        int lvl = STORES[0].GetComponent<StoreObj>().storeLvl;
        PlayerPrefs.SetInt(PrefConst._mainStoreLvlPref, lvl);
    }
    public void loadData()
    {
        // A level never saved counts as 1, as in StoreObj.Awake.
        int lvl = PlayerPrefs.GetInt(PrefConst._mainStoreLvlPref, 1);
        StoreObj store = STORES[0].GetComponent<StoreObj>();
        STORES[0].GetComponent<StoreObj>().storeLvl = lvl;

        // Exactly one of the level models 1 to 3 stays active; a saved level outside 1 to 3 hides
        // all three.
        for (int i = 1; i <= 3; i++)
        {
            if (lvl == i)
            {
                store.getLvlCafe(i).SetActive(true);
            }
            else
            {
                store.getLvlCafe(i).SetActive(false);
            }
        }

    }
    public void Initialize()
    {
        // Once Toolbox reports initialization done, a later call leaves the singleton and list
        // untouched.
        if (Toolbox.Instance.completedInitialize) { return; }

        _selfRef = this;
        _storeList = new List<StoreObj>();

        for(int i=0;i<STORES.Length;i++)
        {
            if (STORES[i].activeSelf)
            {
                // Only stores already active in the scene are started here; inactive ones wait for
                // stage 2 or reOpenStoresOnLoadGame.
                STORES[i].GetComponent<StoreObj>().startUp();
            }
        }
        if (OptionManager.stage == 1)
        {

        // Index 0 keeps its name, and name object i takes competitor key i - 1, so the key list
        // needs at least CAFE_NAME_OBJS.Length - 1 entries.
        for (int i = 1; i < CAFE_NAME_OBJS.Length; i++)
        {
                setCafeName(i, SimManager.selfRef.var._competitorsKey[i - 1]);
            }

        }
        if(OptionManager.stage == 2)
        {
            // In stage 2 the main store's first child is hidden and its last child is shown.
            STORES[0].transform.GetChild(0).gameObject.SetActive(false);
            STORES[0].transform.GetChild(STORES[0].transform.childCount - 1).gameObject.SetActive(true);

            //set stores to true once available
            foreach (GameObject store in STORES)
            {
                // Stores that were already active were started above, so only the inactive ones
                // are activated and started here, which avoids a second startUp.
                if (!store.activeSelf)
                {
                    store.SetActive(true);
                    store.GetComponent<StoreObj>().startUp();
                }
            }

            foreach (GameObject store in STAGE2_ADDITIONAL_STORES)
            {
                store.SetActive(true);
            }
            foreach (GameObject store in COMPETITOR_STORES)
            {
                store.SetActive(false);
            }

            ParticleSystem firstEdgeParticles = CAFE_EDGE_PARTICLES[0];
            for (int i = 1; i < CAFE_EDGE_PARTICLES.Length; i++)
            {
                // Each edge particle after the first takes the first one's material, a white start
                // colour at alpha 60 of 255, and no colour change over its lifetime.
                CAFE_EDGE_PARTICLES[i].GetComponent<Renderer>().material = firstEdgeParticles.GetComponent<Renderer>().material;

                CAFE_EDGE_PARTICLES[i].startColor = new Color32(255, 255, 255, 60);

                var colorOverLifetime = CAFE_EDGE_PARTICLES[i].colorOverLifetime;
                colorOverLifetime.enabled = false;
            }

            for (int i = 0; i < CAFE_NAME_OBJS.Length; i++)
            {
                CAFE_NAME_OBJS[i].gameObject.SetActive(false);
            }
        }
    }
}
