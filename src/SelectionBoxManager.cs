using UnityEngine;

/// <summary>
/// Screen-space drag box: anchored where activateKey goes down, its other corner follows the mouse
/// while the key is held, and selection mode ends when it is released.
/// </summary>
public class SelectionBoxManager : MonoBehaviour {
	public KeyCode activateKey = KeyCode.Mouse0;
	public float selectionThreshold = 1;
	
	private bool selectionModeSwitch = true;
	private bool selectionMode;
	private Vector3 anchor;
	private Vector3 corner;
	
	public bool SelectionModeSwitch{
		get{ return selectionModeSwitch; }
		set{ selectionModeSwitch = value; }
		}
	
	public bool SelectionMode{
		get{ return selectionMode; }
		}
	
	void Update () {
		if(selectionModeSwitch && Input.GetKeyDown(activateKey)){
			selectionMode = true;
			anchor = Input.mousePosition;
			corner = anchor;
			}
		if(selectionMode && Input.GetKey(activateKey)){
			corner = Input.mousePosition;
			}
		if(Input.GetKeyUp(activateKey)){
			selectionMode = false;
			}
		}
	
	public float CornersDistance(){
		return Vector3.Distance(anchor, corner);
		}
	
	public bool IsInSelectionBox(Transform t){
		Vector3 p = Camera.main.WorldToScreenPoint(t.position);
		return p.x >= Mathf.Min(anchor.x, corner.x) && p.x <= Mathf.Max(anchor.x, corner.x) &&
			p.y >= Mathf.Min(anchor.y, corner.y) && p.y <= Mathf.Max(anchor.y, corner.y);
		}
	
	public void DisableSelectionMode(){
		selectionMode = false;
		corner = anchor;
		}
	}
