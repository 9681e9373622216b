using UnityEngine;
using System;

/// <summary>
/// Unity adds these components when the script is attached; Start and Update rely on the Killable
/// and NavMeshAgent being present.
/// </summary>
[RequireComponent(typeof(CharacterController))]
[RequireComponent(typeof(Killable))]
[RequireComponent(typeof(NavMeshAgent))]
public class RTSUnit : MonoBehaviour {
	#region classdefs
	[Serializable]
	public class NavParams{
		public float breakTime;
		public Transform followTarget;
		
		public Vector3 v3Post;
		public Vector3 v3Destination;
				
		public RTSMoveCommandBeacon myMoveBeacon;
		
		public bool manPost = true;
		
		public float minFollowOffset = 2;
		public float maxFollowOffset = 5;
		
		public float navSpeed = 8;
		public float navAcceleration = 8;
		
		public float followChaseDistance = 13;
		
		public Vector3[] prevPosts = new Vector3[10];
				
		public bool crowdClearExempt;
				
		/// <summary>
		/// True when there is no move beacon at all, so a unit without orders counts as already
		/// arrived.
		/// </summary>
		public bool ArrivedAtBcn{
			get{
				return myMoveBeacon == null||myMoveBeacon.SubjectArrived;
				}
			}
		
		}
	
	[Serializable]
	public class ArmyParams{
		public int intTeamNumber; //For identifying ownership in games with multiple factions.
		public RTSCommander cdrMyCommander;
		public int orderCount; //var for storing how many orders a unit has in a system with linear orders such as Company of Heroes.
		public bool linkStandingOrders = true;
		
		}
	
	[Serializable]
	public class CombatParams{
		public string type; //What kind of unit is this?
		
		public RTSUnit attackTarget; //What unit are we currently set against attacking?
		
		public RTSNavZone safeZone;
				
		public bool unlimitedChase; //Will we follow the enemy forever?
		
		public float minAttackRange = 1; //How close does the target have to be before we attack it?
		public float maxAttackRange = 12; //How far away does it have to be before we will attack it?
		
		public float minChaseRange = 5; //How close to enemy units will we follow when chasing them?
		public float maxChaseRange = 30; //When chasing enemy units, how far from our last location fix will we chase?
		
		public float minCombatDistance = 1;
		
		public int combatHealth = 10; //How much health before retreating?
		public int bravery = 1; //How much bigger does the opposition have to be before we Retreat?
		
		public int threatRating = 1; //How dangerous to the enemy are we?
		public int targetPriority = 1; //How much does the enemy want to kill units like us?
		
		public float defaultFallbackDistance = 5;
				
		//Behavioural flags.
		public bool chaseEnemy = true; //Will we chase enemies at all?
		public bool focusFire;
		public bool callForHelp = true; //Will bring in other units in our faction to help.
		public bool returnFire = true; //Will we switch targets to whoever hurts us?
		
		
		//Return a deep copy of ourselves.
		public CombatParams CloneSelf(){
			return DeepCopy(this);
			}
		
		public static CombatParams DeepCopy(CombatParams other){
			CombatParams res = new CombatParams();
			res.attackTarget = other.attackTarget;
			res.type = other.type;
			res.maxAttackRange = other.maxAttackRange;
			res.minAttackRange = other.minAttackRange;
			res.maxChaseRange = other.maxChaseRange;
			res.minChaseRange = other.minChaseRange;
			res.minCombatDistance = other.minCombatDistance;
			res.combatHealth = other.combatHealth;
			res.bravery = other.bravery;
			res.threatRating = other.threatRating;
			res.targetPriority = other.targetPriority;
			res.defaultFallbackDistance = other.defaultFallbackDistance;
			res.safeZone = other.safeZone;
			
			res.chaseEnemy = other.chaseEnemy;
			res.unlimitedChase = other.unlimitedChase;
			res.focusFire = other.focusFire;
			res.callForHelp = other.callForHelp;
			res.returnFire = other.returnFire;
			
			return res;
			}
		
		}
	
	[Serializable]
	public class Indicators{
		public Transform graphicsRoot;
		
		public GameObject selectionTag;
		public GameObject targetTag;
		public GameObject healthBar;
		public GameObject navMarker;
		public GameObject retreatTag;
		public GameObject minimapMarker;
		
		public bool selectionSwitch;
		
		public Vector3 selectionTagOffset;
		public Vector3 targetTagOffset;
		public Vector3 healthBarOffset;
		
		public Vector3 minimapMarkerOffset = new Vector3(0, 10, 0);
		
		}
	
	[Serializable]
	public class ReferencePoints{
		public Transform hitCentre; //For firing center mass focussed shots at.
		public Transform[] gunMounts; //used to make bullets/ beams appear to come from the right place.
		}
	#endregion
	
	public NavParams navigationParameters = new NavParams();
	public ArmyParams armyParameters = new ArmyParams();
	public CombatParams combatParameters = new CombatParams();
	public Indicators indicators = new Indicators();
	public ReferencePoints refPoints = new ReferencePoints();
	
	public CombatParams origCombatParams;
	
	/// <summary>
	/// Large starting values mean "far away" until DistanceChecks has run once.
	/// </summary>
	private float targetDist = 100000f; //Distance to our chase target
	
	private float flwTargetDist = 100000f;
	
	private float postDist = 100000f; //Our distance from our Post.
	
	private float flwTgtToPost = 1000000; //how far away is our target (not current position) from our post?
	
	private float targetToPost = 100000f; //How far away is our chase target from our Post position?
		
	private RTSCommander.StandingOrders prevStandingOrders = new RTSCommander.StandingOrders();
	
	public NavMeshAgent nmaMyAgent;
	
	public RTSRadar rtsrMyRadar;
	
	private float rdistance;

	private bool chasing;	
	private bool retreating;
	
	private Killable myKillable;
	
	private GameObject mySelectionTag;
	
	private RTSWhiteboard rtswhtbdMyWhiteboard;
	
	private Vector3 origPos;
	
	private bool blMoving;
	private bool blAttacking;
	
	/// <summary>
	/// Runs once. The radar range is set before Init so the radar starts with the right reach.
	/// </summary>
	void Start () {
		origPos = transform.position;
		transform.parent = null;
		nmaMyAgent = GetComponent<NavMeshAgent>();
		rtsrMyRadar = GetComponentInChildren<RTSRadar>();
		// Radar reach is kept 10 beyond the chase range. For example, a chase range of 30 gives a
		// reach of 40, so a target is seen a little before it can be chased.
		rtsrMyRadar.maxDistance = combatParameters.maxChaseRange + 10;
		rtsrMyRadar.subject = this;
		
		rtsrMyRadar.Init();
		
		rtswhtbdMyWhiteboard = FindObjectOfType<RTSWhiteboard>();
		
		SyncNavSpeed();
		
		
		//Work out where our visual reference points are.
		if(refPoints.hitCentre == null){
			refPoints.hitCentre = transform;
			}
		
		// An empty type falls back to the object name, which RTSUnitCounter matches against.
		if(combatParameters.type == string.Empty){
			combatParameters.type = name;
			}
		
		// A post of exactly Vector3.zero is treated as unset. The whole post history is filled
		// with the spawn point so SetPrevPost never returns to the origin early.
		if(navigationParameters.v3Post == Vector3.zero){
			navigationParameters.v3Post = transform.position;
			
			for(int p = 0; p < navigationParameters.prevPosts.Length; p++){
				navigationParameters.prevPosts[p] = transform.position;
				}
			}
				
		myKillable = GetComponent<Killable>();
		
		// A tag is spawned only if the prefab has no RTSSelectionTag child. Otherwise the existing
		// child is used.
		if(indicators.selectionTag != null && GetComponentInChildren<RTSSelectionTag>() == false){ //We have a custom tag and no tag has been specified..
			GameObject tagInstance = Instantiate(indicators.selectionTag, transform.position+indicators.selectionTagOffset, Quaternion.identity) as GameObject;
			if(indicators.graphicsRoot == null){
				tagInstance.transform.parent = transform;
				}else{
				tagInstance.transform.parent = indicators.graphicsRoot.transform;
					}
					
			mySelectionTag = tagInstance;
			}else{
				RTSSelectionTag existingTag = GetComponentInChildren<RTSSelectionTag>();
				if(existingTag != null){
					mySelectionTag = existingTag.gameObject; //set the selection tag from the one on the unit
					}
				}
		
	
		
		if(indicators.healthBar != null && GetComponentInChildren<HealthBar>() == false){ //We have a custom bar and no selection bar has been specified..
			GameObject hBarInstance = Instantiate(indicators.healthBar, transform.position+indicators.healthBarOffset, Quaternion.identity) as GameObject;
			if(indicators.graphicsRoot == null){
				hBarInstance.transform.parent = transform;
				}else{
				hBarInstance.transform.parent = indicators.graphicsRoot;
					}
	
			indicators.healthBar = hBarInstance;
			}
		
		// The snapshot is taken after the type default above, so ResetCombatParams keeps that
		// type.
		origCombatParams = combatParameters.CloneSelf();
		
		if(indicators.minimapMarker != null && GetComponentInChildren<RTSMinimapMarker>() == false){ //We have a custom marker and no selection marker has been specified..
			GameObject markerInstance = Instantiate(indicators.minimapMarker, transform.position+indicators.minimapMarkerOffset, Quaternion.identity) as GameObject;
			if(indicators.graphicsRoot == null){
				markerInstance.transform.parent = transform;
				}else{
				Debug.Log ("Attach Minimap Marker");
				markerInstance.transform.parent = indicators.graphicsRoot;
				
				Debug.Log ("Minimap Marker Attached");
					}
			indicators.minimapMarker = markerInstance; 
			}
		
		}
	
	void OnDisable(){
		if(navigationParameters.myMoveBeacon != null){
			Destroy(navigationParameters.myMoveBeacon.gameObject);
			}
		}
	
	/// <summary>
	/// Order matters. TargetCheck measures its target's distance itself, because DistanceChecks
	/// runs after it. Movement handlers only write v3Destination, and SetDestination pushes the
	/// final value to the agent at the end.
	/// </summary>
	void Update () {
		CheckStandingOrders();		
		CheckSafeZones();
		TargetCheck();
		DistanceChecks();
		FightOrFlight();
		CheckChaseability();
		HandleAttack();
		
		if(!retreating){
			if(chasing){
				HandleChasing();
				}else{
					HandleMovementOrders();
				}
			MaintainMinCombatRange();
			}else{
				HandleRetreat();
				}
		
		HandleFollow();
		SetDestination();
		InternalMechanics();
		}
	
	public void SyncNavSpeed(){
		nmaMyAgent.speed = navigationParameters.navSpeed;
		nmaMyAgent.acceleration = navigationParameters.navAcceleration;
		}
	
	/// <summary>
	/// While linked, these four values are overwritten every frame, so edits made in the inspector
	/// or at runtime do not last; the radar reach follows the chase range.
	/// </summary>
	public void CheckStandingOrders(){
		//first we see if we are supposed to listen to the commander.
		if(armyParameters.linkStandingOrders && armyParameters.cdrMyCommander != null){
			combatParameters.combatHealth = armyParameters.cdrMyCommander.standingOrders.combatHealth;
			combatParameters.bravery = armyParameters.cdrMyCommander.standingOrders.bravery;
			combatParameters.maxChaseRange = armyParameters.cdrMyCommander.standingOrders.chaseRange;
			combatParameters.minCombatDistance = armyParameters.cdrMyCommander.standingOrders.minCombatRange;
			rtsrMyRadar.maxDistance = combatParameters.maxChaseRange + 10;
			}
		}
	
	public void DistanceChecks(){
		//Work out how far away our target is, if any.
		if(combatParameters.attackTarget != null){
			targetDist = Vector3.Distance(combatParameters.attackTarget.transform.position, transform.position);
			targetToPost = Vector3.Distance(combatParameters.attackTarget.transform.position, navigationParameters.v3Post);
			}else{
				// With no target, distances are set to 1000, which is outside the default attack
				// range of 12, so HandleAttack does not fire.
				targetDist = 1000;
				targetToPost = 1000;
				}
		//Work out how far away we are from our post, which infantry are maintaining as they run and gun, and any unit is required to when ordered to move
		//somewhere and fire on the way to prevent too great a deviation from their assigned path.
		postDist = Vector3.Distance(navigationParameters.v3Post, transform.position);
		
		// An active move beacon cancels any chase this frame.
		if(navigationParameters.myMoveBeacon != null){
			chasing = false;
			}
		
		//Where's our target?
		if(navigationParameters.followTarget != null){
			flwTargetDist = Vector3.Distance(navigationParameters.followTarget.position, transform.position);
			flwTgtToPost = Vector3.Distance(navigationParameters.followTarget.position, navigationParameters.v3Post);
			}
		}
	
	public void TargetCheck(){
		//Where do we find enemies?
		if(rtsrMyRadar != null){
			if(combatParameters.attackTarget == null){ //Attack move orders are based on picking up a target.
				combatParameters.attackTarget = rtsrMyRadar.FindTarget();	
			}else{
					// Drops a target that has left radar reach, measured now.
					if(Vector3.Distance(combatParameters.attackTarget.transform.position, transform.position) > rtsrMyRadar.maxDistance){//Clever way of dropping a target too far away.
						combatParameters.attackTarget = null;
						}
				}
			}
		if(combatParameters.attackTarget == null && navigationParameters.manPost){
			MoveToPost();
			}
		}
	
	public void CheckSafeZones(){
		//via the RTSNavZone.
		combatParameters.safeZone = FindClosestNavZone();
		if(combatParameters.safeZone != null && !combatParameters.safeZone.IsFriendly(this)){
			//hostile safe zone should be ignored.
			combatParameters.safeZone = null;
			}
		}
	
	public void HandleAttack(){
		blAttacking = false;
		//Trigger our weapons.
		if(combatParameters.attackTarget != null){
			// Reaches every component on this object and its children, such as RTSWeapon. Fire is
			// sent only while the target is inside the min/max attack band.
			BroadcastMessage("SetTarget", combatParameters.attackTarget, SendMessageOptions.DontRequireReceiver);
			if(targetDist <= combatParameters.maxAttackRange && targetDist >= combatParameters.minAttackRange){
				BroadcastMessage ("Fire", SendMessageOptions.DontRequireReceiver);
				blAttacking = true;
				}
			}
		}
	
	bool CheckChaseability(){
		if(combatParameters.chaseEnemy && navigationParameters.ArrivedAtBcn){
			//AI can't leave its post, nor can it chase enemies forever by default.
			if(combatParameters.attackTarget != null){
				// To start chasing, the target must be at least minChaseRange away, and both the
				// unit and the target must stay within maxChaseRange of the post.
				if(targetDist >= combatParameters.minChaseRange && postDist <= combatParameters.maxChaseRange && targetToPost <= combatParameters.maxChaseRange){		//Is the target close enough to chase?
					chasing = true;
					}else{
						if(combatParameters.unlimitedChase){ //Target is too far away to chase, so the unit has to be able to pursue forever to keep chasing!
							chasing = true;
							}else{
								chasing = false;
								if(targetDist > combatParameters.maxAttackRange && !combatParameters.unlimitedChase && !combatParameters.focusFire){ //Only write off a target if it's waaaay far away
									combatParameters.attackTarget = null;
									}
								}
						}
				}
			}else{
				chasing = false;
				}
		return chasing;
		}
	
	/// <summary>
	/// True means retreat. With no enemy threat, the unit never retreats.
	/// </summary>
	bool CheckFightOrFlight(){
		if(rtsrMyRadar.EnemyThreatRating <= 0){
			return false;
			}
		// Integer percent. For example, 7 of 20 health gives 35. It is compared against
		// combatHealth, which is also a percent.
		int healthPercent = (int)((float)myKillable.health/myKillable.maxHealth * 100);
		// Example: own threat 1 + allies 2 + bravery 1 = 4. Against an enemy rating of 3, the unit
		// fights. Against 4, it flees.
		if(combatParameters.threatRating+rtsrMyRadar.AllyThreatRating+combatParameters.bravery > rtsrMyRadar.EnemyThreatRating && healthPercent >= combatParameters.combatHealth){
			return false;
			}else{
				//Ok so they are stronger than us or we have too few health.
				
				return true; //retreat!
				}
		}
	
	void FightOrFlight(){
		//Once retreating, only reconsider when the standing orders change.
		if(!retreating || ordersChanged()){
			retreating = CheckFightOrFlight();
			}
		}
	
	
	void HandleChasing(){
		//If we're attacking a single unit, we should follow it.
		
			if(chasing && combatParameters.attackTarget != null){
				
				// Stops minChaseRange short of the target. For example, a target 20 away with a
				// range of 5 gives a destination 15 along the line.
				Vector3 destDist = combatParameters.attackTarget.transform.position - transform.position;
				
				destDist.Normalize();
				destDist *= combatParameters.minChaseRange;
				
				navigationParameters.v3Destination = combatParameters.attackTarget.transform.position - destDist;
				}
		}
	
	void HandleMovementOrders(){
		//Work out where the thing is meant to be at this moment.
		if(!navigationParameters.ArrivedAtBcn && navigationParameters.myMoveBeacon != null){ //Its active.
			if(navigationParameters.manPost){ //is infantry, supposed to attack stuff on the way.
				navigationParameters.v3Destination = navigationParameters.myMoveBeacon.transform.position;
				}
			//vehicles will ignore things within weapons range on the way, cause otherwise they will go nutty chasing little squishies and lose their orders.
			//Bulldozer needs to be able to ignore stuff it's consuming.
			}else{ //No active move beacon.
				if(navigationParameters.manPost){ //Post are non-aggro.
					MoveToPost();
					}
				}
		}
	
	/// <summary>
	/// When the target gets within minCombatDistance, the unit backs off by minChaseRange.
	/// </summary>
	void MaintainMinCombatRange(){
		if(combatParameters.attackTarget != null){
			if(targetDist <= combatParameters.minCombatDistance){
				//Goottem Thuddium torpedoes man! Get away!
				TacticalRetreat(combatParameters.minChaseRange);
				}
			}
		}
	
	void HandleRetreat(){
		//Still heading for our move beacon?
		if(!navigationParameters.ArrivedAtBcn){
			MoveToPost();
			// Clearing the flag makes FightOrFlight re-evaluate next frame.
			retreating = false; //and hold our fire till we get there or our player orders us to return to fire.
			}else{
				PermanentRetreat();
				}
		}
	
	void TacticalRetreat(float distance){
		if(combatParameters.attackTarget != null){
			// Points away from the target. For example, a target at (0,0,0) seen from (3,0,4) with
			// distance 5 gives a destination of (6,0,8).
			Vector3 destDist = transform.position - combatParameters.attackTarget.transform.position;
			destDist.Normalize();
			destDist *= distance;
			
			navigationParameters.v3Destination = transform.position + destDist;
			}
		}
		
	void PermanentRetreat(){
		// With no friendly zone, the fallback point becomes the new post, which pushes the old
		// post into history.
		if(combatParameters.safeZone == null){ //no zone. Just run away a bit.
			TacticalRetreat(combatParameters.defaultFallbackDistance);
			SetPost(navigationParameters.v3Destination);
			}else{
				// The zone is followed only if the post is more than defaultFallbackDistance from
				// it.
				if(Vector3.Distance(navigationParameters.v3Post, combatParameters.safeZone.transform.position) > combatParameters.defaultFallbackDistance){
					//Go to the safe zone, which will typically be progressively safer places further back.
					navigationParameters.followTarget = combatParameters.safeZone.transform; //follow should mean go to the unit's request.
					}
				}
		
				
		MoveToPost();
		
		//update move beacons to match what we're doing.
		if(navigationParameters.myMoveBeacon != null){
			navigationParameters.myMoveBeacon.transform.position = navigationParameters.v3Post;
			}
		}
	
	public void CancelRetreat(){
		retreating = false;
		}
	
	public void HandleFollow(){
		if(navigationParameters.followTarget != null){
			retreating = false;
			// Measured from the post, not from the unit. Small moves by the leader therefore do
			// not trigger a re-follow.
			if(flwTgtToPost >= navigationParameters.followChaseDistance){ //Only follow if your target gets sufficiently far away to make you start running.
				Vector3 followPosition = GetFollowOffsetPos(navigationParameters.followTarget.transform.position);
				navigationParameters.v3Destination = followPosition;
				SetPost(followPosition);
				}
			}else if(navigationParameters.myMoveBeacon != null && navigationParameters.manPost){ //Move beacons update the post if you have them.
				//update our post with the position of our move beacon.
				if(navigationParameters.myMoveBeacon.transform.position != navigationParameters.v3Post){
					SetPost(navigationParameters.myMoveBeacon.transform.position);
					}
				}
		}
	
	public Vector3 GetFollowOffsetPos(Vector3 anchor){
		return RTSUtils.PositionOffset(anchor, navigationParameters.minFollowOffset, navigationParameters.maxFollowOffset);
		}
		
	public void MoveToPost(){
		navigationParameters.v3Destination = navigationParameters.v3Post;
		}
	
	public void SetDestination(){
		nmaMyAgent.destination = navigationParameters.v3Destination;
		}
	
	void InternalMechanics(){
		//lie dormant
		if(navigationParameters.navSpeed <= 0f){
			transform.position = origPos;
			}
		
		//am I moving?
		blMoving = nmaMyAgent.remainingDistance >= 0.5f;
		rdistance = nmaMyAgent.remainingDistance;
		
		
		//show or hide the selection tag
		if(mySelectionTag != null){
			mySelectionTag.SetActive(indicators.selectionSwitch);
			}
		
		
		if(indicators.navMarker != null){
			indicators.navMarker.transform.position = nmaMyAgent.destination;
			}
			
		
		
		//Save current orders.
		prevStandingOrders.bravery = combatParameters.bravery;
		prevStandingOrders.chaseRange = (int)combatParameters.maxChaseRange;
		prevStandingOrders.combatHealth = combatParameters.combatHealth;
		prevStandingOrders.minCombatRange = (int)combatParameters.minCombatDistance;
		
		//manage behaviour changes.
		if(navigationParameters.breakTime > 0){
			//Our target went far enough away for us to break off pursuit, and give the enemy a chance to attack us.
			navigationParameters.breakTime -= Time.deltaTime;
			}else{
				// A breakTime of exactly -100 keeps manPost as it is. Any other expired value
				// forces manPost back to true each frame.
				if(navigationParameters.breakTime != -100){
					navigationParameters.breakTime = 0;
					navigationParameters.manPost = true;
					}
				}
		}
	
	public bool ordersChanged(){
		return prevStandingOrders.bravery != combatParameters.bravery ||
			prevStandingOrders.chaseRange != (int)combatParameters.maxChaseRange ||
			prevStandingOrders.combatHealth != combatParameters.combatHealth||
			prevStandingOrders.minCombatRange != (int)combatParameters.minCombatDistance;
		}
	
	public void SetDestination(Vector3 newDest){
		navigationParameters.v3Destination = newDest;
		SetDestination ();
		}
		
	public void SetPost(Vector3 newPost){
		SetPost(newPost, true);
		}
	/// <summary>
	/// mode sets manPost. Note that InternalMechanics resets manPost to true once breakTime is not
	/// positive and is not -100.
	/// </summary>
	public void SetPost(Vector3 newPost, bool mode){
		//delete the last prevPost
		
		navigationParameters.manPost = mode;
		
		
		// Shifts the history one step toward the end, which drops the oldest entry. There are ten
		// entries by default.
		for(int p = navigationParameters.prevPosts.Length - 1; p >= 1; p--){
			navigationParameters.prevPosts[p] = navigationParameters.prevPosts[p-1];
			}
		//shift the post to a safe place.
		navigationParameters.prevPosts[0] = navigationParameters.v3Post;
		
		//set it.
		navigationParameters.v3Post = newPost;
		}
	
	/// <summary>
	/// Pops the most recent previous post. The freed last slot becomes Vector3.zero.
	/// </summary>
	public void SetPrevPost(){
		navigationParameters.v3Post = navigationParameters.prevPosts[0];
		
		for(int p = 0; p < navigationParameters.prevPosts.Length - 1; p++){
			navigationParameters.prevPosts[p] = navigationParameters.prevPosts[p+1];
			}
		if(navigationParameters.prevPosts.Length > 0){
			navigationParameters.prevPosts[navigationParameters.prevPosts.Length - 1] = Vector3.zero;
			}
		}
	
	public void TakeDamage(int damage){
		myKillable.Damage(damage);
		}
	
	/// <summary>
	/// With returnFire set, the attacker replaces the current target.
	/// </summary>
	public void TakeDamage(RTSUnit attacker, int damage){
		myKillable.Damage(damage);
		
		//Unit might be told or wants to retaliate
		if(combatParameters.returnFire){
			combatParameters.attackTarget = attacker;
			}
		}
	
	public bool IsAlly(RTSUnit rtsuOther){
		// Requires a commander. There is no null check here.
		return armyParameters.cdrMyCommander.IsAlly(rtsuOther); //Use the commander to decide who we're aligned with.
		}
	
	public bool isMoving(){
		return blMoving;
		}
	
	public bool isAttacking(){
		return blAttacking;
		}
	
	public bool isRetreating(){
		return retreating;
		}
	
	public void ResetCombatParams(){
		combatParameters = origCombatParams.CloneSelf();
		}

	//Search through the commander's list of safe zones (presumed areas owned by commander) for one that is suitable to run back to.
	public RTSNavZone FindClosestNavZone(){
		if(armyParameters.cdrMyCommander == null){
			return null;
			}
		
		// Zones 10000 or more units away are never chosen.
		float closest = 10000;
		float dist = 0;
		RTSNavZone closestByFar = null;
	
		foreach(RTSNavZone rtszns in armyParameters.cdrMyCommander.myZones){
			//Go through each NavZone.
			if(rtszns != null){
				dist = Vector3.Distance(rtszns.transform.position, transform.position);
				if(dist < closest){
					// Only friendly zones are kept, so the result is the nearest friendly zone,
					// not simply the nearest zone.
					if(rtszns.IsFriendly(this)){
						closestByFar = rtszns;
						closest = dist;
					}
				}
			}
		}
		return closestByFar;
	}
	
	}
