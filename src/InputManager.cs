/*
 * Each frame this drags the main orthographic camera with a touch that began off the UI and lets
 * touches collect coins, mapping screen pixels to world units through one pixels-per-unit value
 * taken from screen height and orthographicSize. Update runs the pan step when the static
 * enableCameraPanning flag is set, then the coin step. Initialize must run before Update, because
 * it stores the static instance and the EventSystem that both steps query.
 */
using UnityEngine;

public class InputManager : MonoBehaviour
{
    private static InputManager _selfRef;
    public GameObject eventObj;

    UnityEngine.EventSystems.EventSystem eventSystem;

    private Vector3 pos;
    public static bool enableCameraPanning = true;

    public bool enableBounds;

    private float minX = -6.88f;

    private float maxX = 12.51f;
    private float topY = 4.56f;
    private float bottomY = -4.82f;

    public float cameraSensitivity;

    private bool _firstTouchIsNotUI;

    public static InputManager selfRef
    {
        get
        {
            return _selfRef;
        }
    }

    public void Initialize()
    {
        // Setup is skipped when Toolbox reports initialization complete, leaving the instance and
        // eventSystem unchanged.
        if (Toolbox.Instance.completedInitialize)
            return;

        //set singleton for ref access
        _selfRef = this;
        enableCameraPanning = true;
        eventSystem = eventObj.GetComponent<UnityEngine.EventSystems.EventSystem>();
    }

    void Start()
    {
        cameraSensitivity = 1f;
    }

    //Very sloppy. Executes a drag of directional drag of held touch
    //to move the camera accordingly.
    private void processDragCam()
    {
        if (UITouchHandler.Up())
        {
            // Clearing the flag on release means the next drag needs a fresh press that is not
            // over UI.
            _firstTouchIsNotUI = false;
        }

        if (UITouchHandler.Down())
        {
            Vector2 deltaPos = UITouchHandler.DeltaPositionAlt();

            // Only a press that is not over a UI object arms panning, and the camera does not move
            // on the press frame itself.
            if (this.eventSystem.IsPointerOverGameObject() == false)
            {
                _firstTouchIsNotUI = true;
            }

            return;
        }

        if (UITouchHandler.Moved() && _firstTouchIsNotUI)
        {
            Vector2 deltaPos = UITouchHandler.DeltaPositionAlt();

            //calculate ppu **based on ppu defined in main camera
            float ppu = (float)Screen.height / (Camera.main.orthographicSize * 2f);

            //calculate difference relative to ppu coordinates
            Vector2 relativeDist = new Vector2(deltaPos.x / ppu, deltaPos.y / ppu);

            //adjust camera
            Camera.main.transform.position += new Vector3(-relativeDist.x, -relativeDist.y, 0f);


            //enact art asset artificial  boundaries 
            if (enableBounds)
            {
                // Clamping after the move keeps the camera inside the fixed rectangle; z is kept
                // as it was.
                float clampedXPos = Mathf.Clamp(Camera.main.transform.position.x, minX, maxX);
                float clampedYPos = Mathf.Clamp(Camera.main.transform.position.y, bottomY, topY);

                Camera.main.transform.position = new Vector3(clampedXPos, clampedYPos, Camera.main.transform.position.z);
            }




        }
    }

    private void processTouchCoin()
    {
        
        // Nothing is collected while the pointer is over UI, no coins exist, or CoinManager is not
        // waiting for input.
        if (eventSystem.IsPointerOverGameObject() || CoinManager.selfRef.getCoinCount() <= 0 || !CoinManager.selfRef.waitingForPlayerInput)
        {
            return;
        }


        for (int i = 0; i < UITouchHandler.getCurrentTouchCount(); i++)
        {
            if (UITouchHandler.Touching(i))
            {
                //check if coin is touched
                Vector3 inputPt = UITouchHandler.GetPosition(i);
                //convert screen position to world position
                Vector3 worldPt = screenToGameWorldPt(inputPt);

                // The break after a hit means each touch collects at most one coin per frame.
                for (int j = 0; j < CoinManager.selfRef.getCoinCount(); j++)
                {
                    GameObject coin = CoinManager.selfRef.getCoin(j);

                    if (coin.GetComponent<BoxCollider2D>().bounds.Contains(worldPt))
                    {
                        CoinManager.selfRef.collectedCoin(coin);
                        break;

                    }
                    else
                    {
                        // These prints run for every coin the touch misses.
                        print(coin.GetComponent<BoxCollider2D>().bounds);
                        print("World Pt" + worldPt);

                        print("NOPE");
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rotation is ignored. For example, with the camera at the origin, a 1920x1080 screen and 108
    /// pixels per unit, the bottom-left corner is (-8.89, -5), so a touch at (960, 540) maps to (0,
    /// 0).
    /// </summary>
    public Vector3 screenToGameWorldPt(Vector3 inputPt)
    {

        float ppu = (float)Screen.height / (Camera.main.orthographicSize * 2f);

        Vector3 relativePt = new Vector3(inputPt.x / ppu, inputPt.y / ppu, 0f);

        //calculate bottom left app screen y pt
        Vector3 cameraPosOrigin = Camera.main.transform.position;
        // Zeroing z puts the result on the z = 0 plane rather than at the camera's depth.
        cameraPosOrigin.z = 0f;

        Vector3 bottomLeftScreenOrigin = cameraPosOrigin - new Vector3((Screen.width / 2f) / ppu, (Screen.height / 2f) / ppu, 0f);

        Vector3 convertedInputPosition = bottomLeftScreenOrigin + relativePt;

        return convertedInputPosition;
    }
        

    void Update()
    {
        if (enableCameraPanning)
        {
            processDragCam();
        }

        // Coin touches are checked every frame, even when panning is disabled.
        processTouchCoin();

    }
}
