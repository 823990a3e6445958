/*
 * Loads scene index 1 asynchronously while animating a coffee-themed loading screen. Each frame
 * the Start coroutine copies the load progress into the bar fill, the percentage text, the foam
 * height and a status line. With isDebug set, no scene loads; instead Update draws the same
 * elements from the hand-editable progress field, with a different foam range and an extra
 * "Setting up..." stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;

public class LoadingScene : MonoBehaviour
{
    public Text progressText;
    public Text brewingText;
    public GameObject loadingBar;
    public GameObject foam;
    [Tooltip("Disables loading to game scene and allows you to edit the 'progress' variable' to test the loading animation. Rmb to disable when publishing!")]
    public bool isDebug = false;

    [Tooltip("With isDebug set to true, you can modify this variable to view the coffee loading animation")]
    public float progress = 0;
    /// <summary>
    /// Handle for the scene load; it is assigned only when isDebug is off.
    /// </summary>
    AsyncOperation async;

    float time;


    IEnumerator Start()
    {
        if (!isDebug)
        {
            async = SceneManager.LoadSceneAsync(1);
            loadingBar.GetComponent<Image>().fillAmount = 0;
            // Shows the inspector value of progress before the first frame, for example "0%".
            progressText.text = (progress * 100).ToString("N0") + "%";
            time = 0;
            while (!async.isDone)
            {
                time += Time.deltaTime;

                // One chained value drives the bar, the text and the foam. For example, 0.5 gives
                // fill 0.5, text "50%" and foam y of Lerp(-67, 58, 0.5) = -4.5.
                loadingBar.GetComponent<Image>().fillAmount = progress = async.progress;
                if (progressText != null)
                    progressText.text = (progress * 100).ToString("N0") + "%";

                Vector3 tmpPos = new Vector3(foam.transform.localPosition.x, Mathf.Lerp(-67, 58, progress), foam.transform.localPosition.z);
                foam.transform.localPosition = tmpPos;

                // Only two stages here: 0.1 or below shows preparing, and anything higher shows
                // brewing.
                if (progress <= 0.1f)
                {
                    brewingText.text = "Preparing ingredients...";
                }
                else
                {
                    brewingText.text = "Brewing...";
                }
                // Yielding 0 waits one frame before the display is refreshed.
                yield return 0;
            }
            yield return async;
        }
    }

    void Update()
    {
        if (isDebug)
        {
            loadingBar.GetComponent<Image>().fillAmount = progress;
            if (progressText != null)
            {
                progressText.text = (progress * 100).ToString("N0") + "%";
            }
            // The debug range runs from -72 to 88, so full progress puts the foam at 88 here but
            // at 58 in the loading path.
            Vector3 tmpPos = new Vector3(foam.transform.localPosition.x, Mathf.Lerp(-72, 88, progress), foam.transform.localPosition.z);
            foam.transform.localPosition = tmpPos;
            time += Time.deltaTime;

            // Thresholds are 0.1 and 0.5. For example, 0.3 shows "Preparing ingredients..." and
            // 0.6 shows "Brewing...".
            if (progress <= 0.1f)
            {
                brewingText.text = "Setting up...";
            }
            else if (progress <= 0.5f)
            {
                brewingText.text = "Preparing ingredients...";
            }
            else
            {
                brewingText.text = "Brewing...";
            }
        }

    }

}
