using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class ClickPlaySound : MonoBehaviour {
	// Use this for initialization
	void Start () {
		}
	
	// Update is called once per frame
	void Update () {
		}
	
	/// <summary>
	/// Needs a collider on this object for OnMouseDown to fire.
	/// </summary>
	void OnMouseDown(){
		audio.Play ();
		}
	}
