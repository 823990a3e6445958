/*
 * Plays one-shot clips from audioClips through one scene instance, picked by the integer constants
 * below, which are positions in that array.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour {
    /// <summary>
    /// Set in Awake; with several AudioPlayers the last one to wake is used, and while it is null
    /// PlaySound does nothing.
    /// </summary>
    private static AudioPlayer instance;
    [Range(0f, 1f)]
    public float soundVolume = 1f;

    public AudioClip[] audioClips;

    private AudioSource audioSource;

    /// <summary>
    /// BUTTON_CLICK_CLOSE defaults to 0; each constant is an index into audioClips, so reordering
    /// the array, for example with the name sort, changes which clip each one plays.
    /// </summary>
    public static int BUTTON_CLICK_CLOSE;
    public static int BUTTON_CLICK_OPEN = 1;
    public static int COIN_COLLECTED_1 = 2;
    public static int COIN_COLLECTED_2 = 3;
    public static int COIN_COLLECTED_3 = 4;
    public static int COIN_DROP_1 = 5;
    public static int COIN_DROP_2 = 6;
    public static int COIN_DROP_3 = 7;
    public static int NEGATIVE_FB_SND = 8;
    public static int NEXT_TURN_SND = 9;
    public static int POSITIVE_FB_SND = 10;
    public static int UNUSED = 11;
    
    [ContextMenu("Sort Audio alphabetically")]
    void DoSortAudioClips()
    {
        System.Array.Sort(audioClips, delegate (AudioClip a, AudioClip b) {
            return a.name.CompareTo(b.name);
        });
    }

    void Awake() {
        instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public static void PlaySound(int soundID) {
        if (instance == null) {
            return;
        }
        instance.playSoundNow(soundID);
    }

    void playSoundNow(int soundID) {
        if (soundVolume > 0) {
            // A volume of 0 skips playback; an id outside audioClips throws
            // IndexOutOfRangeException.
            audioSource.PlayOneShot(audioClips[soundID], soundVolume);
        }
    }
}
