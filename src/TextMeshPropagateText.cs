using UnityEngine;

public class TextMeshPropagateText : MonoBehaviour {

	public bool autoSync = true;

	private TextMesh qacTextMesh;

	// Use this for initialization
	void Start () {
		qacTextMesh = GetComponent<TextMesh> ();
		SyncText (qacTextMesh);

	}

	/// <summary>
	/// Does nothing until Start has assigned qacTextMesh.
	/// </summary>
	void OnDrawGizmosSelected() {
		SyncText(qacTextMesh);
	}
	
	// Update is called once per frame
	void Update () {
		if (autoSync) {
			SyncText ();
		}
	}

	public void SyncText() {
		SyncText(qacTextMesh);
	}

	private void SyncText(TextMesh scd) {
		if (scd != null) {
			// Recursion reaches every descendant TextMesh, but a child lacking one blocks its own
			// subtree.
			foreach (Transform child in scd.transform) {
				TextMesh csd = child.GetComponent<TextMesh> ();
				if (csd != null) {
					csd.text = scd.text;
					csd.fontSize = scd.fontSize;
					SyncText (csd);
				}
			}
		
		}

	}
}
