using UnityEngine;

public class TimerBonus : MonoBehaviour {

	public float timerBonus = 10f;

	// Use this for initialization
	void Start () {
		// Adds once, to one Timer found; without a Timer nothing happens.
		Timer timer = FindObjectOfType (typeof(Timer)) as Timer;

		if (timer != null) {
			timer.timer += timerBonus;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
