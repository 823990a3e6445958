/*
 * panToward stores a target position and restarts the timer that Update advances while isPanning
 * is set.
 */
using UnityEngine;

public class CameraPanning : MonoBehaviour {

    
    Vector3 targetPos;
    public float panDuration = 0.5f;
    bool isPanning;
    float elapsed = 0f;

	void Start () {
	
	}

    public void panToward(Transform transform)
    {
        elapsed = 0f;
        targetPos = transform.position;
    }

    void Update()
    {
        if (isPanning)
        {
            elapsed += Time.deltaTime;
            // Vector3.Lerp clamps t to 0..1, so once elapsed passes one second the result equals
            // targetPos.
            Vector3 newCameraPos = Vector3.Lerp(this.transform.position, targetPos,  elapsed);
        }
    }
}
