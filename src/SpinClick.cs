using UnityEngine;

/// <summary>
/// A knob spun with the mouse: from a click on it until button 0 is released, ScrollDelta is the
/// mouse's horizontal movement since the last frame, and the knob turns about y by it.
/// </summary>
public class SpinClick : MonoBehaviour {
	private bool spinning;
	private float prevMouseX;
	private float scrollDelta;
	
	public float ScrollDelta{
		get{ return scrollDelta; }
		}
	
	void OnMouseDown () {
		spinning = true;
		prevMouseX = Input.mousePosition.x;
		}
	
	void Update () {
		scrollDelta = 0;
		if(spinning && !Input.GetMouseButton(0)){
			spinning = false;
			}
		if(spinning){
			scrollDelta = Input.mousePosition.x - prevMouseX;
			prevMouseX = Input.mousePosition.x;
			transform.Rotate(0, scrollDelta, 0);
			}
		}
	}
