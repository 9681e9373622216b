using UnityEngine;

/// <summary>
/// Crowd pusher.
/// </summary>
public class CrowdPusher : MonoBehaviour {
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () {
	
	}
	/// <summary>
	/// Update is called once per frame
	/// </summary>
	void Update () {
	
	}
	/// <summary>
	/// Has no behaviour; every handler is empty.
	/// </summary>
	void OnTriggerEnter( Collider other) {
	}
}
