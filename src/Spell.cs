using UnityEngine;

public class Spell : MonoBehaviour 
{
	/// <summary>
	/// The caster RTSSpell reads to find the casting unit and its team.
	/// </summary>
	public Caster myCaster;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
