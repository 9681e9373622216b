/*
 * Copies this TextMesh's text and font size to child TextMeshes, recursing down; a child with no
 * TextMesh ends that branch.
 */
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
	/// qacTextMesh is set only in Start, so before then this call does nothing.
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

	private void SyncText(TextMesh parentText) {
		if (parentText != null) {
			foreach (Transform child in parentText.transform) {
				TextMesh childText = child.GetComponent<TextMesh> ();
				if (childText != null) {
					childText.text = parentText.text;
					childText.fontSize = parentText.fontSize;
					SyncText (childText);
				}
			}
		
		}

	}
}
