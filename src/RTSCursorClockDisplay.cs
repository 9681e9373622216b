/*
 * Shows the cursor's remaining cast clock for one mode as text, and turns a wait icon on while
 * that clock is above zero.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class RTSCursorClockDisplay : MonoBehaviour
{
	public RTSCursor myCursor;
	public int mode;
	public GameObject waitIcon; 
	public string waitIconName = "highlight";
	
	private TextMesh txt;
	
	// Use this for initialization
	void Start () 
	{
		txt = GetComponent<TextMesh>();
		if ( myCursor == null)
		{ myCursor = FindObjectOfType<RTSCursor>(); }
		// With no icon assigned, a child named waitIconName is used if one exists.
		if ( waitIcon == null && transform.Find( waitIconName ) != null )
		{
			waitIcon = transform.Find( waitIconName ).gameObject;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		if ( myCursor != null )
		{
			float cd = myCursor.outputParameters.castClocks[mode];
			if ( cd > 0 )
			{
				// For example, a clock of 1.5 shows as "1.50".
				txt.text = cd.ToString("0.00");
				if ( waitIcon != null )
				{ waitIcon.SetActive( true ); }
			}
			else
			{ 
				txt.text = string.Empty; 
				if ( waitIcon != null )
				{ waitIcon.SetActive( false ); }
			}
		}
	}
}
