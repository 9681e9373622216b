using UnityEngine;

/// <summary>
/// Trigger sphere that collects units of other teams and this team, sorted into fixed arrays that
/// RefreshLists compacts every frameCheck frames.
/// </summary>
[RequireComponent (typeof (SphereCollider))]
public class RTSRadar: MonoBehaviour{
	
	//OPTIMAL
	public static int storeSize=60;
	//Storing Sizes
	public RTSUnit[] localAllies=new RTSUnit[storeSize];
	public RTSUnit[] localEnemies=new RTSUnit[storeSize];
	
	//Overridables
	public int intTeamNumber;
	
	//Control.
	public RTSCommander myCommander;
	public RTSUnit subject;
	
	//Display
	private int enemyCount;
	private int allyCount;
	private int allyThreatRating;
	private int enemyThreatRating;
	
	//Refreshing
	private int frameCount;
	private int frameCheck=15;
	
	//Range Check
	public float maxDistance=30f;
	public bool distanceCheck=true;
	
	
	//Initialisation
	void Start () {
		this.gameObject.layer=LayerMask.NameToLayer("Ignore Raycast");
		//Sync Commander
		Init();
	}
	
	public void Init(){
		//Add Subject to Ignore Collisons
		frameCount=UnityEngine.Random.Range(0,frameCheck-1);
		if(subject==null){
			subject=GenUtils.GetFirstAncestorOfType<RTSUnit>(transform);
		}
		if(subject!=null){
			intTeamNumber=subject.armyParameters.intTeamNumber;
			// Keeps the radar sphere from reacting to its own unit's collider.
			Physics.IgnoreCollision(this.collider, subject.collider);
		}
		SyncCommander();
		//Own Collisions
		this.collider.isTrigger=true;
		
		//Overall Init
		enemyCount=0;
		allyCount=0;
		enemyThreatRating=0;
		allyThreatRating=0;
		for(int i=0;i<storeSize;i++){
			localAllies[i]=null;
			localEnemies[i]=null;
		}

	}

	void SyncCommander(){
		if(myCommander==null){
			myCommander=RTSWhiteboard.FindCommander(intTeamNumber);
		}else if(subject!=null){
			if(myCommander.intTeamNumber!=subject.armyParameters.intTeamNumber){
				intTeamNumber=subject.armyParameters.intTeamNumber;
				myCommander=RTSWhiteboard.FindCommander(intTeamNumber);
			}
		}
	}
	
	//Updates every Frame.
	void Update () {
		if(frameCount>=frameCheck){
			SyncCommander();
			RefreshLists();
			frameCount=0;
		}
		frameCount++;

	}
	
	//Encounter Updater
	//Properties
	public int AllyThreatRating{
		get{return allyThreatRating;}
	}
	public int EnemyThreatRating{
		get{return enemyThreatRating;}
	}
	public int AllyCount{
		get{return allyCount;}
	}
	public int EnemyCount{
		get{return enemyCount;}
	}

	//Basics. Adds Targets to list.
	void OnTriggerEnter(Collider other){
		RTSUnit target= other.gameObject.GetComponent<RTSUnit>();
		//Assuming its a unit.
		if(myCommander!=null && target!=null){
			if(myCommander.IsAlly(target)){
				AddAlly(target);
			}else if(myCommander.IsEnemy(target)){
				AddEnemy(target);
			}

		}
	}

	
	//If is ally/enemy
	void AddEnemy(RTSUnit newEnemy){
		// Keeps one slot free, so at most Length-1 (59) units are stored; any more are dropped
		// without counting their threat.
		if(enemyCount+1<localEnemies.Length){
			// Once a unit is stored, further contacts with it are ignored until RemoveFarObjects
			// turns collisions back on, so each unit enters the list once.
			Physics.IgnoreCollision(newEnemy.collider,this.collider,true);
			localEnemies[enemyCount]=newEnemy;
			enemyThreatRating+=newEnemy.combatParameters.threatRating;
			enemyCount++;	
		}

	}
	void AddAlly(RTSUnit newAlly){
		if(allyCount+1<localAllies.Length){
			Physics.IgnoreCollision(newAlly.collider,this.collider,true);
			localAllies[allyCount]=newAlly;
			allyThreatRating+=newAlly.combatParameters.threatRating;
			allyCount++;
		}
	}
	
	public RTSUnit FindTarget(){
		//Receives all the Units Found in this list, ranked across. 
		RTSUnit[][] unitArray=RTSUtils.PrioritySort(ref localEnemies);
		// Walks priority buckets from highest to lowest and returns the closest unit in the first
		// non-empty one; null when no enemies are stored.
		for(int i=RTSWhiteboard.maxTargetPriority-1; i>=0; i--){
			RTSUnit pTarget=RTSUtils.FindClosestUnit(transform.position,ref unitArray[i]);
			if(pTarget!=null){
				return pTarget;
			}
		}
		return null;
	}

	//Maintenance. Say hi to Spaghetti
	[ContextMenu("RrefreshLists()")]
	public void RefreshLists(){
		// Dead units are removed first so the distance pass never reads a destroyed unit's
		// transform.
		RemoveDeadAllies();
		RemoveDeadEnemies();
		if(distanceCheck){
			RemoveFarObjects(ref localEnemies,ref enemyCount,ref enemyThreatRating, transform.position, maxDistance, this.collider);
			RemoveFarObjects(ref localAllies,ref allyCount,ref allyThreatRating, transform.position, maxDistance, this.collider);
		}
	}
	
	//Removal Functions
	public void RemoveDeadAllies(){
		RemoveDeadObjects(ref localAllies,ref allyThreatRating,ref allyCount);
	}
	public void RemoveDeadEnemies(){
		RemoveDeadObjects(ref localEnemies,ref enemyThreatRating,ref enemyCount);
	}
	
	//Annnd removal worker functions
	//array: Which array to be used. Use ref.
	//threatRating:Total Threat Rating
	//counter: Max Elements
	
	public void RemoveDeadObjects(ref RTSUnit[] list,ref int threatRating,ref int counter){
		// Threat is recomputed from the survivors, not adjusted, so it always matches the current
		// list.
		threatRating=0;
		for(int i=0;i<counter;i++){
			if(list[i]==null){
				for(int j=i;j<counter-1;j++){
					list[j]=list[j+1];
				}
				list[counter-1]=null;
				counter-=1;
				// Steps back so the entry shifted into slot i is checked too; e.g. nulls in slots
				// 2 and 3 are both removed.
				i--;
			}else{
				threatRating+=list[i].combatParameters.threatRating;
			}
		}
	}
	
	public void RemoveFarObjects(ref RTSUnit[] list, ref int counter, ref int threatRating, Vector3 refPos, float distLimit, Collider col){
		threatRating=0;
		for(int i=0;i<counter;i++){
			if(list[i]!=null){
				if(Vector3.Distance(list[i].transform.position,refPos)>=distLimit){
					// Re-enables collision so the unit can trigger OnTriggerEnter again if it
					// comes back into range.
					Physics.IgnoreCollision(list[i].collider,col,false);
					for(int j=i;j<counter-1;j++){
						list[j]=list[j+1];
					}
					list[counter-1]=null;
					counter-=1;
					i--;
				}else{
					threatRating+=list[i].combatParameters.threatRating;
				}
			}
		}	
	}

}
