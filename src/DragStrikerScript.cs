/*
 * Turns a drag on a handle into a striker shot. A press records the handle position, but only
 * while the striker is at rest. On release, the offset from that point gives the static
 * strikerDirection, and its length, capped at 5, gives the static force. StrikerMomentum then
 * fires the striker, or for a very short pull returns the game to the alignment step.
 */
using UnityEngine;

public class DragStrikerScript : MonoBehaviour
{

    public static Vector3 strikerDirection;
    public static float force;
    Vector3 sourcePos;
    Vector3 destinationPos;
    bool isPressed;
    public GameObject strikerGO;
    public GameObject readyToStrikePlayer_1;
    public GameObject readyToStrikePlayer_2;

    float strikerSpeed = 10f;


    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {


        // The three gesture components must be on this object. OnDisable removes the same
        // handlers.
        GetComponent<TouchScript.Gestures.TransformGesture>().Transformed += OnDrag;
        GetComponent<TouchScript.Gestures.PressGesture>().Pressed += OnPressed;
        GetComponent<TouchScript.Gestures.ReleaseGesture>().Released += OnReleased;

    }


    void OnDisable()
    {

        GetComponent<TouchScript.Gestures.TransformGesture>().Transformed -= OnDrag;
        GetComponent<TouchScript.Gestures.PressGesture>().Pressed -= OnPressed;
        GetComponent<TouchScript.Gestures.ReleaseGesture>().Released -= OnReleased;


    }

    private void OnDrag(object sender, System.EventArgs e)
    {



        TouchScript.Gestures.TransformGesture gesture = sender as TouchScript.Gestures.TransformGesture;

        // apply the actual values to our transform
        gesture.ApplyTransform(gameObject.transform);

    }

    private void OnPressed(object sender, System.EventArgs e)
    {
        // A press while the striker is still moving is ignored. isPressed then stays false, and
        // the release cannot fire.
        if (strikerGO.GetComponent<Rigidbody>().velocity == Vector3.zero)
        {
            TouchScript.Gestures.PressGesture gesture = sender as TouchScript.Gestures.PressGesture;
            sourcePos = gesture.transform.position;
            isPressed = true;
        }
    }

    private void OnReleased(object sender, System.EventArgs e)
    {
        TouchScript.Gestures.ReleaseGesture gesture = sender as TouchScript.Gestures.ReleaseGesture;

        destinationPos = gesture.transform.position;
        strikerDirection = destinationPos - sourcePos;

        // For example, a release at (3,0,4) from (0,0,0) gives force 5, and longer pulls are
        // capped to 5.
        force = Vector3.Distance(sourcePos, destinationPos);

        if (force >= 5f)
        {
            force = 5f;
        }
        if (isPressed)
            StrikerMomentum();
        isPressed = false;
        // Snaps the handle back to its rest offset after every release, whether or not a shot was
        // fired.
        transform.localPosition = new Vector3(0, 0, 0.1f);

    }

    void StrikerMomentum()
    {
        if (force >= 0.3f)
        {
            // The Y part is dropped and the direction normalised. In the example above this gives
            // (0.6,0,0.8) × 25 = (15,0,20), so 25 is the top speed.
            strikerGO.GetComponent<Rigidbody>().velocity = new Vector3(strikerDirection.normalized.x, 0f, strikerDirection.normalized.z) * force * 5f;
        }
        else
        {
            // A pull shorter than 0.3 cancels the shot and shows the ready-to-strike control
            // again, for player 1 on turn 0 and for player 2 otherwise.
            StandardTouchScript.isStrikerAlignment = true;
            StandardTouchScript.isReadyToStrike = false;
            if (StandardTouchScript.playerTurn == 0)
            {
                readyToStrikePlayer_1.SetActive(true);
                readyToStrikePlayer_2.SetActive(false);
            }
            else
            {
                readyToStrikePlayer_1.SetActive(false);
                readyToStrikePlayer_2.SetActive(true);
            }


        }


    }

    // Update is called once per frame
    void Update()
    {
    }
}
