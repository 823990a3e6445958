/*
 * Keeps a fixed pool of car objects with a smaller set of them driving at once. Awake fills the
 * pool with inactive cars made from random prefabs under CAR_POOL. Start caches the tagged path
 * nodes, picks out the spawn points and activates the first cars at random path nodes. When a car
 * reports reaching a despawn or store point, it goes back into the pool and a random pooled car is
 * activated at a random spawn node, so the number of active cars stays the same.
 */
using System.Collections.Generic;
using UnityEngine;

public class CarManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake to this instance and its GameObject, so other scripts reach the manager without
    /// a lookup.
    /// </summary>
    public static GameObject selfRefObj;
    public static CarManager _selfRef;
    public static CarManager selfRef { get { return _selfRef; } }

    public GameObject CAR_POOL;
    public GameObject CAR_PARENT;
    /// <summary>
    /// Number of cars created in Awake; the starting active count is capped to it.
    /// </summary>
    public int carPoolSize = 50;

    private int carActiveSize;
    public GameObject[] CAR_PREFABS;
    /// <summary>
    /// Cars currently active under CAR_PARENT, all path nodes tagged for cars, and the subset
    /// flagged as spawn points; the node lists are filled in Start.
    /// </summary>
    private List<GameObject> carList,
        pathNodeList,
        spawnNodes;

    public GameObject[] STORE_LIST_OBJ;
    /// <summary>
    /// Static copy of STORE_LIST_OBJ set in Awake, readable without an instance reference.
    /// </summary>
    public static GameObject[] storeListObj;
    public static float goToStoreChanceMultiplier = .5f;

    public void carReachDespawnPoint(GameObject car) {
        despawnCar(car);
        spawnCar();
    }

    /// <summary>
    /// Handled the same way as a despawn point: the car leaves and another is spawned.
    /// </summary>
    public void carReachStorePoint(GameObject car) {
        despawnCar(car);
        spawnCar();
    }

    /// <summary>
    /// Returning the car to CAR_POOL makes it a candidate for the next getRandomCarFromPool call,
    /// so the car just despawned may be picked again at once.
    /// </summary>
    void despawnCar(GameObject car) {
        carList.Remove(car);
        car.transform.SetParent(CAR_POOL.transform);
        car.SetActive(false);
        return;
    }

    void spawnCar() {
        GameObject car = getRandomCarFromPool();
        // Null only when CAR_POOL has no children, that is when every pooled car is already
        // active.
        if(car == null) { return; }
        car.transform.SetParent(CAR_PARENT.transform);
        car.SetActive(true);
        car.transform.GetComponentInChildren<CarObj>().initTarget(getRandSpawnNode());
        carList.Add(car);
    }

    GameObject getRandomCarFromPool() {
        if(CAR_POOL.transform.childCount == 0) { return null; }
        // Unity's integer Random.Range excludes its upper bound, so the index is always a valid
        // child.
        int index = Random.Range(0, CAR_POOL.transform.childCount);
        GameObject car = CAR_POOL.transform.GetChild(index).gameObject;
        return car;
    }

    void Awake() {
        selfRefObj = this.gameObject;
        _selfRef = this;
        carList = new List<GameObject>();

        for(int i = 0; i < carPoolSize; i++) {
            GameObject car = Instantiate(getRandCarPrefab());
            car.transform.position = CAR_POOL.transform.position;
            car.transform.SetParent(CAR_POOL.transform);
            car.SetActive(false);
        }

        storeListObj = STORE_LIST_OBJ; //MUST BE BEFORE CARS ARE INITIALIZED

        // Ten cars drive at start, or the whole pool when carPoolSize is smaller.
        carActiveSize = 10;
        if(carActiveSize > carPoolSize) {
            carActiveSize = carPoolSize;
        }
    }

    // Use this for initialization
    void Start() {
        //cache path nodes
        pathNodeList = new List<GameObject>(GameObject.FindGameObjectsWithTag("PathNodesCar"));
        // Only nodes whose PathNode has IS_SPAWN_POINT set are used for later spawns; the first
        // cars are placed on any path node.
        spawnNodes = new List<GameObject>();
        for(int i = 0; i < pathNodeList.Count; i++) {
            if(pathNodeList[i].GetComponent<PathNode>().IS_SPAWN_POINT) {
                spawnNodes.Add(pathNodeList[i]);
            }
        }
        initCars();
    }

    void initCars() {
        // Cars are collected first and reparented afterwards because moving a child out of
        // CAR_POOL shifts the remaining child indices; reparenting inside the first loop would
        // make GetChild(i) skip every other car.
        List<GameObject> tempCarList = new List<GameObject>();
        for(int i = 0; i < carActiveSize; i++) {
            GameObject car = CAR_POOL.transform.GetChild(i).gameObject;
            tempCarList.Add(car);
        }

        for(int i = 0; i < tempCarList.Count; i++) {
            GameObject car = tempCarList[i];
            car.transform.SetParent(CAR_PARENT.transform);
            car.SetActive(true);
            car.transform.GetComponentInChildren<CarObj>().initTarget(getRandPathNode());
            carList.Add(car);
        }
        tempCarList.Clear();
    }

    GameObject getRandPathNode() {
        int index = Random.Range(0, pathNodeList.Count);
        return pathNodeList[index];
    }

    GameObject getRandCarPrefab() {
        int index = Random.Range(0, CAR_PREFABS.Length);
        return CAR_PREFABS[index];
    }

    GameObject getRandSpawnNode() {
        int index = Random.Range(0, spawnNodes.Count);
        return spawnNodes[index];
    }
}
