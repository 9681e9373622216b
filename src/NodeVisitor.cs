/*
 * Walks this object through visitList in order, pausing at each node, until the index runs past
 * the end of any of the three parallel arrays.
 */
using UnityEngine;

public class NodeVisitor : MonoBehaviour {

	public Transform[] visitList;
	public float[] stepList;
	public float[] stayTimeList;
	public bool moveSwitch;

	private int visitIndex;
	private float stayClock;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (moveSwitch && visitList.Length > visitIndex 
			&& stepList.Length > visitIndex && stayTimeList.Length > visitIndex) {
			if (transform.position != visitList [visitIndex].position) {
				// Step is a distance per frame, not scaled by deltaTime.
				transform.position = Vector3.MoveTowards (transform.position, visitList [visitIndex].position, stepList [visitIndex]);
			} else {
				if (stayClock < stayTimeList [visitIndex]) {
					stayClock += Time.deltaTime;
				} else {
					stayClock = 0;
					visitIndex += 1;
				}
			}
		}
	}
}
