using UnityEngine;

/// <summary>
/// Moves the camera on x and z by the Horizontal and Vertical axes, speed units a second.
/// </summary>
public class MoveCam : MonoBehaviour {
	public float speed = 10;
	
	void Update () {
		Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		transform.position = transform.position + move * speed * Time.deltaTime;
		}
	}
