/*
 * Base for UI buttons: it reads press and release events from a UIButtonHandler on the same object
 * and attaches shared behaviour to them. Start subscribes, in order, the optional scale animation,
 * the optional click sound and logButtonUp to the handler's release event. logButtonUp records the
 * released object in a static field shared by every button, then raises OnUpEvent. Buttons whose
 * GameObject name matches a tutorial step also get handlers on OnUpEvent that stop the tutorial
 * and report that step. Subclasses override Start, call base.Start first, then add their own press
 * and release handlers, which run after the shared ones.
 */
using UnityEngine;

public class ButtonController : MonoBehaviour{
    #region

    public enum ButtonAnim { none, scale }
    public enum ButtonSoundType { none, open, close, toggleOpenClose }

    #endregion

    #region

    /// <summary>
    /// Filled in Awake, before any Start runs, so subclass Start methods can subscribe to it; the
    /// object must carry a UIButtonHandler.
    /// </summary>
    protected UIButtonHandler btnHandler;

    public string buttonId;
    public ButtonAnim _buttonAnim;
    public ButtonSoundType _buttonSound;

    /// <summary>
    /// One slot for all buttons; each release overwrites it, so it names the most recently released
    /// button anywhere in the scene.
    /// </summary>
    protected static GameObject _lastBtnUpped;
    public static GameObject lastBtnUpped { get { return _lastBtnUpped; } }

    /// <summary>
    /// Kept per instance, so each toggle button alternates on its own: first release plays open,
    /// second close, third open again.
    /// </summary>
    private bool playOpenSound = true;

    #endregion

    #region Event Dispatcher

    public delegate void ButtonOnUp();
    public event ButtonOnUp OnUpEvent;

    #endregion

    private void Awake(){
        btnHandler = GetComponent<UIButtonHandler>();
    }

    protected virtual void Start(){
        // The Animator is looked up on every event, so the object needs one whenever scale is
        // chosen.
        if (_buttonAnim == ButtonAnim.scale){
            btnHandler.OnDown += delegate {
                GetComponent<Animator>().SetTrigger("buttonScaleDown");
            };

            btnHandler.OnUp += delegate {
                GetComponent<Animator>().SetTrigger("buttonScaleUp");
            };
        }

        if (_buttonSound != ButtonSoundType.none){
            btnHandler.OnUp += delegate{
                if (_buttonSound == ButtonSoundType.open){
                    AudioPlayer.PlaySound(AudioPlayer.BUTTON_CLICK_OPEN);
                }
                else if (_buttonSound == ButtonSoundType.close){
                    AudioPlayer.PlaySound(AudioPlayer.BUTTON_CLICK_CLOSE);
                }
                else if (_buttonSound == ButtonSoundType.toggleOpenClose){
                    if (playOpenSound){
                        AudioPlayer.PlaySound(AudioPlayer.BUTTON_CLICK_OPEN);
                    }
                    else{
                        AudioPlayer.PlaySound(AudioPlayer.BUTTON_CLICK_CLOSE);
                    }
                    playOpenSound = !playOpenSound;
                }
            };
        }

        // Subscribed after the animation and sound handlers, so the record and OnUpEvent come
        // after them on each release.
        btnHandler.OnUp += logButtonUp;

        tutorialHandle();
    }

    protected void logButtonUp(){
        _lastBtnUpped = this.gameObject;
        if (OnUpEvent != null){
            OnUpEvent();
        }
    }

    #region Tutorial

    private readonly string ActionBtnId = "ActionBtn";
    private readonly string InfoBtnId = "SummaryBtn";
    private readonly string AchieveBtnId = "AchievementPanelBtn";
    private readonly string  AchieveCloseBtnId = "CloseAchieveExpandButton";
    private readonly string FwdBtnId = "FwdBtn";
    private readonly string BackBtnId = "BackBtn";

    /// <summary>
    /// Matches on the GameObject name, not on buttonId; a name that matches none of the ids adds
    /// nothing.
    /// </summary>
    private void tutorialHandle() {
        if(this.gameObject.name == ActionBtnId)
        {
            OnUpEvent += closeTutorial;
            OnUpEvent += finishActionBtnTut;
        }
        else if(this.gameObject.name == InfoBtnId)
        {
            OnUpEvent += closeTutorial;
            OnUpEvent += finishInfoBtnTut;
        }
        else if(this.gameObject.name == FwdBtnId || this.gameObject.name == BackBtnId)
        {
            OnUpEvent += closeTutorial;
            OnUpEvent += finishInfoArrowBtnTut;
        }
        else if(this.gameObject.name == AchieveBtnId)
        {
            OnUpEvent += closeTutorial;
            OnUpEvent += finishAchieveTut;
        }
        else if(this.gameObject.name == AchieveCloseBtnId)
        {
            OnUpEvent += closeTutorial;
            OnUpEvent += finishAchieveCloseTut;
        }
    }

    private void closeTutorial()
    {
        TutorialManager.selfRef.stopTutorial();
        // Removing itself while OnUpEvent is running does not affect the current call, because a
        // C# delegate's invocation list is fixed when it is invoked, so the finish handler
        // subscribed after it still runs this time.
        OnUpEvent -= closeTutorial;
    }

    private void finishActionBtnTut()
    {
        EventDirectorManager.selfRef.finishedActionBtnTut();
    }

    private void finishHireBtnTut()
    {
        EventDirectorManager.selfRef.finishedHireBtnTut();
    }

    private void finishInfoBtnTut()
    {
        EventDirectorManager.selfRef.finishedInfoBtnTut();
    }

    private void finishInfoArrowBtnTut()
    {
        EventDirectorManager.selfRef.finishedInfoArrowBtnTut();
    }

    /// <summary>
    /// Removes itself and adds closeTutorial and finishAchieveCloseTut back in, so the next release
    /// of the same button, which closes the list, stops the tutorial once more and reports the close
    /// step.
    /// </summary>
    private void finishAchieveTut()
    {
        EventDirectorManager.selfRef.finishedAchieveTut();
        OnUpEvent -= finishAchieveTut;
        OnUpEvent += closeTutorial;
        // Nothing in this class removes finishAchieveCloseTut, so from the third release on it
        // keeps reporting the close step while closeTutorial, having removed itself again, no
        // longer runs.
        OnUpEvent += finishAchieveCloseTut;
    }

    private void finishAchieveCloseTut()
    {
        EventDirectorManager.selfRef.finishedAchieveCloseTut();
    }

    #endregion

    #region Exit tap functions

    private void OnDisable(){
        if (_buttonAnim == ButtonAnim.scale)
        {
            // Puts back the full scale, so a button disabled between the scale-down and scale-up
            // triggers does not come back at its pressed size.
            this.transform.localScale = Vector3.one;
        }
    }
    #endregion
}
