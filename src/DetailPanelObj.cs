/*
 * Flags setting in which stages DetailPanelManager lists this page.
 */
using UnityEngine;

public class DetailPanelObj : MonoBehaviour
{
	
	// Properties
	public bool stage1;
	public bool stage2;
	
}
