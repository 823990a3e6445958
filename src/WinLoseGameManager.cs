/*
 * Shows the win and lose panels for stages 1 and 2, and Awake sets selfRef so other code can reach
 * it. The stage 2 loss plays as a timed sequence, and the retry and quit buttons appear only when
 * showPanelButtons is called.
 */
using UnityEngine;

public class WinLoseGameManager : MonoBehaviour
{

    public static WinLoseGameManager selfRef = null;

    public GameObject WIN_GAME_PANEL;
    public GameObject LOSE_GAME_PANEL;

    public GameObject WIN_GAME_PANEL_STAGE2;
    public GameObject LOSE_GAME_PANEL_STAGE2;

    public GameObject LOSE_GAME_PANEL_STAGE2_PART1;
    public GameObject LOSE_GAME_PANEL_STAGE2_PART2;

    public GameObject LOSE_GAME_PANEL_RETRY_BTN;
    public GameObject LOSE_GAME_PANEL_QUIT_BTN;

    void Awake()
    {
        selfRef = this;
    }

    public void showWinGamePanel(int stage)
    {
        // Stages other than 1 and 2 show nothing; only stage 1 also sends a win event with the
        // year, the money cast to int and the label "win".
        switch (stage)
        {
            case 1:
                {
                    WIN_GAME_PANEL.SetActive(true);
                    TGASDKDalnonexPathtoMonopoly.Event.WinTheGame.Send(SimManager.selfRef.year, (int)SimManager.selfRef.var._money, "win");
                }
                break;
            case 2:
                {
                    WIN_GAME_PANEL_STAGE2.SetActive(true);
                }
                break;
        }

    }

    public void showLoseGamePanelStage2()
    {
        LOSE_GAME_PANEL_STAGE2.SetActive(true);
        LOSE_GAME_PANEL_STAGE2_PART1.SetActive(true);
        // Invoke calls its target by method name, so renaming either follow-up breaks the chain:
        // part 1 shows at once, part 2 after 2 seconds and the dialogue after 4.
        Invoke("showLosePanelStage2Part2", 2f);
    }

    void showLosePanelStage2Part2()
    {
        LOSE_GAME_PANEL_STAGE2_PART1.SetActive(false);
        LOSE_GAME_PANEL_STAGE2_PART2.SetActive(true);

        Invoke("showLosePanelStage2Dialogue", 2f);
    }

    void showLosePanelStage2Dialogue()
    {
        DialougueManager.selfRef.endGame2Dlog();
    }

    public void showPanelButtons()
    {
        LOSE_GAME_PANEL_RETRY_BTN.SetActive(true);
        LOSE_GAME_PANEL_QUIT_BTN.SetActive(true);
    }
}
