/*
 * Shows on a TextMesh how many RTSUnits of one team and type exist, and shows a wait icon while
 * there are none.
 */
using UnityEngine;

[RequireComponent(typeof(TextMesh))]
public class RTSUnitCounter : MonoBehaviour {
	public string type;
	public int teamNo;
	private TextMesh txt;
	
	public GameObject waitIcon;
	public string waitIconName = "waitIcon";
	
	int frameCount = 0;
	int frameSkip = 10;
	
	// Use this for initialization
	void Start () {
		txt = GetComponent<TextMesh>();
		
		// An inspector-set icon wins; otherwise a direct child named waitIconName is used, if
		// present.
		if(waitIcon == null){
			if(transform.Find(waitIconName) != null){
				waitIcon = transform.Find(waitIconName).gameObject;
				}
		}
	
		}
	
	// Update is called once per frame
	void Update () {
		int actCount = GetUnitCount (teamNo, type);
		
		// The count is taken every frame but the text is written less often: with frameSkip 10 the
		// counter climbs 0 to 10, so text changes on every eleventh frame.
		if(frameCount >= frameSkip){
			txt.text = actCount.ToString ();
			frameCount = 0;
			}else{
				frameCount ++;
				}
			
		if(waitIcon != null){
			if(actCount <= 0){
				waitIcon.SetActive(true);
			}else{
				waitIcon.SetActive(false);
				}
			}
		}
	
	/// <summary>
	/// Scans all RTSUnits on each call; type matching ignores case, and "any" counts the whole
	/// team.
	/// </summary>
	public static int GetUnitCount(int tn, string tp){
		RTSUnit[] allUnits = FindObjectsOfType<RTSUnit>();
		
		int count = 0;
		foreach(RTSUnit rtsu in allUnits){
			if(rtsu.armyParameters.intTeamNumber == tn){
				//Check on type
				if(rtsu.combatParameters.type.ToLower() == tp.ToLower() || tp.ToLower() == ("Any").ToLower()){
					count ++;
					}
				}
			}
		
		return count;
		}
	}
