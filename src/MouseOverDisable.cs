using UnityEngine;

/// <summary>
/// Deactivates disableList while the mouse is over this object.
/// </summary>
public class MouseOverDisable : MonoBehaviour {
	public GameObject[] disableList;
	
	void OnMouseEnter () {
		GenUtils.SetActiveObjects(ref disableList, false);
		}
	
	void OnMouseExit () {
		GenUtils.SetActiveObjects(ref disableList, true);
		}
	}
