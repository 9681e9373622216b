using UnityEngine;

public class RTSNavNode : MonoBehaviour
{
	public RTSNavNode[] adjecentNodes;
	public int[] jumpCosts;

	// Use this for initialization
	void Start () 
	{
		NavNodeInit();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Hides the node's renderer so the marker cannot be seen during play.
	/// </summary>
	public void NavNodeInit()
	{
		//Hide "placeholder" in game
		if( renderer != null )
		{ renderer.enabled = false; }
	}
}
