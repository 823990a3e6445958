using UnityEngine;

public class CoinObj : MonoBehaviour {

	bool flying;

	Vector3 currHVect;
	Vector3 currVVect;

	readonly float horizontalSpeed = 3f;
	readonly float verticalSpeed = 3f;
	readonly float maxHeight = 1f;
	readonly float minHeight = 0.5f;

	readonly float maxDrop = 1f;
	readonly float minDrop = 0.5f;

	float currMaxHeight;
	float currMaxDrop;

	bool dropping;
	void OnEnable () {
		flying = true;

		//Randomly Choose go left or right
		int side = Random.Range (0, 2);
		float speed;
		if (side == 0) {
			speed = -horizontalSpeed;
		} else {
			speed = horizontalSpeed;
		}
		

		// Velocities per second; each frame moves the coin by its own deltaTime.
		currHVect = Vector3.right * speed;
		currVVect = Vector3.up * verticalSpeed;

		currMaxHeight = Random.Range (minHeight, maxHeight);
		currMaxDrop = Random.Range (minDrop, maxDrop);
	}
	
	// Update is called once per frame
	void Update () {
		if (flying) {

			// Moving up spends currMaxHeight; once flipped downward it spends currMaxDrop.
			if (currVVect.y > 0) {
				currMaxHeight -= verticalSpeed*Time.deltaTime;
			} else {
				currMaxDrop-= verticalSpeed*Time.deltaTime;
			}

			transform.position += (currHVect + currVVect) * Time.deltaTime;

			// dropping stops the velocity flipping back up on later frames.
			if (currMaxHeight <= 0 && dropping==false) {
				currVVect.y *= -1f;
				dropping = true;
			}
			if (currMaxDrop <= 0) {
				flying = false;
				dropping = false;
			}
		}
	}
}
