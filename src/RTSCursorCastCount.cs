/*
 * Shows how many casts one beacon mode has left on a cursor and turns a wait icon on when none
 * remain. At start the object removes itself if that mode has no cast limit.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class RTSCursorCastCount : MonoBehaviour 
{

    TextMesh txt;

    public RTSCursor myCursor;

    public int mode;

    public GameObject waitIcon;
    public string waitIconName = "waitIcon";

	void Start () 
    {

        txt = GetComponent<TextMesh>();

        // Without an assigned cursor, the first cursor found in the scene is used, whatever its
        // team.
        if (myCursor == null)
        {

            myCursor = FindObjectOfType<RTSCursor>();

        }

        //Destroy the icon if no cast limit for mode
        if (myCursor != null)
        {

            if (myCursor.outputParameters.castLimits[mode] <= -1)
            {

                Destroy(this.gameObject);

            }
        }

        // A child named waitIconName serves as the icon when none is assigned.
        if (waitIcon == null && transform.Find(waitIconName) != null)
        {

            waitIcon = transform.Find(waitIconName).gameObject;
        }

	}

	// Update is called once per frame
	void Update () 
    {


        if (myCursor != null)
        {

            int castsLeft = myCursor.GetCastsLeft(mode);

            txt.text = castsLeft.ToString();

            if (waitIcon != null)
            {
                // Zero or fewer casts left shows the icon.
                if (castsLeft <= 0)
                {

                    waitIcon.SetActive(true);

                }
                else
                {

                    waitIcon.SetActive(false);

                }
            }
        }


    }
}
