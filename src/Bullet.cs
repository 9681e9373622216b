using UnityEngine;

/// <summary>
/// Base class holding only the damage amount, which RTSWeapon sets when it spawns.
/// </summary>
public class Bullet : MonoBehaviour {
	public int damage;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	}
