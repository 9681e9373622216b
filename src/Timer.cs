using UnityEngine;

/// <summary>
/// Seconds left; counts down each frame and stops at zero.
/// </summary>
public class Timer : MonoBehaviour {
	public float timer;
	
	void Update () {
		if(timer > 0){
			timer -= Time.deltaTime;
			}
		if(timer < 0){
			timer = 0;
			}
		}
	}
