/*
 * Holds the smiley that CivilianObj shows, floats and fades when a hire ends.
 */
using UnityEngine;

public class HireNonCanvasFB : MonoBehaviour
{
	public GameObject SMILEY_OBJ;
}
