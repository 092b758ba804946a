/*
 * Checks the first two touches against a texture and turns them into messages to every script on
 * this component's object: the first touch reports beginning and holding, the second holding and
 * ending.
 */
using UnityEngine;

public class touchmanger : MonoBehaviour {

    // Sends the button's own methods for the first and the second touch that hit its texture.
    public void TouchInput(GUITexture texture) {
        // Touch 0 ending and touch 1 beginning send nothing, and neither does a touch that misses
        // the texture.
        if (Input.touchCount > 0 && texture.HitTest(Input.GetTouch(0).position)) {
            switch (Input.GetTouch(0).phase) {
                case TouchPhase.Began:
                    SendMessage("OnFirstTouchBegin");
                    break;
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    SendMessage("OnFirstTouch");
                    break;
            }
        }

        if (Input.touchCount > 1 && texture.HitTest(Input.GetTouch(1).position)) {
            switch (Input.GetTouch(1).phase) {
                case TouchPhase.Moved:
                case TouchPhase.Stationary:
                    SendMessage("OnSecTouch");
                    break;
                case TouchPhase.Ended:
                    SendMessage("OnSecTouchEnd");
                    break;
            }
        }
    }
}
