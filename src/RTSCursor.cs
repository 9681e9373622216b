/*
 * Turns mouse, key and touch input into command beacons for one team. Each frame Update moves the
 * cursor to the raycast point, records what it hovers over, plants a beacon of the current mode
 * for the action keys and reads the mode and offset keys, while FixedUpdate counts down per-mode
 * cooldowns. PlantBeacon gates each cast by distance from the last plant, a per-mode cast limit
 * and a cooldown. PlantBeaconForce then instantiates the prefab and links it to the commander and
 * this cursor. Releasing the selection key selects the commander's units inside the selection box
 * and gives each one without a move beacon a new one.
 */
using UnityEngine;

public class RTSCursor : MonoBehaviour 
{

    /// <summary>
    /// Mode used in place of the key's own when an action lands on a unit and targetUnitOnClick is
    /// set.
    /// </summary>
    public int targetTagIndex = 3;

    /// <summary>
    /// Beacon prefabs indexed by mode; Start sizes the per-mode counters, clocks and click masks to
    /// match this array.
    /// </summary>
    public RTSCommandBeacon[] cmdBcnBeacons;

    /// <summary>
    /// Most recent beacon planted by an action key.
    /// </summary>
    public RTSCommandBeacon lastBeacon;

    /// <summary>
    /// When set, releasing an action key returns that key's mode to its default; every plant or
    /// mode sync overwrites it from the beacon prefab.
    /// </summary>
    public bool resetAfterCast = true;

    /// <summary>
    /// Cleared when a press starts over an exclusion area outside plant mode, which blocks planting
    /// until an action key is released.
    /// </summary>
    public bool armed = true;

    private RTSWhiteboard rtswhtbdMyWhiteboard;

    #region Cursor Parameters

    [System.Serializable]
    public class InputParams
    {
        public bool unitClickExcusive = false;
        public KeyCode kcActionKeyA = KeyCode.Mouse0;
        public KeyCode kcActionKeyB = KeyCode.Mouse1;
        public bool actOnKeyDownA = true;
        public bool actOnKeyDownB = true;
        public bool targetUnitOnClick = true;
        /// <summary>
        /// Added to the ray hit point to place the cursor; the default lifts it two units above the
        /// surface.
        /// </summary>
        public Vector3 surfaceOffset = new Vector3(0,2,0);
        public KeyCode selectionModeKey = KeyCode.Mouse0;
        public bool primaryTouchRestrict = true;
        public KeyCode[] primaryModeKeys;
        public KeyCode[] secondaryModeKeys;
        public KeyCode offsetCycleKey = KeyCode.Tab;
        public KeyCode[] offsetKeys;
        /// <summary>
        /// One offset per offset key; the active one is added to a pressed mode key's index to
        /// choose the beacon.
        /// </summary>
        public int[] offsetAmounts;
        public KeyCode altModeKey = KeyCode.LeftShift;
        public SelectionBoxManager selectionBox;
        public Camera hudCam;
        /// <summary>
        /// Per-mode click mask; choosing a mode copies it into clickable, which decides what the
        /// cursor ray can land on.
        /// </summary>
        public LayerMask[] modeClickables;
        public LayerMask clickable;
        public LayerMask exclusionMask;
        public LayerMask guiMask;
        public LayerMask unitMask;
        public LayerMask terrainMask;
        /// <summary>
        /// Corner distance the selection box must exceed to count as a drag rather than a click.
        /// </summary>
        public float selectionThreshold = 1;
    };
    public InputParams inputParameters = new InputParams();

    [System.Serializable]
    public class OutputParams
    {
        /// <summary>
        /// Per-mode cast limits; -1 or lower means unlimited.
        /// </summary>
        public int[] castLimits;
        public int[] castCounters;
        public float[] castClocks;
        //The purpose of menu-causing action commands is to activate them while they are in control, then turn them off
        //if invalid.  This is done by disabling the activating GameObject and checking this disable list conditionally.
        public GameObject[] actionModeADisableList;
        public GameObject[] actionModeBDisableList;
    };
    public OutputParams outputParameters = new OutputParams();

    [System.Serializable]
    public class ArmyParams
    {
        public int teamNumber = 0;
        public RTSCommander myCommander;
        public RTSUnit[] selectedUnits;
    };
    public ArmyParams armyParameters = new ArmyParams();

    /// <summary>
    /// Current modes of action keys A and B; Start records them as defaults, which key release
    /// restores when resetAfterCast is set.
    /// </summary>
    public int cursorModeA = 0;
    public int cursorModeB = 1;
    public int defaultCursorModeA;
    public int defaultCursorModeB;

    public int offset;
    public int offsetIndex = 0;
    /// <summary>
    /// For each offset slot, the last mode key index pressed for A and B, so returning to an offset
    /// restores that key's mode.
    /// </summary>
    int[] offsetMemModeA;
    int[] offsetMemModeB;

    public int moveBeaconIndex =1;

    #endregion

    #region Cursor Vars

    Vector3 v3MouseDown = Vector3.zero;

    /// <summary>
    /// Position of the cursor at the last plant; a new plant needs the cursor at least
    /// minBeaconProximity away from it.
    /// </summary>
    Vector3 v3PrevPlantPos = Vector3.zero;
    float minBeaconProximity = 2;


    public int PrimaryCursorMode
    {
        get { return cursorModeA; }
        set { cursorModeA = value; }
    }

    public int SecondaryCursorMode
    {
        get { return cursorModeB; }
        set { cursorModeB = value; }
    }

    public float CastClock
    {
        get { return castClock; }
    }

    public float CastDelay
    {
        get { return castDelay; }
    }

    /// <summary>
    /// castClock holds the cooldown of the last mode planted, and it only counts down while
    /// castDelay is positive.
    /// </summary>
    float castClock = 0;
    float castDelay = 0;

    bool unitHover = false;
    bool guiHover = false;
    bool exclusionHover = false;

    public int OffsetIndex
    {

        get { return offsetIndex; }

        // Wraps out-of-range values by testing the incoming value: with three offset keys, -1 or
        // -5 becomes 2 and 3 becomes 0.
        set
        {

            offsetIndex = value;

            if (value < 0)
            {
                offsetIndex = inputParameters.offsetKeys.Length - 1;
            }

            if (value >= inputParameters.offsetKeys.Length)
            {
                offsetIndex = 0;
            }

        }


    }

    /// <summary>
    /// Set by any beacon plant and cleared on action key release; while set, a press over an
    /// exclusion area does not disarm.
    /// </summary>
    bool plantMode = false;

    #endregion

    void Start()
    {

        defaultCursorModeA = cursorModeA;
        defaultCursorModeB = cursorModeB;

        armyParameters.myCommander = RTSWhiteboard.FindCommander(armyParameters.teamNumber);

        rtswhtbdMyWhiteboard = FindObjectOfType<RTSWhiteboard>();

        //Initialize the counters for the command beacons
        if (cmdBcnBeacons != null)
        {
            outputParameters.castCounters = new int[cmdBcnBeacons.Length];
            outputParameters.castClocks = new float[cmdBcnBeacons.Length];
            
            for (int i = 0; i < cmdBcnBeacons.Length; i++)
            {

                outputParameters.castCounters[i] = 0;
                outputParameters.castClocks[i] = 0;

            }

            // An empty limit list makes every mode unlimited.
            if (outputParameters.castLimits.Length == 0)
            {

                outputParameters.castLimits = new int[cmdBcnBeacons.Length];

                for (int i = 0; i < cmdBcnBeacons.Length; i++)
                {

                    outputParameters.castLimits[i] = -1;

                }

            }

        }

        PrimaryCursorMode = cursorModeA;
        SecondaryCursorMode = cursorModeB;

        //If unassigned, set the selectionBox to any found in the scene
        if (inputParameters.selectionBox == null)
        {
            // Key and threshold are copied only when the box is found here, not when one is
            // assigned in the inspector; with none in the scene the cursor goes without.
            inputParameters.selectionBox = FindObjectOfType<SelectionBoxManager>();
            if (inputParameters.selectionBox != null)
            {
                inputParameters.selectionBox.activateKey = inputParameters.selectionModeKey;
                inputParameters.selectionBox.selectionThreshold = inputParameters.selectionThreshold;
            }
        }

        if (inputParameters.hudCam == null)
        {
            // Falls back to the object tagged with the whiteboard's HUD camera tag; only in this
            // case is the GUI mask taken from the whiteboard.
            inputParameters.hudCam = GameObject.FindGameObjectWithTag(rtswhtbdMyWhiteboard.hudCamTag).GetComponent<Camera>();

            inputParameters.guiMask = rtswhtbdMyWhiteboard.guiMask;
        }

        // A mask value of zero means nothing was set in the inspector, so the whiteboard fills it
        // in; clickable becomes terrain plus units.
        if (inputParameters.clickable.value == 0)
        {
            inputParameters.clickable = rtswhtbdMyWhiteboard.terrainMask | rtswhtbdMyWhiteboard.unitMask;
        }

        if (inputParameters.terrainMask.value == 0)
        {
            inputParameters.terrainMask = rtswhtbdMyWhiteboard.terrainMask;
        }

        if (inputParameters.unitMask.value == 0)
        {
            inputParameters.unitMask = rtswhtbdMyWhiteboard.unitMask;
        }

        //Initial setting of modeclickables at sea level
        if (inputParameters.modeClickables == null)
        {

            // Each mode's click mask comes from its beacon prefab; a shorter array is rebuilt
            // whole, dropping the values set in it.
            inputParameters.modeClickables = new LayerMask[cmdBcnBeacons.Length];

            for (int i = 0; i < cmdBcnBeacons.Length; i++)
            {
                inputParameters.modeClickables[i] = cmdBcnBeacons[i].cursorClickable;
            }

        }
        else if (inputParameters.modeClickables.Length < cmdBcnBeacons.Length)
        {

            inputParameters.modeClickables = new LayerMask[cmdBcnBeacons.Length];

            for (int i = 0; i < cmdBcnBeacons.Length; i++)
            {
                inputParameters.modeClickables[i] = cmdBcnBeacons[i].cursorClickable;
            }

        }

        // With no offsetAmounts there is only offset 0, so the memories get one slot.
        if (inputParameters.offsetAmounts.Length !=0)
        {

            // One memory slot per offset, each starting at mode key index zero.
            offsetMemModeA = new int[inputParameters.offsetAmounts.Length];

            offsetMemModeB = new int[inputParameters.offsetAmounts.Length];

            for (int i = 0; i < offsetMemModeA.Length; i++)
            {

                offsetMemModeA[i] = 0;
                offsetMemModeB[i] = 0;

            }

        }
        else
        {
            offsetMemModeA = new int[1];
            offsetMemModeB = new int[1];
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Keys are read here, once a frame, since key down and up last one frame and a frame can
        // have no fixed step or several. Multi-touch skips tracking and key handling so a
        // two-finger gesture cannot plant beacons, but cooldowns still run.
        if (Input.touchCount <= 1)
        {
            TrackCursor();

            CheckKeys();
        }

        // Mode and offset keys are still read during multi-touch.
        SetMode();

    }

    void FixedUpdate()
    {

        ManageClocks();

    }

    void ManageClocks()
    {

        // Counts each mode's cooldown down by the fixed step and sets it to zero once it is used
        // up: 0.03 with a 0.02 step goes to 0.01, then -0.01, then 0.
        for (int i = 0; i < outputParameters.castClocks.Length; i++)
        {
            if (outputParameters.castClocks[i] > 0)
            {
                outputParameters.castClocks[i] -= Time.fixedDeltaTime;
            }
            else
            {
                outputParameters.castClocks[i] = 0;
            }
        }

        // The cursor-wide clock runs only while the last planted mode has a delay; otherwise it is
        // zeroed.
        if (castClock > 0 && castDelay > 0)
        {
            castClock -= Time.fixedDeltaTime;
        }
        else
        {

            castClock = 0;

        }

    }

    //Position the Cursor at the terrain position
    void TrackCursor()
    {

        Ray mouseRay;

        // Hover flags are recomputed from scratch on every tracked frame.
        unitHover = false;
        guiHover = false;
        exclusionHover = false;

        RaycastHit hit;
        mouseRay = Camera.main.ScreenPointToRay(Input.mousePosition);
        // The cursor moves only when the ray hits something clickable within 1000 units; otherwise
        // it keeps its last position.
        if (Physics.Raycast(mouseRay, out hit, 1000, inputParameters.clickable))
        {

            transform.position = hit.point + inputParameters.surfaceOffset;
        }

        if (Physics.Raycast(mouseRay, out hit, 1000, inputParameters.exclusionMask))
        {

            exclusionHover = true;
        }
        if (Physics.Raycast(mouseRay, out hit, 1000, inputParameters.unitMask))
        {

            unitHover = true;
        }
        // GUI hover is tested only through the HUD camera, while exclusion hover can come from
        // either camera.
        if (inputParameters.hudCam != null)
        {
            mouseRay = inputParameters.hudCam.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(mouseRay, out hit, 1000, inputParameters.guiMask))
            {

                Debug.DrawLine(mouseRay.origin, hit.point);

                guiHover = true;

            }
            if (Physics.Raycast(mouseRay, out hit, 1000, inputParameters.exclusionMask))
            {

                exclusionHover = true;
            }
        }
    }

    void CheckKeys()
    {

        #region Mode B Mouse Down
        //Mouse Down and Key Down are expected to produce the same results
        if (Input.GetKeyDown(inputParameters.kcActionKeyA) || Input.GetKeyDown(inputParameters.kcActionKeyB))
        {

            // Either action key's press records the press position and may disarm the cursor.
            v3MouseDown = Input.mousePosition;

            //End non-cast if in exclusion area
            if (exclusionHover && !plantMode)
            {
                armed = false;
            }
        }

        //If twofinger press is detected, destroy any existing beacons
        if (inputParameters.primaryTouchRestrict)
        {

            if(Input.touchCount > 1)
            {

                if (lastBeacon != null)
                {

                    Destroy(lastBeacon.gameObject);

                }
            }
        }

        // Keys are checked every frame while armed, not only on press, because CheckKey acts on
        // held and released keys too.
        if (armed)
        {
            if (inputParameters.primaryTouchRestrict)
            {
                if (Input.touchCount < 2)
                {
   
                    CheckKey(inputParameters.kcActionKeyA,
                        inputParameters.actOnKeyDownA,
                        cursorModeA,
                        ref outputParameters.actionModeADisableList);
                }
            }
            else
            {
                CheckKey(inputParameters.kcActionKeyA,
                    inputParameters.actOnKeyDownA,
                    cursorModeA,
                    ref outputParameters.actionModeADisableList);
            }

            CheckKey(inputParameters.kcActionKeyB,
                inputParameters.actOnKeyDownB,
                cursorModeB,
                ref outputParameters.actionModeBDisableList);

        }

        //End the selection mode by clearing the selection box anchor
        //Retain the selectedUnits for subsequent actions
        if (inputParameters.selectionBox != null)
        {
            if (Input.GetKeyUp(inputParameters.selectionModeKey))
            {
                SelectUnits();
            }
        }

        if (resetAfterCast)
        {
            // The reset comes after CheckKey in the same frame, so a key that plants on release
            // still plants in its current mode first.
            if (Input.GetKeyUp(inputParameters.kcActionKeyA))
            {               
                PrimaryCursorMode = defaultCursorModeA;
            }

            if (Input.GetKeyUp(inputParameters.kcActionKeyB))
            {
                SecondaryCursorMode = defaultCursorModeB;
            }
        }

        //clear the exclusion flag and enable the cursor
        if (Input.GetKeyUp(inputParameters.kcActionKeyA) || Input.GetKeyUp(inputParameters.kcActionKeyB))
        {
            // A release both ends plant mode and rearms the cursor for the next press.
            plantMode = false;
            armed = true;
        }

        #endregion

    }

    /// <summary>
    /// Plants a beacon for one action key. mode is a copy, so the unit-target override below lasts
    /// only for this call.
    /// </summary>
    void CheckKey(KeyCode key, bool actOnKeyDown, int mode, ref GameObject[] disableList)
    {
        //If actionmode is supposed to be unit-exclusive, only act while over a unit
        if (inputParameters.unitClickExcusive && unitHover == false) return;

        // Acts while the key is held and on its release frame; in any other frame the disable list
        // is switched back on.
        if (Input.GetKey(key) || Input.GetKeyUp(key))
        {
            if (guiHover == false && exclusionHover == false)
            {

                //Check whether the cursor is clicking on a unit of any type (good or bad)
                if (unitHover && inputParameters.targetUnitOnClick)
                {

                    mode = targetTagIndex;

                }

                if (guiHover == false)
                {
                    // With actOnKeyDown a plant is tried on every held frame, so a drag lays a
                    // beacon each time the cursor has moved minBeaconProximity and the cooldown
                    // allows it.
                    if (actOnKeyDown)
                    {
        
                        RTSUtils.EnableList(ref disableList, false);

                        lastBeacon = PlantBeacon(mode);

                    }
                    else if (Input.GetKeyUp(key))
                    {
         
                        // Otherwise the beacon is planted only once, on release.
                        RTSUtils.EnableList(ref disableList, false);

                        lastBeacon = PlantBeacon(mode);

                        //re-record mouse down for dragability
                        v3MouseDown = Input.mousePosition;

                    }
                }
            }
        }
        else
        {

            //Unless the key is down/up, re-enable any menus that may be in the disableList
            RTSUtils.EnableList(ref disableList, true);

        }
    }

    #region Beacon Functions

    /// <summary>
    /// Overloads default the mode to key A's and the position to the cursor's.
    /// </summary>
    RTSCommandBeacon PlantBeacon()
    {
        return PlantBeacon(cursorModeA);
    }

    RTSCommandBeacon PlantBeacon(int mode)
    {

        return PlantBeacon(mode, transform.position);
    }

    /// <summary>
    /// Loads the mode's settings from its prefab, then plants only if the cursor is at least
    /// minProximity from the last plant, the mode is under its limit or unlimited, and its cooldown
    /// has run out. The cooldown then restarts at castDelay. Distance is measured from the cursor,
    /// not newPos. With a limit of 3 and 3 casts already made, or a clock at 0.4, it returns null.
    /// </summary>
    RTSCommandBeacon PlantBeacon(int mode, Vector3 newPos)
    {
        //Check if nothing is selected
        if (mode < 0) return null;

        minBeaconProximity = cmdBcnBeacons[mode].minProximity;
        castDelay = cmdBcnBeacons[mode].castDelay;
        resetAfterCast = cmdBcnBeacons[mode].resetAfterCast;
        inputParameters.targetUnitOnClick = cmdBcnBeacons[mode].targetUnitOnClick;
        // Mirrors the mode's clock so CastClock shows this mode's cooldown.
        castClock = outputParameters.castClocks[mode];

        if (Vector3.Distance(v3PrevPlantPos, transform.position) >= minBeaconProximity)
        {
            if (outputParameters.castCounters[mode] < outputParameters.castLimits[mode] || outputParameters.castLimits[mode] <= -1)
            {
                if (castClock <= 0)
                {
                    castClock = castDelay;
                    outputParameters.castClocks[mode] = castClock;
                    return PlantBeaconForce(mode, newPos);

                }
            }
        }
        return null;
    }

    /// <summary>
    /// Plants without the distance, limit or cooldown checks, but still counts the cast and records
    /// the cursor position as the last plant. A mode past the end of the prefab array returns null
    /// yet still sets plantMode.
    /// </summary>
    RTSCommandBeacon PlantBeaconForce(int mode, Vector3 newPos)
    {
        if (mode < 0) return null;

        RTSCommandBeacon result = null;

        if (mode < cmdBcnBeacons.Length)
        {

            result = Instantiate(cmdBcnBeacons[mode], newPos, Quaternion.identity) as RTSCommandBeacon;

            result.myCommander = armyParameters.myCommander;
            result.myCursor = this;

            v3PrevPlantPos = transform.position;

            outputParameters.castCounters[mode]++;

            // Holding altModeKey at plant time sets the new beacon's altMode.
            if (Input.GetKey(inputParameters.altModeKey))
            {
                result.altMode = true;
            }

        }

        plantMode = true;

        return result;

    }

    /// <summary>
    /// Runs on selection key release; it selects only when the drag is longer than
    /// selectionThreshold, and only from this team's commander's army.
    /// </summary>
    void SelectUnits()
    {

        if (armyParameters.myCommander != null)
        {

            //End the selection mode by clearing the selection box anchor
            //Retain the armyParameters.selectedUnits for subsequent actions
            if (inputParameters.selectionBox != null)
            {
                if (inputParameters.selectionBox.SelectionModeSwitch)
                {

                    //Test if the selection box is larger than the threshold (drag detected), then run selection
                    if (inputParameters.selectionBox.CornersDistance() > inputParameters.selectionThreshold)
                    {

                        // A copy, so nulling the units outside the box leaves the commander's army whole.
                        RTSUnit[] candidateUnits = RTSUtils.DeepCopyUnitList(ref armyParameters.myCommander.myArmy);

                        SelectUnits(ref candidateUnits, true);

                    }
                }
            }
        }
    }

    /// <summary>
    /// Keeps the candidates inside the box, or all of them when checkBox is false, and flags them
    /// selected. Every other entry is nulled in the array passed by reference. A second pass packs
    /// the kept units in order into selectedUnits. For example, five candidates with two inside the
    /// box give a two-element selection.
    /// </summary>
    public void SelectUnits(ref RTSUnit[] candidates, bool checkBox)
    {

        int selectCount = 0;

        //Clear and repopulate
        for (int i = 0; i < candidates.Length; i++)
        {
            if (candidates[i] != null)
            {
                if (inputParameters.selectionBox.IsInSelectionBox(candidates[i].transform) && checkBox == true)
                {
                    selectCount++;
                    candidates[i].indicators.selectionSwitch = true;
                }
                else
                {
                    if (checkBox == false)
                    {
                        selectCount++;
                        candidates[i].indicators.selectionSwitch = true;
                    }
                    else
                    {
                        candidates[i].indicators.selectionSwitch = false;
                        candidates[i] = null;
                    }
                }
            }
        }

        // Sized by the first pass, so the second loop stops once every kept unit is copied.
        armyParameters.selectedUnits = new RTSUnit[selectCount];

        for (int i = 0, j = 0; j < candidates.Length && i < selectCount; j++)
        {
            if (candidates[j] != null)
            {

                armyParameters.selectedUnits[i] = candidates[j];
                candidates[j].indicators.selectionSwitch = true;

                //Check if the unit already has a moveBeacon
                if (candidates[j].navigationParameters.myMoveBeacon == null)
                {

                    // The forced plant at the unit ignores spacing, limit and cooldown, but it
                    // still counts a cast for moveBeaconIndex and records the cursor position as
                    // the last plant.
                    Vector3 unitPos = candidates[j].transform.position;

                    //plant a friendly move beacon at the unit's position
                    RTSCommandBeacon mcb = PlantBeaconForce(moveBeaconIndex, unitPos);

                    if (mcb != null)
                    {

                        mcb.GetComponent<RTSMoveCommandBeacon>().skipPopCheck = true;

                        mcb.subject = candidates[j];

                    }
                }

                i++;
            }
        }

        //disable selection mode
        inputParameters.selectionBox.DisableSelectionMode();
    }

    //Restores the Mode settings from the offset memories
    void SyncOffset()
    {

        // Applies the new offset to each key's remembered index: with offsetAmounts {0, 4} and key
        // A's memory 2 at index 1, mode A becomes 6. It then loads key A's cast settings.
        offset = inputParameters.offsetAmounts[offsetIndex];

        cursorModeA = offsetMemModeA[offsetIndex] + offset;
        cursorModeB = offsetMemModeB[offsetIndex] + offset;

        SyncBeaconCastSettings(cursorModeA);

    }

    /// <summary>
    /// Copies the per-mode cast settings from the beacon prefab into the cursor, leaving the clocks
    /// untouched.
    /// </summary>
    void SyncBeaconCastSettings(int mode)
    {
        minBeaconProximity = cmdBcnBeacons[mode].minProximity;
        castDelay = cmdBcnBeacons[mode].castDelay;
        resetAfterCast = cmdBcnBeacons[mode].resetAfterCast;
        inputParameters.targetUnitOnClick = cmdBcnBeacons[mode].targetUnitOnClick;
    }

    void SetMode()
    {

        //offsetCheck
        if (inputParameters.offsetAmounts.Length != 0 && inputParameters.offsetKeys.Length == inputParameters.offsetAmounts.Length)
        {

            // Offset keys work only when there is one key per offset amount; the cycle key wraps
            // from the last offset back to the first.
            if (Input.GetKeyDown(inputParameters.offsetCycleKey))
            {

                offsetIndex++;

                if (offsetIndex >= inputParameters.offsetKeys.Length)
                {

                    offsetIndex = 0;

                }

                SyncOffset();

            }

            for (int i = 0; i < inputParameters.offsetKeys.Length; i++)
            {


                // A held offset key reselects its offset every frame; with several held, the last
                // one in the array wins.
                if (Input.GetKey(inputParameters.offsetKeys[i]))
                {

                    offsetIndex = i;

                    SyncOffset();

                }

            }

        }

        // Both key sets use the same current offset but keep separate memories.
        SetMode(ref inputParameters.primaryModeKeys, ref cursorModeA, defaultCursorModeA, ref offsetMemModeA);
        SetMode(ref inputParameters.secondaryModeKeys, ref cursorModeB, defaultCursorModeB, ref offsetMemModeB);

    }

    /// <summary>
    /// While a mode key is held, mode becomes its index plus offset, that mode's click mask and
    /// cast settings apply, and a castOnModeSelect mode plants at once. On release the index is
    /// remembered for the current offset, and a castOnModeSelect mode falls back to defaultMode
    /// when resetAfterCast is set.
    /// </summary>
    void SetMode(ref KeyCode[] modeKeys, ref int mode, int defaultMode, ref int[] offsetModeMemory)
    {

        if (modeKeys != null)
        {

            for (int i = 0; i < modeKeys.Length; i++)
            {
                if (Input.GetKey(modeKeys[i]))
                {
                    mode = i + offset;

                    //Remember the mode key in case this offset is invoked
                    offsetModeMemory[offsetIndex] = i;
                    inputParameters.clickable = inputParameters.modeClickables[mode];

                    //If castOnModeSelect is set, immediately cast
                    if (cmdBcnBeacons[mode].castOnModeSelect)
                    {

                        // Forces resetAfterCast on, so the key's release falls back to the default
                        // mode.
                        resetAfterCast = true;

                        PlantBeacon(mode);

                    }

                    SyncBeaconCastSettings(mode);

                }
                if (Input.GetKeyUp(modeKeys[i]))
                {
                    mode = i + offset;

                    //Remember the mode key in case this offset is invoked
                    offsetModeMemory[offsetIndex] = i;

                    //If resetAfterCast and castOnModeSelect are set, reset the mode after cast
                    if (cmdBcnBeacons[mode].castOnModeSelect && resetAfterCast)
                    {

                        mode = defaultMode;

                    }
                    SyncBeaconCastSettings(mode);
                }
            }
        }
    }

    /// <summary>
    /// Limit minus casts made; for an unlimited mode this goes negative: a limit of -1 after 3
    /// casts gives -4.
    /// </summary>
    public int GetCastsLeft(int mode)
    {
        return outputParameters.castLimits[mode] - outputParameters.castCounters[mode];
    }

    //Clear any existing move beacons so the unit can have a new place to go
    public void ClearCommandBeacons()
    {
        // Takes every beacon in the scene, whatever its team; a beacon with a subject calls
        // SetPost on it with the beacon's position before being destroyed.
        RTSCommandBeacon[] cmdBcns = FindObjectsOfType<RTSCommandBeacon>();

        foreach (RTSCommandBeacon c in cmdBcns)
        {
            //Pop the unit back to its post
            if (c.subject != null)
            {
                c.subject.SetPost(c.transform.position);
            }

            Destroy(c.gameObject);
        }

    }

    #endregion

    /// <summary>
    /// Changes activity only when a selection box exists and is not in selection mode; without a
    /// box the call does nothing.
    /// </summary>
    public void SetActive(bool bl)
    {

        if (inputParameters.selectionBox != null)
        {

            if (inputParameters.selectionBox.SelectionMode == false)
            {
                gameObject.SetActive(bl);
            }
        }
    }

    /// <summary>
    /// Returns the first cursor with the given team number, or null.
    /// </summary>
    public static RTSCursor FindCursor(int teamNumber)
    {

        RTSCursor[] foundCursors = FindObjectsOfType<RTSCursor>();

        foreach (RTSCursor r in foundCursors)
        {
            if (r != null)
            {
                if (r.armyParameters.teamNumber == teamNumber)
                {
                    return r;
                }
            }
        }

        return null;
    }

}
