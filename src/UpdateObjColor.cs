/*
 * Empty component whose Update does nothing each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpdateObjColor : MonoBehaviour {

    void Update () {

    }
}
