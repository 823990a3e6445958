/*
 * Drives a single on-screen tutorial step. startTutorial marks the tutorial active, opens a
 * dialogue for the step type and moves the guide box to one of three anchors. It then parents the
 * hand arrow under an anchor found by name, picks its pointing animation and turns on a highlight
 * mask found by name. stopTutorial undoes these steps and hides the last mask opened. The anchor
 * and mask lookups share one name per tutorial type, and the anchor name adds the suffix "Anc".
 */
using UnityEngine;
using UnityEngine.UI;


public class TutorialManager : MonoBehaviour
{
    public GameObject tutorialDisabledPanel;

    private static TutorialManager _selfRef;

    public static TutorialManager selfRef
    {
        get { return _selfRef; }
    }

    /// <summary>
    /// True between startTutorial and stopTutorial; disableTutorials acts only while it is set.
    /// </summary>
    private bool _isInTutorial;
    public bool isInTutorial { get { return _isInTutorial; } }

    public RectTransform DUDEBOX;
    public RectTransform ARROW;

    public Transform MASKPARENT;
    public Transform ARROW_ANCHOR_PARENT;

    public RectTransform DUDEBOX_ANC_LEFT;
    public RectTransform DUDEBOX_ANC_MID;
    public RectTransform DUDEBOX_ANC_BTM;

    /// <summary>
    /// Each id is the name of a mask child under MASKPARENT and, with _AnchorIdSuffix appended, the
    /// name of an anchor child under ARROW_ANCHOR_PARENT.
    /// </summary>
    private readonly string _MaskActionId = "MaskAction";
    private readonly string _MaskInfoId = "MaskInfo";
    private readonly string _MaskInfoArrowId = "MaskInfoArrow";
    private readonly string _MaskAchieveId = "MaskAchieve";
    private readonly string _MaskAchieveCloseId = "MaskAchieveClose";
    private readonly string _MaskHireId = "MaskHire";

    private readonly string _AnchorIdSuffix = "Anc";

    private Vector2 _orgPos;
    /// <summary>
    /// Holds the mask shown by the latest startTutorial; stopTutorial hides it but keeps the
    /// reference.
    /// </summary>
    private GameObject _currOpenMask;

    /// <summary>
    /// Kept for callers through storeHireCard and getHireCard; nothing in this class reads it
    /// otherwise.
    /// </summary>
    private GameObject _hireCard;

    public bool enableTutorials = true;

    public void storeHireCard( GameObject card)
    {
        _hireCard = card;
    }
    public GameObject getHireCard() { return _hireCard; }

    /// <summary>
    /// With tutorials disabled this returns before anything is shown.
    /// </summary>
    public void startTutorial(TutorialType tType)
    {
        if(!enableTutorials)
        {
            return;
        }
        //set is tutorial
        _isInTutorial = true;

        //dialogs
        callDialougueForTutType(tType);


        //setting position of dudebox
        RectTransform dudeBoxTarget = getDudeboxAnchor(tType);
        // Copies the anchor's local position, not its world position.
        DUDEBOX.localPosition = dudeBoxTarget.localPosition;

        //setting place for and turning on arrow

        string anchorId = getArrowAncStrForTutType(tType);
        RectTransform arrowTarget = getArrowAnchor(anchorId);

        // For FinalTut and CoinCollect the name is only "Anc", because their type string is null;
        // with no child of that name the arrow is neither placed nor shown.
        if (arrowTarget != null)
        {
            setArrowToPosition(arrowTarget);
            activateArrow();

            // Achieve and AchieveClose use fixed directions; every other type takes its direction
            // from the quadrant of the anchor's world position.
            if(tType == TutorialType.Achieve)
            {
                setArrowDirection(TutorialHandDirection.NorthEast);
            }
            else if(tType == TutorialType.AchieveClose)
            {
                setArrowDirection(TutorialHandDirection.SouthEast);
            }
            else
            {
                setArrowDirectionAutomatically(arrowTarget);
            }
        }

        //setting and showing mask draw attention
        string maskId = getMaskStrForTutType(tType);
        // getMask returns null only for a null id, so types without a mask name leave
        // _currOpenMask unchanged.
        GameObject mask = getMask(maskId);
        if (mask != null)
        {
            mask.SetActive(true);
            _currOpenMask = mask;
        }
    }

    /// <summary>
    /// Sends the box back to the middle anchor and hides the arrow even when no tutorial was
    /// running.
    /// </summary>
    public void stopTutorial()
    {
        //set not tutorial
        _isInTutorial = false;

        //dialog
        closeDialougue();

        //reset dude box
        resetDudeBox();


        //hide arrow
        deactivateArrow();

        //hide mask
        if (_currOpenMask != null)
        {
            _currOpenMask.SetActive(false);
        }
    }

    #region utilize
    /// <summary>
    /// HireAction, and any type without a case, opens no dialogue.
    /// </summary>
    private void callDialougueForTutType(TutorialType type)
    {
        switch (type)
        {
                case TutorialType.Action: { DialougueManager.openActionBtnTutorial(); } break;
                case TutorialType.HireAction: { } break;
                case TutorialType.InfoBtn: { DialougueManager.openInfoBtnTutorial(); } break;
                case TutorialType.InfoArrowBtn: { DialougueManager.openInfoArrowBtnTutorial(); } break;
                case TutorialType.Achieve: { DialougueManager.openAchieveBtnTutorial(); }break;
                case TutorialType.AchieveClose: { DialougueManager.closeAchieveTutorial(); } break;
                case TutorialType.FinalTut: { DialougueManager.finalTutorial(); } break;
                case TutorialType.CoinCollect: { DialougueManager.coinCollectTutorial(); } break;
        }
    }

    private void closeDialougue()
    {
        DialougueManager.endTutorial();
    }

    /// <summary>
    /// Example: Action gives "MaskAction" + "Anc" = "MaskActionAnc".
    /// </summary>
    private string getArrowAncStrForTutType(TutorialType type)
    {
        string tutTypeStr = getTutTypeStr(type);
        tutTypeStr += _AnchorIdSuffix;
        return tutTypeStr;
    }

    private string getMaskStrForTutType(TutorialType type)
    {
        return getTutTypeStr(type);
    }

    /// <summary>
    /// FinalTut, CoinCollect and any other unlisted type map to null, which means no mask.
    /// </summary>
    private string getTutTypeStr(TutorialType type){
        string maskId = string.Empty;
        switch (type)
        {
            case TutorialType.Action:
                {
                    maskId = _MaskActionId;
                }
                break;
                case TutorialType.HireAction:
                {
                    maskId = _MaskHireId;
                }break;
                case TutorialType.InfoBtn:
                {
                    maskId = _MaskInfoId;
                }break;
                case TutorialType.InfoArrowBtn:
                {
                    maskId = _MaskInfoArrowId;
                }break;
                case TutorialType.Achieve:
                {
                    maskId = _MaskAchieveId;
                }break;
                case TutorialType.AchieveClose:
                {
                    maskId = _MaskAchieveCloseId;
                }break;
                default:
                {
                    maskId = null;
                }
                break;
        }
        return maskId;
    }

    private void resetDudeBox()
    {
        RectTransform rt = DUDEBOX.GetComponent<RectTransform>();
        rt.localPosition = DUDEBOX_ANC_MID.GetComponent<RectTransform>().localPosition;
    }

    /// <summary>
    /// InfoArrowBtn uses the left anchor and CoinCollect the bottom one; every other type uses the
    /// middle anchor, which resetDudeBox also uses.
    /// </summary>
    private RectTransform getDudeboxAnchor(TutorialType type)
    {
        RectTransform rt = null;
        switch (type)
        {
                case TutorialType.InfoArrowBtn:
                {
                    rt = DUDEBOX_ANC_LEFT;
                }break;

                case TutorialType.CoinCollect:
                {
                    rt = DUDEBOX_ANC_BTM;
                }break;

                default: { rt = DUDEBOX_ANC_MID; }break;
        }
        return rt;
    }

    private void activateArrow()
    {
        ARROW.gameObject.SetActive(true);
    }
    private void deactivateArrow()
    {
        ARROW.gameObject.SetActive(false);
    }

    private GameObject getMask(string maskId)
    {
        if (maskId == null) { return null; }
        // Transform.Find searches direct children by name, so a non-null id must match a child of
        // MASKPARENT.
        return MASKPARENT.Find(maskId).gameObject;
    }

    private RectTransform getArrowAnchor(string anchorId)
    {
        Transform anchor = ARROW_ANCHOR_PARENT.Find(anchorId);
        if(anchor != null)
        {
            // The arrow goes on the anchor's first child, so each anchor object needs at least one
            // child.
            return ARROW_ANCHOR_PARENT.Find(anchorId).GetChild(0).GetComponent<RectTransform>();
        }else
        {
            return null;
        }
    }

    private void setArrowToPosition(RectTransform anchor)
    {
        // With worldPositionStays false the arrow keeps its local offsets under the new parent;
        // the anchor child is then moved to its own parent's origin.
        ARROW.SetParent(anchor, false);
        anchor.localPosition = (Vector3.zero);
    }
    
    private void setArrowDirectionAutomatically(RectTransform anchor)
    {
        // Quadrants come from the signs of the world position, for example x < 0 and y > 0 gives
        // NW; when x or y is exactly 0, no trigger is set.
        if (anchor.position.x < 0 && anchor.position.y > 0)
        {
            ARROW.GetComponent<Animator>().SetTrigger("TutorialHandNW");
        }
        else if (anchor.position.x > 0 && anchor.position.y > 0)
        {
            ARROW.GetComponent<Animator>().SetTrigger("TutorialHandNE");
        }
        else if (anchor.position.x < 0 && anchor.position.y < 0)
        {
            ARROW.GetComponent<Animator>().SetTrigger("TutorialHandSW");
        }
        else if (anchor.position.x > 0 && anchor.position.y < 0)
        {
            ARROW.GetComponent<Animator>().SetTrigger("TutorialHandSE");
        }
    }
   

    //public functions to manually set the arrow direction
    public void setArrowDirection(TutorialHandDirection direction)
    {
        switch (direction)
        {
                case TutorialHandDirection.NorthWest:
                {
                    ARROW.GetComponent<Animator>().SetTrigger("TutorialHandNW");
                }
                break;

                case TutorialHandDirection.NorthEast:
                {
                    ARROW.GetComponent<Animator>().SetTrigger("TutorialHandNE");
                }
                break;

                case TutorialHandDirection.SouthWest:
                {
                    ARROW.GetComponent<Animator>().SetTrigger("TutorialHandSW");
                }
                break;

                case TutorialHandDirection.SouthEast:
                {
                    ARROW.GetComponent<Animator>().SetTrigger("TutorialHandSE");
                }
                break;
        }
    }
    #endregion



    // Use this for initialization
    public void Initialize()
    {
        // Returns at once after Toolbox reports initialization complete, which leaves the existing
        // singleton in place.
        if (Toolbox.Instance.completedInitialize) { return; }

        _selfRef = this;        

    }

    // Update is called once per frame
    void Update()
    {
    }

    public void disableTutorials(){
        // Outside a tutorial the call does nothing and enableTutorials stays true; inside one it
        // ends the step and blocks every later startTutorial.
        if (isInTutorial)
        {
            stopTutorial();
            enableTutorials = false;
            print("Tutorials disabled permanently (tutorial dude has gone home to chill)");
            DebugPanel.displayText("Tutorials Disabled");
        }
    }
}
