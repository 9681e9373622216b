using UnityEngine;

/// <summary>
/// A click on this object deactivates disableList until mouse button 0 is released.
/// </summary>
public class MouseClickDisable : MonoBehaviour {
	public GameObject[] disableList;
	protected bool disableMode;
	
	void OnMouseDown () {
		disableMode = true;
		}
	
	void Update () {
		if(Input.GetMouseButtonUp(0) && disableMode){
			GenUtils.SetActiveObjects(ref disableList, true);
			disableMode = false;
			}
		
		if(disableMode){
			GenUtils.SetActiveObjects(ref disableList, false);
			}
		}
	}
