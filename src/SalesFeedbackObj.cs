/*
 * Moves one sales box toward a target local position at the manager's fixed speed, using a
 * time-normalised lerp that Update advances each frame. The first time the box comes within one
 * elementHeight of its target's y, it asks SalesFeedbackManager2 to move everything down. That
 * happens once per box, because the flag is never reset. destroyPrefab removes the box from the
 * manager's list before destroying it.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Attached to each box that contains sales info for each store.
/// </summary>
/// 
public class SalesFeedbackObj : MonoBehaviour {

    public Text CATEGORY;
    public Text FIGURE;

    Vector3 startPt;
    Vector3 endPt;
    bool movedEverythingDown;
    float durationToMove;
    float lerpElapsedDuration;

    #region Unity Event Functions

    void Update() {
        // lerpElapsedDuration runs from 0 to 1, and each frame adds deltaTime / durationToMove.
        // For example, a 200-unit move at speed 400 takes 0.5 seconds.
        if (lerpElapsedDuration < 1f) {
            lerpElapsedDuration += Time.deltaTime / durationToMove;
            transform.localPosition = Vector3.Lerp(startPt, endPt, lerpElapsedDuration);

            if (!movedEverythingDown) {
                if (transform.localPosition.y <= endPt.y + SalesFeedbackManager2.selfRef.elementHeight) {
                    SalesFeedbackManager2.selfRef.moveEverythingDown();
                    movedEverythingDown = true;
                }
            }
        }
    }

    #endregion

    #region Interface Functions

    public void moveToTargetLocalPosition(Vector3 targetPos) {
        startPt = transform.localPosition;
        endPt = targetPos;
        // Duration is distance over speed, so every box moves at the same rate whatever the
        // distance. Vector2.Distance ignores z.
        durationToMove = Vector2.Distance(startPt, endPt) / SalesFeedbackManager2.selfRef.speed;
        lerpElapsedDuration = 0;
    }

    public void moveDownByPixels(float pixels) {
        // Shifts the stored end point rather than the current position, then restarts the move
        // from where the box is now.
        endPt.y -= pixels;
        moveToTargetLocalPosition(endPt);
    }

    public void destroyPrefab() {
        SalesFeedbackManager2.selfRef.salesElementPrefabs.Remove(this.gameObject);
        Destroy(this.gameObject);
    }

    #endregion


}
