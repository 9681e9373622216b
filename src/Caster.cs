using UnityEngine;
/// <summary>
/// Casts spells by index; each index shares spellObjects, manaCost, castDelay and castClocks.
/// </summary>
[RequireComponent (typeof(Killable))]
public class Caster : MonoBehaviour {
	
	//What spell will be cast if the method is polled.
	public int castMode;
	public GameObject[] spellObjects;
	
	//Cast Delay (after mana cost);
	public float[] castDelay;
	private float[] castClocks;
	
	//Mana Control
	public int[] manaCost;
	public int mana=10;
	public int maxMana=10;
	public float regenDelay=1f;
	private float regenClock;

	void Start () {
		CastClockInit();
		ManaCostInit();
		CastDelaytInit();
	}
	
	void Update () {
		ManageManaRegen();
		ManageCastClocks();
	}
	
	//MAIN FUNCTIONS
	//Main Spell Casting Call
	[ContextMenu("Cast SpellTest")]
	virtual public GameObject CastSpellTest(){
		return CastSpell(castMode, transform.position+new Vector3(10,0,0));
	}
	
	public GameObject CastSpell(int mode){
		return CastSpell(mode,transform.position);
	}
	virtual public GameObject CastSpell(int mode,Vector3 pos){
		// Cast only when that spell's clock has run out and mana covers its cost; a cast that makes
		// a spell spends both.
		if(castClocks[mode]<=0 && mana>=manaCost[mode]){
			GameObject newSpell=ForceCastSpell(mode,pos);
			if(newSpell!=null){
				mana-=manaCost[mode];
				castClocks[mode]=castDelay[mode];
			}
			return newSpell;
		}
		return null;
		
	}
	
	virtual public GameObject ForceCastSpell(int mode, Vector3 pos){
		// ForceCastSpell skips the cooldown and mana checks and takes neither mana nor clock time.
		if(mode<spellObjects.Length && spellObjects[mode]!=null){
			GameObject newSpell=Instantiate(spellObjects[mode],pos,transform.rotation) as GameObject;
			Debug.Log("Caster:ForceCastSpell:"+newSpell.name);
			AssignCaster(newSpell);
			return newSpell;
		}
		return null;
	}
	
	//Assigns the caster to Spell;
	virtual protected void AssignCaster(GameObject spell){
		Spell sp= spell.GetComponent<Spell>();
		if(sp!=null){
			Debug.Log("Caster:AssignCaster:"+name);
			sp.myCaster=this;
		}
	}
	
	//INIT FUNCTIONS
	protected void CastClockInit(){
		castClocks=new float[spellObjects.Length];
		for(int i=0;i<castClocks.Length;i++){
			castClocks[i]=0;
		}
	}
	
	protected void ManaCostInit(){
		// Shorter cost or delay arrays are replaced by all-zero ones, so every spell becomes free
		// and immediate.
		if(manaCost.Length < spellObjects.Length){
			manaCost=new int[spellObjects.Length];
			for(int i=0;i<manaCost.Length;i++){
				manaCost[i]=0;
			}
		}
	}
	
	protected void CastDelaytInit(){
		if(castDelay.Length < spellObjects.Length){
			castDelay=new float[spellObjects.Length];
			for(int i=0;i<castDelay.Length;i++){
				castDelay[i]=0;
			}
		}
	}
	
	//MANAGEMENT FUNCTIONS
	//MANA
	
	//Mana increases every regenDelay
	void ManageManaRegen(){
		if(regenClock>0){
			regenClock-=Time.deltaTime;
			
		}else{
			// Adds one mana per regenDelay seconds; with regenDelay 1, going from 0 to 10 takes
			// about 10 seconds.
			regenClock=regenDelay;
			if(mana<maxMana){
				mana++;
			}else{
				mana=maxMana;
			}
		}
	}
	
	//CLOCKS
	//Cast Clocks for Each Spell
	void ManageCastClocks(){
		for(int i=0;i<castClocks.Length;i++){
			if(castClocks[i]>0){
				castClocks[i]-=Time.deltaTime;
			}else{
				castClocks[i]=0;
			}
		}
	}
}
