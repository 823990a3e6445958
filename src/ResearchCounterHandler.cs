/*
 * Draws a row of research blocks and fills them in as research turns are used up.
 * updateCounterText reads the count from the first entry of ActionsManager's research cards in
 * effect. If the panel is hidden and the count is positive, it builds one block per turn and
 * records the maximum. If the panel is visible, it tweens the fill of the blocks spent since the
 * last call. When a block fills with no turns left, finishResearch flashes the blocks and shows
 * particles. finaliseResearchCounter later destroys the blocks and hides the panel. Counts are
 * static, so callers need no instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// The counter for research (the little yellow blocks at the side of the screen) 
/// </summary>
public class ResearchCounterHandler : MonoBehaviour {

    public GameObject RESEARCH_ELEMENT_PARENT;
    public GameObject RESEARCH_START_PREFAB;
    public GameObject RESEARCH_ELEMENT_PREFAB;
    public GameObject RESEARCH_END_PREFAB;
    public GameObject researchParticleSystem;

    static ResearchCounterHandler _selfRef;

    /// <summary>
    /// Together these locate the next unfilled block, at index maxResearch - researchLeft.
    /// </summary>
    static int researchLeft;
    static int maxResearch;

    List<GameObject> elementList;

    static bool _isInResearch;

    #region Props

    public static ResearchCounterHandler selfRef {
        get { return _selfRef; }
    }

    public bool isInResearch {
        get { return _isInResearch; }
    }

    #endregion

    public void startUp() {
        // Once global initialisation has finished, a later call keeps the existing instance and
        // block list.
        if (Toolbox.Instance.completedInitialize)
            return;
        _selfRef = this;
        elementList = new List<GameObject>();
    }

    public static void initResearchCounter() {
        updateCounterText();
        _selfRef.gameObject.SetActive(true);
    }

    public static void finaliseResearchCounter() {
        // Teardown happens only when no turns are left; while any remain the call does nothing.
        if (_selfRef.gameObject.activeSelf && researchLeft <= 0) {
            var children = new List<GameObject>();
            foreach (Transform child in _selfRef.RESEARCH_ELEMENT_PARENT.transform) {
                children.Add(child.gameObject);
            }
            // Children are collected first and destroyed afterwards, so the loop over the parent's
            // transform never walks a changing child list.
            for (int i = children.Count - 1; i >= 0; i--) {
                Destroy(children[i]);
            }
            _selfRef.elementList.Clear();

            _selfRef.gameObject.SetActive(false);

            _selfRef.researchParticleSystem.SetActive(false);
        }
    }

    public static void updateCounterText() {
        int count = 0;
        // Only the first key the dictionary enumerates is used. With no entries the count stays 0.
        foreach (var key in ActionsManager.selfRef.var._researchCardsInEffect.Keys) {
            count = ActionsManager.selfRef.var._researchCardsInEffect[key];
            break;
        }
		if (count > 0) {
            print("researchCount:" + count);
			// Blocks are built only on a positive count while the panel is hidden; later calls
			// fall through to the fill step.
			if (!_selfRef.gameObject.activeSelf) {
				_selfRef.gameObject.SetActive(true);
                _isInResearch = true;
                maxResearch = count;
                researchLeft = count;
				//create all the prefabs needed including the start and end sprite
				for (int i = 0; i < count; i++) {
					//instantiate
					GameObject prefab;
					// The end check runs first, so a count of 1 makes a single end block and no
					// start block. A count of 4 makes start, element, element, end.
					if (i == count - 1)
						prefab = _selfRef.RESEARCH_END_PREFAB;
					else if (i == 0)
						prefab = _selfRef.RESEARCH_START_PREFAB;
					else
						prefab = _selfRef.RESEARCH_ELEMENT_PREFAB;

					var element = GameObject.Instantiate(prefab);
					element.transform.SetParent(_selfRef.RESEARCH_ELEMENT_PARENT.transform, false);
                    _selfRef.elementList.Add(element);

                    var img = element.transform.GetChild(0).GetComponent<Image>();
                    img.fillAmount = 0;
				}
				// Returning here means no block fills on the call that builds them.
				return;
			}
		}
        if (_selfRef.gameObject.activeSelf) {
            // Example: maxResearch 4, researchLeft 4 and a new count of 2 give spentCount 2 and
            // startIx 0, so blocks 0 and 1 fill, and researchLeft becomes 2.
            int spentCount = researchLeft - count;
            int startIx = maxResearch - researchLeft;
            for (int i = startIx; i < startIx + spentCount; i++) {
                var img = _selfRef.elementList[i].transform.GetChild(0).GetComponent<Image>();
                LeanTween.value(img.gameObject,0,1,0.6f).setOnUpdate((float val) => {
                    img.fillAmount = val;
                    // researchLeft is read while the tween runs, after the assignment below has
                    // stored the new count, so a count of 0 triggers the finish as a block fills.
                    if (img.fillAmount >= 1 && researchLeft == 0) {
                        finishResearch();
                    }
                });
            }
            researchLeft = count;
        }
	}

    public static void finishResearch() {
        foreach (Transform child in _selfRef.RESEARCH_ELEMENT_PARENT.transform) {
            child.GetComponent<Animator>().SetTrigger("FlashWhite");
        }
        _selfRef.researchParticleSystem.SetActive(true);
        _isInResearch = false;
    }

    public static void showResearchParticles() {
        _selfRef.researchParticleSystem.SetActive(true);
    }

    public static void hideResearchParticles() {
        _selfRef.researchParticleSystem.SetActive(false);
    }
}
