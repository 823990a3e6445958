using UnityEngine;

public class SpriteSorter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    [ContextMenu("SortDrawOrderByY")]
    void SortDrawOrderByY()
    {                               
        // A higher y draws further behind. For example, y = 1.5 gives an order of -150.
        GetComponent<SpriteRenderer>().sortingOrder = (int)-(transform.position.y*100);
    }

}
