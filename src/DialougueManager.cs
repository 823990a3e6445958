/*
 * Runs the game's text dialogues through two paths: an array of DialougueBox panels, each picked
 * by matching its DATA_PREFIX against a one-letter prefix, and one static set of panels (main
 * dialogue, lesson, small box, board) chosen in openDialougue by the first character of a string
 * id. All text comes from the "Dialougue Data" sheet, which Initialize loads into dialougueList as
 * one list of pages per id, so every caller reads pages by position. Paging state lives in each
 * DialougueBox (currDlogIx) for the first path, and in the shared statics currId and currSeqIx for
 * the second. continueDialougue and continueLesson advance that shared state and report back to
 * SimManager when a sequence ends. Text is revealed by the animateText coroutine, started and
 * stopped by name, and panel heights follow the text through updateTextPanelHeight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using Newtonsoft.Json.Linq;

/// <summary>
/// Most entry points are static and reach scene objects through _selfRef and the static copies of
/// the inspector fields, so they depend on the instance that ran Initialize.
/// </summary>
public class DialougueManager : MonoBehaviour
{
    /// <summary>
    /// Set when a dialogue opens. Cleared by closeBox and closeAllDialougue, or by contDlog once no
    /// DialougueBox container is active; closeBox clears it whatever other panels are still
    /// showing.
    /// </summary>
    private static bool isActive = false;

    /// <summary>
    /// Maps a dialogue id to its pages in the order the rows appear in the sheet; the dictionary
    /// indexer throws KeyNotFoundException for an id that has no rows.
    /// </summary>
    private static Dictionary<string, List<DialougueObj>> dialougueList;
    /// <summary>
    /// Set in Initialize; static methods use it to start coroutines and reach instance fields.
    /// </summary>
    private static DialougueManager _selfRef;

    /// <summary>
    /// Each box is found by its DATA_PREFIX through getDlogIndex and keeps its own dialogue id and
    /// page index.
    /// </summary>
    public DialougueBox[] DLOG_BOXES;

    // Dialogue
    public GameObject mainDialogue, dialogueBox, dialogueOkBox, DIALOUGUE_PREV_NEXT_BOX;
    public Sprite buttonInactiveBG, buttonActiveBG;
    public Button DIALOUGUE_PREV_BTN_OBJ;
    public Button DIALOUGUE_NXT_BTN_OBJ;
    public GameObject textPanel;
    public GameObject textPanelShadow;
    public GameObject dialougueText;
    public GameObject dialogueBackground;

    /// <summary>
    /// Static copies of the inspector references, filled by initDialougue so static methods can use
    /// them.
    /// </summary>
    public static GameObject _mainDialogue,
        _dialougeBox,
        _dialogueOkBox,
        _textPanel,
        _textPanelShadow,
        _dialougueText,
        _dialogueBackground;

    // Small Dialouge
    public GameObject smallDialogueTextPanel;
    public GameObject smallDialogueTextPanelShadow;
    public GameObject smallDialougueText;
    public GameObject SMALL_DIALOUGUE_BOX;
    public Text SMALL_DIALOUGUE_TEXT;

    // Board Vars
    public GameObject BOARD_BOX;
    public Text BOARD_TEXT;
    public GameObject CLOSE_EVERYTHING_BUTTON;

    // Lesson
    public GameObject LESSON_MAIN_OBJ;
    /// <summary>
    /// Filled by initLessonThings together with the other lesson statics below.
    /// </summary>
    private static GameObject _lessonMainObj;

    public GameObject lessonAsset; // Lesson Asset itself
    private static GameObject _lessonAsset;

    public GameObject lessonText; // "lessonText"
    private static GameObject _lessonText;

    public GameObject lessonBtnText; // "lessonBtnText"
    private static GameObject _lessonBtnText;

    public GameObject lessonBox; // "lessonBox"
    private static GameObject _lessonBox;

    public GameObject LESSON_BOX_HEADER_TITLE_TEXT_OBJ;
    private static GameObject _lessonBoxHeaderTitleTextObj;

    private GameObject lessonCurrentlyOpened;
    /// <summary>
    /// Wait in seconds before openLessonAsset enables the asset for an id.
    /// </summary>
    private static float delayDuration = 0.25f;

    // End of year report
    public static float charPerSecond = 0.025f;
    private enum PROFIT_TYPES
    {
        SUBNORMAL,
        NORMAL,
        SUPERNORMAL,

        NUM_PROFIT_TYPES
    };
    /// <summary>
    /// One flag per profit type, indexed by the enum value. Because the field is static, a report
    /// type stays marked as shown for as long as the static field lives, and startUpEOYBox skips it
    /// after that.
    /// </summary>
    private static bool[] hasShownReport = new bool[(int)PROFIT_TYPES.NUM_PROFIT_TYPES];
    /// <summary>
    /// Set by yearSummaryDiagrams just before it opens a report; startUpEOYBox reads it to pick the
    /// header and the shown flag.
    /// </summary>
    private static PROFIT_TYPES currentProfitType;

    /// <summary>
    /// Page index and id of the sequence on the static panels, shared by continueDialougue and
    /// continueLesson; only the I, H, L and Y branches of openDialougue reset them.
    /// </summary>
    private static int currSeqIx;
    private static string currId;
    public static float lessonGraphAnimationDelay = 0.8f;

    /// <summary>
    /// One-letter prefixes compared against DialougueBox.DATA_PREFIX by getDlogIndex; the first
    /// character of a sheet id plays the same part, such as "I" in "I0201".
    /// </summary>
    public readonly string KeyPrefixInfo = "I";
    public readonly string KeyPrefixLesson = "L";
    public readonly string KeyPrefixEndOfYr = "Y";
    public readonly string KeyPrefixInput = "N";
    public readonly string KeyPrefixHint = "H";
    public readonly string KeyPrefixTut = "T";
    public readonly string KeyPrefixSmall = "S";
    public readonly string KeyPrefixBoard = "B";
    public readonly string KeyPrefixMiniLesson = "M";
    public readonly string KeyPrefixAction = "A";
    public readonly string KeyPrefixCustom = "C";
    public readonly string KeyPrefixDurEffect = "D";

    /// <summary>
    /// Stored as currDlogId on the custom and duration-effect boxes. contDlog and the page buttons
    /// look pages up by currDlogId, so for these boxes they read dialougueList under these names.
    /// </summary>
    public readonly string KeyCustomDlogId = "Custom";
    public readonly string KeyDurEffectDlogId = "DurEffect";

    /// <summary>
    /// Used by endGame2Dlog on the box path.
    /// </summary>
    public readonly string DLogKeyEndGame2 = "I0201";

    /// <summary>
    /// Full text of the most recent animateText run. stopAnimateText puts it back, so when several
    /// boxes animate it holds only the latest one.
    /// </summary>
    private string completeTxt;


    public static bool getIsActive()
    {
        return isActive;
    }

    public static DialougueManager selfRef { get { return _selfRef; } }


    /// <summary>
    /// Gives each box its array position; Initialize calls this before any box is used.
    /// </summary>
    void initDlogBoxes()
    {
        for( int i = 0; i < DLOG_BOXES.Length; i++ )
        {
            DLOG_BOXES[i].setIndex(i);
        }
    }

    /// <summary>
    /// Shows page 0 of id in the box whose prefix is "D", but tags the box with KeyDurEffectDlogId,
    /// so later paging reads that key rather than id. Unlike startDLog, it leaves isActive as it is
    /// and keeps literal "\\n" pairs unchanged.
    /// </summary>
    public void startInfoDurEffDLog( string id, bool animate = true )
    {
        string prefix = KeyPrefixDurEffect;

        int dlogIndex = getDlogIndex(prefix);
        DialougueBox currBox = DLOG_BOXES[dlogIndex];
        currBox.currDlogId = KeyDurEffectDlogId;

        currBox.setActiveBox( true );
        currBox.currDlogIx = 0;

        string txt = dialougueList[id][0].text;
        currBox.BOXTEXT.text = txt;

        if( animate )
        {
            // Stopping by name first keeps two typewriter runs from writing at once. StopCoroutine
            // with a string stops only runs started with that same string.
            base.StopCoroutine("animateText");
            base.StartCoroutine("animateText", currBox.BOXTEXT );
        }
    }

    /// <summary>
    /// Shows caller-supplied text in the box with prefix "C"; no sheet lookup takes place.
    /// </summary>
    public void startInfoCustomDLog( string dlogTxt, bool animate = true )
    {
        string prefix = KeyPrefixCustom;

        int dlogIndex = getDlogIndex(prefix);
        DialougueBox currBox = DLOG_BOXES[dlogIndex];
        currBox.currDlogId = KeyCustomDlogId;

        currBox.setActiveBox( true );
        currBox.currDlogIx = 0;

        currBox.BOXTEXT.text = dlogTxt;

        if( animate )
        {
            base.StopCoroutine("animateText");
            base.StartCoroutine("animateText", currBox.BOXTEXT );
        }
    }

    /// <summary>
    /// Opens page 0 of id in the box whose DATA_PREFIX equals the id's first character, so "I0201"
    /// maps to prefix "I". With dotext false the box opens and its index resets, but its text is
    /// left as it was.
    /// </summary>
    public void startDLog( string id, bool dotext = true, bool animate = true )
    {
        // Appending string.Empty turns the first char into a one-letter string for the prefix
        // compare.
        int dlogIndex = getDlogIndex(id[0]+string.Empty);
        DialougueBox currBox = DLOG_BOXES[dlogIndex];
        currBox.currDlogId = id;

        currBox.setActiveBox( true );
        currBox.currDlogIx = 0;

        if( dotext )
        {
            string txt = dialougueList[id][0].text;
            // Sheet text carries literal backslash-n pairs; Replace turns them into real line
            // breaks.
            currBox.BOXTEXT.text = txt.Replace( "\\n", "\n" );

            if( animate )
            {
                base.StopCoroutine("animateText");
                base.StartCoroutine("animateText", currBox.BOXTEXT );
            }
        }

        isActive = true;
    }

    /// <summary>
    /// Advances dBox one page. On the first step past the last page it stops the animation,
    /// restores the full text, shows the Prev/Next bar with Next disabled, and steps the index back
    /// to the last page; the next step past the end closes the box. For a 3-page id, indices 0, 1
    /// and 2 show text; the next call gets 3, shows the bar and returns to 2; the call after that
    /// gets 3 again and closes.
    /// </summary>
    public void contDlog( DialougueBox dBox, bool animate = true )
    {
        List<DialougueObj> currObjList = dialougueList[ dBox.currDlogId ];
        int newInd = ++dBox.currDlogIx;

        // Called with the new index before the range check, so it can receive an index equal to
        // the page count.
        TutorialManager2.selfRef.teachConsumerHappiness( dBox.currDlogId, newInd );

        if( newInd >= currObjList.Count )
        {
            if( !dBox.isPrevNxtBtnActive() )
            {
                base.StopCoroutine("animateText");
                base.StartCoroutine("stopAnimateText", dBox.BOXTEXT );

                dBox.setActivePrevNxtBtn( true );
                dBox.setEnableNxtBtn( false, ref buttonActiveBG, ref buttonInactiveBG );

                // Undoes the increment so goPrevDlog and goNextDlog start from the last page.
                dBox.currDlogIx--;
            }
            else
            {
                // Closing re-enables both buttons and hides the bar, so the next dialogue in this
                // box starts with the bar off.
                dBox.setActiveBox( false );

                dBox.setEnableNxtBtn( true, ref buttonActiveBG, ref buttonInactiveBG );
                dBox.setEnablePrevBtn( true, ref buttonActiveBG, ref buttonInactiveBG );

                dBox.setActivePrevNxtBtn( false );

                // Other boxes may still be open; the global flag is cleared only when none of
                // their containers is active.
                if( !dialougueIsActive() )
                {
                    isActive = false;
                }
            }
        }
        else
        {
            string txt = currObjList[newInd].text;
            dBox.BOXTEXT.text = txt.Replace( "\\n", "\n" );

            if( animate )
            {
                base.StopCoroutine("animateText");
                base.StartCoroutine("animateText", dBox.BOXTEXT );
            }
        }
    }

    public void goPrevDlog( DialougueBox dBox )
    {
        List<DialougueObj> currObjList = dialougueList[ dBox.currDlogId ];

        // With 3 pages at index 2, Prev gives 1; since 1 is below the last index 2, a disabled
        // Next is enabled again.
        dBox.currDlogIx--;

        // The index is clamped at 0, and Prev is disabled there; Next is enabled where a page follows.
        if( dBox.currDlogIx <= 0 )
        {
            dBox.currDlogIx = 0;
            dBox.setEnablePrevBtn(false, ref buttonActiveBG, ref buttonInactiveBG);
        }
        if( dBox.currDlogIx < currObjList.Count-1 && !dBox.NEXTBTN.interactable )
        {
            dBox.setEnableNxtBtn( true, ref buttonActiveBG, ref buttonInactiveBG );
        }

        // Prev and Next paging shows text at once, without the typewriter animation.
        string txt = currObjList[dBox.currDlogIx].text;
        dBox.BOXTEXT.text = txt.Replace( "\\n", "\n" );
    }

    public void goNextDlog( DialougueBox dBox )
    {
        List<DialougueObj> currObjList = dialougueList[ dBox.currDlogId ];

        // With 3 pages at index 1, Next gives 2, which is the last index, so Next is disabled;
        // Prev is re-enabled if it was off.
        dBox.currDlogIx++;

        // The index is clamped to the last page, and Next is disabled there; Prev is enabled past the first.
        if( dBox.currDlogIx >= currObjList.Count-1 )
        {
            dBox.currDlogIx = currObjList.Count-1;
            dBox.setEnableNxtBtn( false, ref buttonActiveBG, ref buttonInactiveBG );
        }
        if( dBox.currDlogIx > 0 && !dBox.PREVBTN.interactable )
        {
            dBox.setEnablePrevBtn( true, ref buttonActiveBG, ref buttonInactiveBG );
        }

        string txt = currObjList[dBox.currDlogIx].text;
        dBox.BOXTEXT.text = txt.Replace( "\\n", "\n" );
    }

    /// <summary>
    /// Linear search that returns the first box whose DATA_PREFIX equals prefix, or -1 when none
    /// does.
    /// </summary>
    private int getDlogIndex( string prefix )
    {
        int dlogIx = -1;
        for( int i = 0; i < DLOG_BOXES.Length; i++  )
        {
            if( prefix == DLOG_BOXES[i].DATA_PREFIX )
            {
                dlogIx = i;
                break;
            }
        }
        return dlogIx;
    }

    /// <summary>
    /// Checks each container's own active flag (activeSelf), whatever the state of its parents.
    /// </summary>
    public bool dialougueIsActive()
    {
        for( int i = 0; i < DLOG_BOXES.Length; i++  )
        {
            if( DLOG_BOXES[i].MAIN_CONTAINER.activeSelf ) {
                return true;
            }
        }
        return false;
    }

    private void closeAllDLogBox()
    {
        for( int i = 0; i < DLOG_BOXES.Length; i++  )
        {
            DLOG_BOXES[i].setActiveBox( false );
        }
    }

    /// <summary>
    /// Opens I0201 through the box path; endStage2Win opens the same id on the static panels
    /// instead.
    /// </summary>
    public void endGame2Dlog()
    {
        startDLog( DLogKeyEndGame2, true, true );
    }

    /// <summary>
    /// Copies inspector references into static fields; this must run before any static opener
    /// touches them.
    /// </summary>
    private void initDialougue()
    {
        _mainDialogue = mainDialogue;
        _dialougeBox = dialogueBox;
        _dialogueOkBox = dialogueOkBox;
        _textPanel = textPanel;
        _textPanelShadow = textPanelShadow;
        _dialougueText = dialougueText;
        _dialogueBackground = dialogueBackground;
    }

    private void initLessonThings()
    {
        _lessonMainObj = LESSON_MAIN_OBJ;
        _lessonAsset = lessonAsset;
        _lessonText = lessonText;
        _lessonBtnText = lessonBtnText;
        _lessonBox = lessonBox;
        _lessonBoxHeaderTitleTextObj = LESSON_BOX_HEADER_TITLE_TEXT_OBJ;
    }

    private static void openDialougue(string id)
    {
        isActive = true;
        switch (id[0])
        {
            case 'I':
            case 'H':
                openBackground();
                startUpDialougueBox(id);
                // Only these branches reset currSeqIx and currId, which the OK, Prev and Next
                // handlers read.
                currSeqIx = 0;
                currId = id;
                break;
            case 'L':
                startUpLessonBox(id);
                currSeqIx = 0;
                currId = id;
                break;
            case 'Y':// year summary
                // currId and currSeqIx are set before startUpEOYBox because its skip path calls
                // continueLesson, which reads both.
                currSeqIx = 0;
                currId = id;
                startUpEOYBox(id);
                break;
            case 'N': // input box
                startUpInputBox(id);
                break;
            case 'T':
                startUpDialougueNoOk(id);
                break;
            case 'S':
                _selfRef.startUpSmallDialougueBox(id);
                break;
            case 'B': // Board Box
                _selfRef.startUpBoardBox(id);
                break;
            case 'M': // mini lessons
                _selfRef.startUpSmallLessonBox(id);
                break;
        }
        // Runs for every id after the switch and restarts the lesson asset's open animation at
        // normalized time 0.
        _lessonAsset.GetComponent<Animator>().Play("LessonAssetOpenAnim", -1, 0);
    }

    /// <summary>
    /// Passes the whole page list of id to InputTextFieldPanelManager.
    /// </summary>
    private static void startUpInputBox( string id )
    {
        List<DialougueObj> currObjList = dialougueList[id];

        InputTextFieldPanelManager.selfRef.startUpInputBox( id, currObjList );
    }

    /// <summary>
    /// Hides the main dialogue, clears isActive and tells SimManager that the info dialogue has
    /// finished.
    /// </summary>
    public static void doneWithInputBox()
    {
        closeBox( _mainDialogue );

        SimManager.selfRef.finishedInfoDialougue();
    }

    /// <summary>
    /// Same as startUpDialougueBox, except that the OK box is not turned on.
    /// </summary>
    private static void startUpDialougueNoOk(string id)
    {
        //set all the "dialoguetext" text
        _mainDialogue.SetActive(true);
        _dialougeBox.SetActive(true);
        _dialougueText.SetActive(true); // dialougueText

        string txt = dialougueList[id][0].text;
        _dialougueText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );

        // Resizes for the full text first; animateText then resizes again as each character
        // appears.
        updateTextPanelHeight();

        if( id[0] != 'A' )
        {
            _selfRef.StartCoroutine("animateText", _dialougueText.GetComponent<Text>());
        }
    }

    private static void startUpDialougueBox(string id)
    {
        //set all the "dialoguetext" text
        _mainDialogue.SetActive(true);
        _dialougeBox.SetActive(true);
        _dialogueOkBox.SetActive(true);
        _dialougueText.SetActive(true); // dialougueText

        string txt = dialougueList[id][0].text;
        _dialougueText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );

        updateTextPanelHeight();

        if( id[0] != 'A' )
        {
            _selfRef.StartCoroutine("animateText", _dialougueText.GetComponent<Text>());
        }
    }

    /// <summary>
    /// Uses the shared _mainDialogue root plus the small box and the close button.
    /// updateTextPanelHeight switches to the small panel while smallDialogueTextPanel is active in
    /// the hierarchy.
    /// </summary>
    private void startUpSmallDialougueBox( string id )
    {
        // set all the "dialoguetext" text
        _mainDialogue.SetActive(true);
        _selfRef.SMALL_DIALOUGUE_BOX.SetActive(true);
        _selfRef.SMALL_DIALOUGUE_TEXT.gameObject.SetActive(true); // dialougueText
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(true);

        string txt = dialougueList[id][0].text;
        _selfRef.SMALL_DIALOUGUE_TEXT.text = txt.Replace( "\\n", "\n" );

        updateTextPanelHeight();

        if( id[0] != 'A' )
        {
            _selfRef.StartCoroutine("animateText", _selfRef.SMALL_DIALOUGUE_TEXT);
        }
    }

    /// <summary>
    /// Also turns off the shared _mainDialogue root, which the board and mini-lesson boxes also
    /// use.
    /// </summary>
    private void closeSmallDialougueBox()
    {
        _mainDialogue.SetActive(false);
        _selfRef.SMALL_DIALOUGUE_BOX.SetActive(false);
        _selfRef.SMALL_DIALOUGUE_TEXT.gameObject.SetActive(false); // dialougueText
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(false);
    }

    /// <summary>
    /// Shows the board box under the shared root. The board text is not resized here, because
    /// updateTextPanelHeight handles only the main and small panels.
    /// </summary>
    private void startUpBoardBox( string id )
    {
        //set all the "dialoguetext" text
        _mainDialogue.SetActive(true);
        _selfRef.BOARD_BOX.SetActive(true);
        _selfRef.BOARD_TEXT.gameObject.SetActive(true); // dialougueText
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(true);

        string txt = dialougueList[id][0].text;
        _selfRef.BOARD_TEXT.text = txt.Replace( "\\n", "\n" );

        if( id[0] != 'A' )
        {
            _selfRef.StartCoroutine("animateText", _selfRef.BOARD_TEXT);
        }
    }

    /// <summary>
    /// Also turns off the shared _mainDialogue root.
    /// </summary>
    private void closeBoardBox()
    {
        _mainDialogue.SetActive(false);
        _selfRef.BOARD_BOX.SetActive(false);
        _selfRef.BOARD_TEXT.gameObject.SetActive(false); // dialougueText
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(false);
    }

    private void skipTextAnimation()
    {
    }

    /// <summary>
    /// Typewriter reveal that rebuilds txt.text one character at a time and resizes the panel at
    /// each step. It waits only while it is ahead of schedule, so after a slow frame it catches up
    /// without yielding. With 0.025 and 0.3 s elapsed, the check fails at i = 10 (0.25) and at 11
    /// (0.275), and it waits again at 12, where 12 * 0.025 equals 0.3.
    /// </summary>
    private IEnumerator animateText( Text txt )
    {
        int i = 0;
        string shownStr = string.Empty;
        string fullStr = txt.text;

        // Saved so stopAnimateText can show the full text at once.
        completeTxt = fullStr;
        float elapsed = Time.time;

        while( i < fullStr.Length  )
        {
            shownStr += fullStr[i++]; //get a character.
            txt.text = shownStr;
            updateTextPanelHeight();

            if( ( Time.time - elapsed ) <= (i*charPerSecond) )
                yield return new WaitForSeconds(charPerSecond); //wait
        }

        updateTextPanelHeight();
    }

    /// <summary>
    /// Restores completeTxt, waits one character delay, then resizes the panel for the full text.
    /// </summary>
    private IEnumerator stopAnimateText( Text txt )
    {
        txt.text = completeTxt;
        yield return new WaitForSeconds(charPerSecond);

        updateTextPanelHeight();
    }

    /// <summary>
    /// Clears the global flag whatever other panels remain open.
    /// </summary>
    private static void closeBox(GameObject box)
    {
        box.SetActive(false);
        isActive = false;
    }
    private static void endDialougueBox()
    {
        closeBox(_mainDialogue);
    }
    private static void endInfoBox()
    {
        _dialogueOkBox.SetActive(false);
        _selfRef.DIALOUGUE_PREV_NEXT_BOX.SetActive(false);
    }

    private static void openBackground()
    {
        _dialogueBackground.SetActive(true);
    }

    private static void closeBackground()
    {
        _dialogueBackground.SetActive(false);
    }

    /// <summary>
    /// Hides every static panel and clears isActive; it does not touch DLOG_BOXES.
    /// </summary>
    private static void closeAllDialougue()
    {
        endInfoBox();
        closeBackground();
        endDialougueBox();
        endLessonBox();
        _selfRef.closeSmallDialougueBox();
        _selfRef.closeBoardBox();
        _selfRef.endSmallLessonBox();
        isActive = false;
    }
    /// <summary>
    /// Moves the static dialogue by step pages (1 for OK and Next, -1 for Prev), clamps at 0 and
    /// sets Prev and Next to match. The first move past the last page shows the Prev/Next bar with
    /// the full text and pulls the index back; a move past the end while the bar is showing closes
    /// everything and reports to SimManager. For 2 pages, OK at index 1 gives 2, the bar appears
    /// and the index returns to 1; OK again gives 2 with the bar active, so all dialogues close.
    /// </summary>
    private static void continueDialougue(int step=1, bool animate = true)
    {
        _selfRef.StopCoroutine("animateText");
        List<DialougueObj> currObjList = dialougueList[currId];

        currSeqIx += step;
        if( currSeqIx < 0 ) {
            currSeqIx = 0;
        }

        // At or past the last page Next is disabled, so Next alone cannot move past the end.
        if( currSeqIx >= currObjList.Count-1 ) {
            _selfRef.DIALOUGUE_NXT_BTN_OBJ.interactable = false;
            _selfRef.DIALOUGUE_NXT_BTN_OBJ.image.sprite = _selfRef.buttonInactiveBG;
        } else {
            _selfRef.DIALOUGUE_NXT_BTN_OBJ.interactable = true;
            _selfRef.DIALOUGUE_NXT_BTN_OBJ.image.sprite = _selfRef.buttonActiveBG;
        }

        if( currSeqIx == 0 )
        {
            _selfRef.DIALOUGUE_PREV_BTN_OBJ.interactable = false;
            _selfRef.DIALOUGUE_PREV_BTN_OBJ.image.sprite = _selfRef.buttonInactiveBG;
        }
        else
        {
            _selfRef.DIALOUGUE_PREV_BTN_OBJ.interactable = true;
            _selfRef.DIALOUGUE_PREV_BTN_OBJ.image.sprite = _selfRef.buttonActiveBG;
        }

        if(currSeqIx >= currObjList.Count)
        {
            // This branch is the first overshoot while the bar is hidden: the bar is shown instead
            // of closing.
            if( currSeqIx == currObjList.Count && !_selfRef.DIALOUGUE_PREV_NEXT_BOX.activeSelf  )
            {
                _selfRef.StopCoroutine("animateText");
                _selfRef.StartCoroutine("stopAnimateText", _dialougueText.GetComponent<Text>() );
                _selfRef.DIALOUGUE_PREV_NEXT_BOX.SetActive(true);

                currSeqIx = currObjList.Count-1;
            }
            else {
                closeAllDialougue();

                // If either stage-2 lose panel is visible, its buttons are shown once the dialogue
                // closes.
                if( WinLoseGameManager.selfRef.LOSE_GAME_PANEL_STAGE2_PART1.activeInHierarchy || WinLoseGameManager.selfRef.LOSE_GAME_PANEL_STAGE2_PART2.activeInHierarchy
                     ) {
                    WinLoseGameManager.selfRef.showPanelButtons();
                }

                // Hint ids (starting with 'H') report as finished hints; the others report
                // according to whether the simulation is running.
                if( currId[0] == 'H') {
                    SimManager.selfRef.finishedHintDialougue();
                } else if( !SimManager.selfRef.var._isSimulating ) {
                    SimManager.selfRef.finishedInfoDialougue();
                }
                else {
                    SimManager.selfRef.finishedExeInfoDialougue();
                }
            }
        }
        else
        {
            string txt = currObjList[currSeqIx].text;
            _dialougueText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );

            updateTextPanelHeight();

            // Prev and Next pass animate false, so paging back and forth shows text at once.
            if( animate )
            {
                _selfRef.StartCoroutine("animateText", _dialougueText.GetComponent<Text>());
            }
        }
    }

    public static void okBtnDialougueBox()
    {
        continueDialougue(1);
    }

    public void finishBtnDialougueBox()
    {
    }

    public void prevBtnDialougueBox()
    {
        continueDialougue(-1, false);
    }

    public void nxtBtnDialougueBox()
    {
        continueDialougue(1, false);
    }

    /// <summary>
    /// Sizes the visible text panel and its shadow to the text's height plus 48, never below 123. A
    /// text 60 high gives 108, which is raised to 123; a text 100 high gives 148. The width stays
    /// as it is, and the shadow copies the panel's size.
    /// </summary>
    private static void updateTextPanelHeight()
    {
        GameObject activeTextPanel = selfRef.textPanel;
        GameObject activeTextPanelShad = selfRef.textPanelShadow;
        GameObject activeTextObj = selfRef.dialougueText;

        // The small panel takes priority whenever it is active in the hierarchy; otherwise the
        // main panel is used.
        if( selfRef.smallDialogueTextPanel.activeInHierarchy ) {
            activeTextPanel = selfRef.smallDialogueTextPanel;
            activeTextPanelShad = selfRef.smallDialogueTextPanelShadow;
            activeTextObj = selfRef.smallDialougueText;
        }

        float newHeight = activeTextObj.transform.GetComponent<RectTransform>().sizeDelta.y + 48;

        if( newHeight < 123.0f ) {
            newHeight = 123.0f;
        }

        // update panel
        activeTextPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(
            activeTextPanel.GetComponent<RectTransform>().sizeDelta.x,
            newHeight
        );

        activeTextPanelShad.GetComponent<RectTransform>().sizeDelta = activeTextPanel.GetComponent<RectTransform>().sizeDelta;
    }

    /// <summary>
    /// Closes everything before SimManager starts its pre-execution step.
    /// </summary>
    public static void confirmSelectedAction()
    {
        closeAllDialougue();
        SimManager.selfRef.preExecution();
    }

    /// <summary>
    /// Closes everything and clears the selected cards in ActionsManager.
    /// </summary>
    public static void cancelSelectedAction()
    {
        closeAllDialougue();
        ActionsManager.selfRef.removeAllSelectedCard();
    }

    //main event dialogues
    public static void selectedCard()
    {
        openDialougue("A0001");
    }

    /// <summary>
    /// Opens a small box and the board together. Both sit under _mainDialogue, so closing either
    /// one turns the shared root off.
    /// </summary>
    public static void openBeginGameDialougue()
    {
        openDialougue("S0001");
        openDialougue("B0001");
    }

    public static void startingScenario() {
        openDialougue("S0002");
        openDialougue("M0001");
    }

    /// <summary>
    /// After opening S0003 and M0002, clones the market share panel, deletes the header text from
    /// the clone, and places the clone at the local origin of the first child of the M0002 asset.
    /// getLessonAsset finds that child by name even while it is inactive, so this works before the
    /// 0.25 s delay enables it.
    /// </summary>
    public static void showObjectives()
    {
        openDialougue("S0003");
        openDialougue("M0002");

        MainPanelManager.startupDetailPanel();
        MainPanelManager.startUpPie();

        GameObject objMarketShareGO = GameObject.Instantiate( MarketSharePanelManager.selfRef.gameObject );
        GameObject.Destroy( objMarketShareGO.GetComponent<MarketSharePanelManager>().HEADER_TEXT );
        objMarketShareGO.SetActive( true );

        GameObject lessonAssetGO = getLessonAsset("M0002");

        // Passing false keeps the clone's local layout values rather than its world position.
        objMarketShareGO.transform.SetParent( lessonAssetGO.transform.GetChild(0), false );
        objMarketShareGO.GetComponent<RectTransform>().localPosition = new Vector3();

        // Sets the board header label for the objectives view opened by M0002.
        BoardBoxObj.selfRef.BOARD_HEADER_TEXT.text = "OBJECTIVES";
    }

    public static void equilibrium()
    {
        openDialougue("L8002");
    }

    public static void introStage2()
    {
        openDialougue("I0101");
    }

    public static void endStage1()
    {
        openDialougue("I0102");
    }

    public static void endStage2Win()
    {
        openDialougue("I0201");
    }

    public static void endStage2Lose()
    {
        openDialougue("I0202");
    }

    public static void priceRegulation()
    {
        openDialougue("I0109");
    }

    //lessons
    public static void supplyIsUp()
    {
        openDialougue("L0001");
    }

    public static void supplyIsDown()
    {
        openDialougue("L0002");
    }

    public static void demandIsUp()
    {
        openDialougue("L0003");
    }

    public static void expandStore()
    {
        openDialougue("L0004");
    }

    public static void researchStart()
    {
        openDialougue("IL0005");
    }

    public static void buzzerTechUnlock()
    {
        openDialougue("IL0006");
    }

    public static void autoCoffeeUnlock()
    {
        openDialougue("L0007");
    }

    public static void negotiateDeal()
    {
        openDialougue("L0008");
    }

    public static void loweredPrice()
    {
        openDialougue("L0009");
    }

    //win conditions
    public static void signExclusiveDeal()
    {
        openDialougue("L9001");
    }

    public static void signPatent()
    {
        openDialougue("L9002");
    }

    public static void marketMonopoly()
    {
        openDialougue("L9003");
    }

    public static void preWinExclusiveDeal()
    {
        openDialougue("I9001");
    }

    public static void preWinPatent()
    {
        openDialougue("I9002");
    }

    public static void preWinMonopoly()
    {
        openDialougue("I9003");
    }

    public static void inputCafeName()
    {
        openDialougue("N0001");
    }

    //special lessons
    public static void priceHaggling()
    {
        openDialougue("L(Price Haggling)");
    }

    public static void priceDiscriminationOne()
    {
        openDialougue("L(Price Discriminating 1)");
    }

    public static void priceDiscriminationTwo()
    {
        openDialougue("L(Price Discriminating 2)");
    }

    public static void secondDegree()
    {
        openDialougue("L(2nd Degree Price Discrimination)");
    }

    public static void thirdDegreeElastic()
    {
        openDialougue("L(3rd Degree Elastic Demand)");
    }

    public static void thirdDegreeInelastic()
    {
        openDialougue("L(3rd Degree Inelastic Demand)");
    }

    public static void promoteWrong1()
    {
        openDialougue("H0001");
    }

    public static void promoteWrong2()
    {
        openDialougue("H0002");
    }

    public static void hireWrong1()
    {
        openDialougue("H0003");
    }

    public static void hireWrong2()
    {
        openDialougue("H0004");
    }

    public static void haggleWrong1()
    {
        openDialougue("H(haggle_wrong_1)");
    }

    public static void haggleWrong2()
    {
        openDialougue("H(haggle_wrong_2)");
    }

    public static void onlineWrong1()
    {
        openDialougue("H(online_wrong_1)");
    }

    public static void onlineWrong2()
    {
        openDialougue("H(online_wrong_2)");
    }

    public static void increPriceWrong()
    {
        openDialougue("H(incre_price_wrong_1)");
    }


    // tutorials

    public static void openActionBtnTutorial()
    {
        openDialougue( "T0001" );
    }

    public static void openInfoBtnTutorial()
    {
        openDialougue( "T0002" );
    }

    public static void openInfoArrowBtnTutorial()
    {
        openDialougue( "T0003" );
    }

    public static void openAchieveBtnTutorial()
    {
        openDialougue( "T0004" );
    }

    public static void closeAchieveTutorial()
    {
        openDialougue( "T0005" );
    }

    public static void finalTutorial()
    {
        openDialougue( "T0006" );
    }

    public static void coinCollectTutorial()
    {
        openDialougue( "T0007" );
    }

    public static void endTutorial()
    {
        closeAllDialougue();
    }

    public static void endBeginningStuff()
    {
        closeAllDialougue();

        SimManager.selfRef.finishedInfoDialougue();
    }

    //end of year reports
    public static void yearSummaryDiagrams(int marketShare, string mode, bool priceCut)
    {
        // The market share bands are below 44, 44 to 68, and 69 or above. With an unmatched mode
        // no report opens. The priceCut flag matters only in the top band.
        if (marketShare < 44)
        {
            if (mode.Equals("normal"))
            {
                // currentProfitType must be set before openDialougue, because startUpEOYBox reads
                // it straight away.
                currentProfitType = PROFIT_TYPES.NORMAL;
                openDialougue("Y0001");
            }
            else if (mode.Equals("subnormal"))
            {
                currentProfitType = PROFIT_TYPES.SUBNORMAL;
                openDialougue("Y0002");
            }
            else if (mode.Equals("supernormal"))
            {
                currentProfitType = PROFIT_TYPES.SUPERNORMAL;
                openDialougue("Y0003");
            }
        }
        else if (marketShare < 69)
        {
            if (mode.Equals("normal"))
            {
                currentProfitType = PROFIT_TYPES.NORMAL;
                openDialougue("Y0004");
            }
            else if (mode.Equals("subnormal"))
            {
                currentProfitType = PROFIT_TYPES.SUBNORMAL;
                openDialougue("Y0005");
            }
            else if (mode.Equals("supernormal"))
            {
                currentProfitType = PROFIT_TYPES.SUPERNORMAL;
                openDialougue("Y0006");
            }
        }
        else
        {
            if (!priceCut)
            {
                if (mode.Equals("normal"))
                {
                    currentProfitType = PROFIT_TYPES.NORMAL;
                    openDialougue("Y0007");
                }
                else if (mode.Equals("subnormal"))
                {
                    currentProfitType = PROFIT_TYPES.SUBNORMAL;
                    openDialougue("Y0008");
                }
                else if (mode.Equals("supernormal"))
                {
                    currentProfitType = PROFIT_TYPES.SUPERNORMAL;
                    openDialougue("Y0009");
                }
            }
            else
            {
                if (mode.Equals("normal"))
                {
                    currentProfitType = PROFIT_TYPES.NORMAL;
                    openDialougue("Y00010");
                }
                else if (mode.Equals("subnormal"))
                {
                    currentProfitType = PROFIT_TYPES.SUBNORMAL;
                    openDialougue("Y00011");
                }
                else if (mode.Equals("supernormal"))
                {
                    currentProfitType = PROFIT_TYPES.SUPERNORMAL;
                    openDialougue("Y00012");
                }
            }
        }
    }

    /// <summary>
    /// Appends each row of the "Dialougue Data" array to the list for its id, so pages follow sheet
    /// order. seq is parsed (int.Parse throws on non-numeric text) but does not set the order.
    /// dialougueList must exist first, which Initialize ensures.
    /// </summary>
    private void getDataFromDatasheet()
    {
        JObject datasheet = DatasheetManager.getGameData();
        JArray dialougueRows = (JArray) datasheet["Dialougue Data"];

        foreach( JObject row in dialougueRows.Children<JObject>() )
        {
            DialougueObj data =  new DialougueObj();
            data.id = row["id"].ToString();
            data.seq = int.Parse( row["seq"].ToString() );
            data.text = row["text"].ToString();
            data.desc = row["desc"].ToString();

            List<DialougueObj> dList;
            if( !dialougueList.TryGetValue( data.id, out dList ) ) {
                dList = new List<DialougueObj>();
                dList.Add(data);
                dialougueList.Add( data.id, dList );
            } else {
                dialougueList[data.id].Add(data);
            }
        }
    }

    /// <summary>
    /// Shows page 0 on the lesson panel while the matching lesson asset appears after delayDuration
    /// through openLessonAsset.
    /// </summary>
    private static void startUpLessonBox(string id)
    {
        _lessonMainObj.SetActive(true);

        _lessonText.SetActive(true);

        string txt = dialougueList[id][0].text;
        _lessonText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );

        // A single-page lesson ends on the first press, so the button reads OK.
        if (dialougueList[id].Count == 1) //the lesson Dialogue are done

            _lessonBtnText.GetComponent<Text>().text = "OK";

        else
            _lessonBtnText.GetComponent<Text>().text = "Next";

        _selfRef.StartCoroutine( _selfRef.openLessonAsset(id, delayDuration) );
        _selfRef.StartCoroutine("animateText", _lessonText.GetComponent<Text>());
    }

    private static void endLessonBox()
    {
        closeBox(_lessonMainObj);
        closeLessonAsset();
    }

    /// <summary>
    /// Sets the header for currentProfitType and shows each report type once. On a repeat it closes
    /// the lesson panel and calls continueLesson, which moves on from the page 0 set by
    /// openDialougue; for a one-page report, 1 &gt;= 1, so the box ends and SimManager is told. A
    /// first showing marks the type and loads page 0 the way startUpLessonBox does.
    /// </summary>
    private static void startUpEOYBox(string id)
    {
        _lessonMainObj.SetActive(true);

        switch (currentProfitType)
        {
            case PROFIT_TYPES.SUBNORMAL:
                _lessonBoxHeaderTitleTextObj.GetComponent<Text>().text = "Subnormal Profit";

                if( hasShownReport[(int)PROFIT_TYPES.SUBNORMAL] ) //make sure it only shows once
                {
                    closeLessonAsset();
                    endLessonBox();
                    continueLesson();
                    return;
                }

                _selfRef.StartCoroutine( _selfRef.openLessonAsset(id, delayDuration) );
                hasShownReport[(int)PROFIT_TYPES.SUBNORMAL] = true;
                break;

            case PROFIT_TYPES.NORMAL:
                _lessonBoxHeaderTitleTextObj.GetComponent<Text>().text = "Normal Profit";

                if( hasShownReport[(int)PROFIT_TYPES.NORMAL] ) //make sure it only shows once
                {
                    closeLessonAsset();
                    endLessonBox();
                    continueLesson();
                    return;
                }

                _selfRef.StartCoroutine( _selfRef.openLessonAsset(id, delayDuration) );
                hasShownReport[(int)PROFIT_TYPES.NORMAL] = true;
                break;

            case PROFIT_TYPES.SUPERNORMAL:
                _lessonBoxHeaderTitleTextObj.GetComponent<Text>().text = "Supernormal Profit";

                if( hasShownReport[(int)PROFIT_TYPES.SUPERNORMAL] ) //make sure it only shows once
                {
                    closeLessonAsset();
                    endLessonBox();
                    continueLesson();
                    return;
                }

                _selfRef.StartCoroutine( _selfRef.openLessonAsset(id, delayDuration) );
                hasShownReport[(int)PROFIT_TYPES.SUPERNORMAL] = true;
                break;
        }

        _lessonText.SetActive(true);

        string txt = dialougueList[id][0].text;
        _lessonText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );

        if (dialougueList[id].Count == 1) //the lesson Dialogue are done

            _lessonBtnText.GetComponent<Text>().text = "OK";

        else
            _lessonBtnText.GetComponent<Text>().text = "Next";

        _selfRef.StartCoroutine("animateText", _lessonText.GetComponent<Text>());
    }

    /// <summary>
    /// Mini lessons reuse the board box and the close button; only the lesson asset named id is
    /// shown, with no sheet text.
    /// </summary>
    private void startUpSmallLessonBox( string id )
    {
        _mainDialogue.SetActive(true);
        _selfRef.BOARD_BOX.SetActive(true);
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(true);

        _selfRef.StartCoroutine( _selfRef.openLessonAsset(id, delayDuration) );
    }


    private void endSmallLessonBox()
    {
        _mainDialogue.SetActive(false);
        _selfRef.BOARD_BOX.SetActive(false);
        _selfRef.CLOSE_EVERYTHING_BUTTON.SetActive(false);
    }

    /// <summary>
    /// Advances currSeqIx. Past the last page it closes the lesson panel and reports to SimManager
    /// according to the simulation state; otherwise it shows that page. For 3 pages, index 1 shows
    /// Next and index 2 shows OK, since 2 + 1 equals the count.
    /// </summary>
    private static void continueLesson()
    {
        selfRef.StopCoroutine("animateText");
        List<DialougueObj> currObjList = dialougueList[currId];

        currSeqIx++;
        if (currSeqIx >= currObjList.Count)
        {
            endLessonBox();
            if( !SimManager.selfRef.var._isSimulating )
            {
                SimManager.selfRef.finishedInfoDialougue();
            }
            else
            {
                SimManager.selfRef.finishedExeInfoDialougue();
            }
        }
        else
        {
            string txt = currObjList[currSeqIx].text;
            _lessonText.GetComponent<Text>().text = txt.Replace( "\\n", "\n" );
            selfRef.StartCoroutine("animateText", _lessonText.GetComponent<Text>());
            if (currSeqIx + 1 == currObjList.Count)

                _lessonBtnText.GetComponent<Text>().text = "OK";

            else
                _lessonBtnText.GetComponent<Text>().text = "Next";
        }
    }

    public static void okBtnLessonBox()
    {
        continueLesson();
    }

    /// <summary>
    /// Waits numSeconds, then activates the first child of the lesson asset whose name equals id;
    /// if no name matches, nothing is activated.
    /// </summary>
    private IEnumerator openLessonAsset(string id, float numSeconds)
    {
        yield return new WaitForSeconds(numSeconds);
        foreach (Transform child in _lessonAsset.transform)
        {
            if (child.name.Equals(id))
            {
                child.gameObject.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Returns null when no child has that name.
    /// </summary>
    private static GameObject getLessonAsset(string id)
    {
        foreach (Transform child in _lessonAsset.transform)
        {
            if (child.name.Equals(id))
            {
                return child.gameObject;
            }
        }

        return null;
    }

    /// <summary>
    /// Deactivates only the first active child, so if two assets are active only the first one
    /// found is hidden.
    /// </summary>
    private static void closeLessonAsset()
    {
        foreach (Transform child in _lessonAsset.transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
                break;
            }
        }
    }

    /// <summary>
    /// Does nothing once Toolbox reports completedInitialize. _selfRef and the static copies are
    /// set first because later static calls use them, and the dictionary is created before
    /// getDataFromDatasheet fills it.
    /// </summary>
    public void Initialize()
    {
        if( Toolbox.Instance.completedInitialize )
            return;

        _selfRef = this;

        initDialougue();
        initLessonThings();

        dialougueList = new Dictionary< string, List<DialougueObj> >();
        initDlogBoxes();
        getDataFromDatasheet();
    }
}
