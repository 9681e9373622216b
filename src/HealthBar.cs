using UnityEngine;

/// <summary>
/// Health bar.
/// </summary>
public class HealthBar : MonoBehaviour {
	
	float fullScale;
	Vector3 origScale;
	float ratio;
	public Killable subject;
	public int maxHealth=10;
	public int health=10;
	// Use this for initialization
	void Start () {
		//Sets Full Scale
		fullScale=transform.localScale.x;
		origScale=transform.localScale;
		//Auto Locate Subject.
		if(subject==null){
			subject= GenUtils.GetFirstAncestorOfType<Killable>(transform);
		}
		
	}
	
	// Update is called once per frame
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		//Gets It if it is.
		if(subject!=null){
			health=subject.health;
			maxHealth=subject.maxHealth;
		}
		//limits it.
		if(health>maxHealth){
			// Health is capped at maxHealth, not held above zero, so a negative value gives a
			// negative scale.
			health=maxHealth;	
		}
		
		//Gets ratio. Scales bar size and position to suit.
		ratio = ((float)health/maxHealth);
		transform.localScale= new Vector3(fullScale*ratio,origScale.y,origScale.z );
	}
}
