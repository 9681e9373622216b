using UnityEngine;

[RequireComponent(typeof(SphereCollider))]
public class CrowdClearer : MonoBehaviour {
	//Pushback Factor to increase distance.
	public float pushbackFactor = 0.25f;
	public float clearanceDist = 2f;
	public float farDist = 10f;

	public int crowdCount=2;
	public float clearingTime=1.5f;
	//Store the list of transforms involved in the contact.
	//It will be cleared off when they have all moved away.
	public RTSUnit[] encounterList=new RTSUnit[50];
	//The index of next object
	int ec;
	//Previous Position. Used to determine if the object has moved.
	Vector3 prevPos;
	
	//Every time the object has to move, check against list.
	bool hasMoved;

	// Use this for initialization
	void Start () {
		prevPos=transform.position;
		GetComponent<SphereCollider>().isTrigger=true;

	}
	
	// Update is called once per frame
	void Update () {
		hasMoved = prevPos!= transform.position;
		CheckDistance();
		prevPos=transform.position;
	}

	/// <summary>
	/// Units from another root get recorded, stop colliding with this sphere, and are pushed away
	/// once.
	/// </summary>
	void OnTriggerEnter(Collider other){

		RTSUnit u=other.gameObject.GetComponent<RTSUnit>();
		//When agents within same Object, pass.
		if(u!=null && other.transform.root!=transform.root){
			AddEncounter(u);
			Physics.IgnoreCollision(other,this.collider);
			PushUnit(u);
		}
		prevPos=transform.position;

	}
	//Add the object which just collided.
	void AddEncounter(RTSUnit u){
		//If its still lesser. Otherwise just effectively, Null Point exceptions.
		if(ec < encounterList.Length){
			//Add agent
			encounterList[ec]=u;
			//Update Crowd Count
			ec++;
		}
	}
	//Check against all items in collision buddies list.
	void CheckDistance(){
		for(int i=0;i< encounterList.Length;i++){
			if(encounterList[i]!=null){
				//Get two distances, for removal and clearance checking.
				float dist=Vector3.Distance(encounterList[i].transform.position,transform.position);
					// Units beyond farDist leave the list and collide again; later entries shift
					// down one slot, and the one shifted into slot i is checked next.
					if(dist >= farDist){
						Physics.IgnoreCollision(encounterList[i].collider,this.collider,false);
						ec-=1;
						//Effectively Removes the current unit.
						for(int j=i;j<encounterList.Length-1;j++){
							encounterList[j]=encounterList[j+1];
					}
						encounterList[encounterList.Length-1]=null;
						i--;
				}else{
					// Only an obstacle that moves this frame pushes nearby units; a still one
					// leaves them alone.
					if(hasMoved){
						if(dist<clearanceDist){
							PushUnit(encounterList[i]);
						}
					}
				}
			}
		}
	}
	
	void PushUnit(RTSUnit u){
		//Basic Sanity Check. Crowd Size is based on Encounter List.
		//Instead of Pushing agents in constant contact, it just pushes away the crowds.
		//The distances should be set at 1.5 5 for this.
		if(ec >= crowdCount){
			PushUnit(u, false);	
		}
	}

	//postMode is for arrived and post-set agents.
	//E.g. This thing teleports and has new arrival. This pushes away the agents.
	void PushUnit(RTSUnit u, bool postMode){
		//When biting off this unit.
		if(!u.navigationParameters.crowdClearExempt){
			//Magnitude is how far the unit is. And it should be pushed back as well as possible.
			float magnitude=Vector3.Distance(u.transform.position,transform.position);
			Vector3 direction=u.transform.position-transform.position;
			direction.Normalize();
			// The push grows with distance: a unit 2 away with factor 0.25 moves 0.5 further out.
			direction*=pushbackFactor*magnitude;

			// breakTime holds the unit for clearingTime so its own navigation does not undo the
			// push right away.
			u.navigationParameters.breakTime=clearingTime;
			u.navigationParameters.manPost=false;
			//This is for initial movements.
			//Think about pushing to teleports. It'll work.
			if(postMode){
				// postMode moves the unit's post too, so it stays at the new spot instead of
				// walking back.
				u.SetPost(u.transform.position+direction,false);
				u.MoveToPost();
			}else{
				u.navigationParameters.v3Destination=u.transform.position+direction;
			}
		}

	}
}
