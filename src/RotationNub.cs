using UnityEngine;

public class RotationNub : MonoBehaviour {

	public Transform anchor;
	protected Vector3 anchorDelta;
	protected Vector3 prevAnchorPos;

	// Use this for initialization
	void Start () {
		if (anchor != null) {
			// keep track of where the anchor is
			prevAnchorPos = anchor.position;
		}
		 
	}
	
	// Update is called once per frame
	void Update () {
		// Moving the nub by the anchor's displacement keeps their offset fixed, so both LookAt
		// calls face along one line.
		if (anchor != null) {
			// calculate how much the anchor has moved
			anchorDelta = anchor.position - prevAnchorPos;
		 
			// move the nub in the same way as the anchor
			transform.position = transform.position + anchorDelta;
		 
			// rotate the anchor to face the nub
			anchor.LookAt(transform.position);
		 
			// rotate the nub to face the anchor
			transform.LookAt(anchor.position);
		 
			// update where the anchor was so that we can see how much it moves next frame
			prevAnchorPos = anchor.position;
		} else {
			// A missing or destroyed anchor removes the nub itself.
			Destroy (gameObject);
		}
	}
}
