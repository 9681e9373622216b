using UnityEngine;
[RequireComponent(typeof(TextMesh))]
public class MainVolumeDisplay : MonoBehaviour {
	//Shows the main Volume for all AudioSources... only really useful in testing, but useful there.
	
	private TextMesh txt;

	// Use this for initialization
	void Start () {
		txt = GetComponent<TextMesh>();
		}
	
	// Update is called once per frame
	void Update () {
		// AudioListener.volume is global, ranging from 0 to 1, and shown to two decimals.
		txt.text = AudioListener.volume.ToString ("0.00");
		}
	}
