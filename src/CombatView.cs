/*
 * Builds and maintains the on-screen combat line-up: one UnitSlot per unit, each owning a
 * clickable button object, a visual unit instance under it, a VFX holder and a health bar.
 * Initialize creates slots for the party followed by the living enemies and places them;
 * UpdateUnitPositions later drops slots of dead units, reassigns living units to the remaining
 * slots in the same player-then-enemy order, and moves or rebuilds their visuals. Slot positions
 * come from the combat state's index for each unit, laid out in 1920×1080 canvas coordinates and
 * converted to scene coordinates for the visuals. Lookups by battlefield position go through
 * GetSlot, which searches by that index rather than by list order.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class CombatView : MonoBehaviour
{
    /// <summary>
    /// Eight positions: indices 0–2 belong to players and 3–7 to enemies, which PosOfSlot relies
    /// on.
    /// </summary>
    public const int MaxNumUnits = 8;
    const int MaxNumPlayers = 3;
    const int MaxNumEnemys = 5;
    [SerializeField] Image Skill1Image;
    [SerializeField] Image Skill2Image;
    [SerializeField] Image Skill3Image;
    [SerializeField] Image Skill4Image;
    public GameObject HealthBarPrefab;
    public UnityEngine.UI.Text SkillInfoText;
    public UnityEngine.UI.Text CharacterInfoText;

    //NewAdditions
    public GameObject ClickablePrefab;
    /// <summary>
    /// height is the shared y of every slot; center is the x between the two sides, and
    /// centerSpacing pushes each side away from it.
    /// </summary>
    public float height;
    public float healthbarHeight = 200;
    public float center;
    public float centerSpacing = 3f;
    public float playerUnitSpacing;
    public float enemyUnitSpacing;

    public float gizmoSize = 100;

    public CombatState combatState;
    CombatModel combatModel;
    /// <summary>
    /// Holds players first, then enemies; list order can differ from the combat-state index that
    /// GetSlot searches by.
    /// </summary>
    private List<UnitSlot> unitSlots = new List<UnitSlot>();

    ///
    /// 
    /// SET UP AND ENDING

    /// 
    public void Initialize(CombatModel parentModel)
    {

        // The state is stored here for later position lookups; UpdateUnitPositions fetches it
        // again from the model.
        combatModel = parentModel;
        combatState = parentModel.GetGameState();

        // The whole player party is used here while enemies are limited to living ones;
        // UpdateUnitPositions uses only living players.
        List<PlayerUnit> allPlayerUnits = combatState.GetPlayerParty();
        List<EnemyUnit> allEnemyUnits = combatState.GetAllAliveEnemys();

        // Wiping before the list is replaced destroys the scene objects of an earlier setup, so
        // calling Initialize again leaves no stale units on screen.
        foreach(UnitSlot slot in unitSlots)
        {
            slot.WhipeSlot();
        }
        unitSlots = new List<UnitSlot>();

        for (int i = 0; i < allPlayerUnits.Count; i++)
        {
            unitSlots.Add(new UnitSlot(allPlayerUnits[i]));
        }
        for (int i = 0; i < allEnemyUnits.Count; i++)
        {
            unitSlots.Add(new UnitSlot(allEnemyUnits[i]));
        }

        foreach(UnitSlot slot in unitSlots)
        {
            PlaceCharacter(slot);
        }
        
    }
 /// <summary>
 /// Each step depends on the one before: dead slots are removed, the remaining slots are refilled
 /// by list order, each visual is moved or rebuilt, and finally the health bars are refreshed.
 /// </summary>
 public void UpdateUnitPositions()
    {
        combatState = combatModel.GetGameState();
        List<PlayerUnit> alivePlayerUnits = combatState.GetAllAlivePlayers();
        List<EnemyUnit> aliveEnemyUnits = combatState.GetAllAliveEnemys();

        // FindAll returns a separate list, so RemoveSlot can take items out of unitSlots while
        // this loop enumerates the copy.
        List<UnitSlot> deadUnitSlots = unitSlots.FindAll(UnitSlotIsDead);
        foreach (UnitSlot slot in deadUnitSlots)                                            //dead slots are removed so the other units move up
        {
            RemoveSlot(slot);
        }

        unitSlots.RemoveAll(UnitSlotIsDead);

        // i walks the remaining slots in list order; with two living players, three living enemies
        // and five slots left, players fill slots 0–1 and enemies 2–4, and units beyond the slot
        // count are only logged.
        int i = 0;
        foreach (PlayerUnit unit in alivePlayerUnits)
        {
            if (!unit.IsDead() && i<unitSlots.Count)
            {
                // UpdateInfo flags the slot for a visual rebuild when it now holds a different
                // unit than before.
                unitSlots[i].UpdateInfo(unit);
                i++;
            }
            else
            {
                Debug.Log("dead or missing player arrived");
            }
        }
        foreach (EnemyUnit unit in aliveEnemyUnits)
        {
            if (!unit.IsDead() && i < unitSlots.Count)
            {
                unitSlots[i].UpdateInfo(unit);
                i++;
            }
            else
            {
                Debug.Log(" - dead or missing enemy arrived");
            }
        }

        // Must run after the reassignment above, since each target position is derived from the
        // slot's current unit.
        foreach (UnitSlot unitSlot in unitSlots)
        {
            ReplaceCharacter(unitSlot);
        }
        UpdateHealthBars(combatState);
    }

    private bool UnitSlotIsDead(UnitSlot slot)
    {
        return slot.unit.IsDead();
    }

    private void RemoveSlot(UnitSlot unitSlot)
    {
        unitSlot.WhipeSlot();
        unitSlots.Remove(unitSlot);
    }

    /// <summary>
    /// Walks all eight battlefield positions and refreshes the bar of whichever slot sits there;
    /// positions without a slot give null and are skipped.
    /// </summary>
    public void UpdateHealthBars(CombatState state)
    {
        for (int i = 0; i < MaxNumUnits; i++)
        {
            UpdateHealthBarFor(GetSlot(i));
            
        }
    }
    /// <summary>
    /// Linear search comparing the combat state's index of each slot's unit with i; returns null
    /// when no slot matches.
    /// </summary>
    public UnitSlot GetSlot(int i)                                                 //this is necessary so the sets stay compact after an 
    {                                                                                       //enemy died. it needs to track the current position
        foreach (UnitSlot slot in unitSlots)                                                //somhow in the unit itself. SO this function returns 
        {                                                                                   //the curren slot
            if (combatState.GetIndexOfUnit(slot.unit) == i)
            {
                return slot;
            }
        }
        return null;
    }

    private void UpdateHealthBarFor(UnitSlot unitSlot)
    {
        if (unitSlot != null)
        {
            var healthBar = unitSlot.GetHealthBar();
            if (healthBar != null)
            {

                healthBar.SetFillPercentage(unitSlot.unit.GetHPPercent());
            }
        }
    }

    /// <summary>
    /// Creates the scene objects for a new slot at its canvas position; if either prefab is missing
    /// nothing is created and the slot stays uninitialized.
    /// </summary>
    private void PlaceCharacter(UnitSlot slot)
    {
        if (slot != null)
        {
            UnityEngine.GameObject unitInstace = null;
            UnityEngine.GameObject clickableInstance = null;
            UnityEngine.GameObject VFXHolderInstance = null;

            UnityEngine.Vector2 position = PosOfSlot(slot);

            if (slot.Prefab != null && ClickablePrefab != null)
            {
                SetUpInstance(slot, out unitInstace, out VFXHolderInstance, out clickableInstance, position);
            }
            else { Debug.LogWarning("missing prefab for unit slot: " + GetIndexOfSlot(slot) + "or the clickable prefab"); }

            if (unitInstace != null)
            {
                // The visual is created at the canvas position and only then converted to scene
                // space; the VFX holder copies the resulting local position so both stay together
                // under the clickable.
                unitInstace.transform.position = GetScenePosFromFullHDCanvasPos(unitInstace.transform.position);
                VFXHolderInstance.transform.localPosition = unitInstace.transform.localPosition;
                GiveComponentsToUnits(VFXHolderInstance);
                // The health bar must exist before Initialize, which finds it with
                // GetComponentInChildren on the clickable.
                PlaceHealthBar(slot, clickableInstance);
                slot.Initialize(combatModel, this, clickableInstance, unitInstace, VFXHolderInstance, clickableInstance.GetComponentInChildren<HealthBar>(), clickableInstance.GetComponent<Button>());
                SetLayers(slot);
                UpdateUnitHandSlots(slot, combatState, unitInstace);
            }
        }
        else
        {
            MonoBehaviour.print("slot was zero");
        }
    }

    /// <summary>
    /// Moves an existing slot to the position of its current unit and, when UpdateInfo marked it
    /// outdated, either builds a new visual for a living unit or, for a dead one, destroys the
    /// slot's objects and drops it from the list.
    /// </summary>
    private void ReplaceCharacter(UnitSlot slot)
    {
        if(slot != null)
        {
            slot.MoveTo(PosOfSlot(slot));
            if (slot.IsInstanceOutdated()) {
                if (!slot.unit.IsDead())
                {
                    UnityEngine.GameObject visualInstance = null;

                    if (slot.Prefab != null && ClickablePrefab != null)
                    {
                        // The new object is created under the clickable at the clickable's
                        // position, then stored as the slot's visual instance.
                        UnityEngine.Transform clickableTransform = slot.GetInstance().transform;

                        // Unlike PlaceCharacter, no new clickable or VFX holder is made; only the
                        // visual is swapped, and UpdateInstance destroys the old one and rewires
                        // the button.
                        UnityEngine.GameObject newVisualInstance = UnityEngine.GameObject.Instantiate(slot.Prefab, clickableTransform);
                        newVisualInstance.transform.position = clickableTransform.position;

                        slot.UpdateInstance(newVisualInstance);
                        SetLayers(slot);
                        visualInstance = slot.GetVisualInstance();
                    }
                    if (visualInstance != null)
                    {
                        // The position copied from the clickable is in canvas units, so it is
                        // converted to scene units here just as in PlaceCharacter.
                        visualInstance.transform.position = GetScenePosFromFullHDCanvasPos(visualInstance.transform.position);
                        UpdateUnitHandSlots(slot, combatState, visualInstance);
                    }
                    else
                    {
                        Debug.LogError("Visual instance not existant anymore");
                    }
                }
                else
                {
                    slot.WhipeSlot();
                    unitSlots.Remove(slot);
                }
            }
        }
    }
    /// <summary>
    /// Reverse lookup from a VFX holder to the visual of the same slot by reference comparison;
    /// returns null when the holder belongs to no slot.
    /// </summary>
    public UnityEngine.GameObject GetMyVisualInstance(UnityEngine.GameObject VFXHolder) {
        foreach (UnitSlot unitSlot in unitSlots) {
            if(VFXHolder == unitSlot.GetVFXHolderInstance()) {
                return unitSlot.GetVisualInstance();
            }
        }
        return null;
    }
    
    /// <summary>
    /// Builds the object tree: the clickable under this view, with the visual and a new empty VFX
    /// holder as its children at the visual's local position. The clickable takes the visual's name
    /// and the visual gets "Visual" appended.
    /// </summary>
    void SetUpInstance(UnitSlot slot, out UnityEngine.GameObject visualUnitInstace,
        out UnityEngine.GameObject VFXHolderInstance, out UnityEngine.GameObject clickableInstance, UnityEngine.Vector2 position)
    {
        clickableInstance = Instantiate(ClickablePrefab, new Vector3(position.x, position.y),
            Quaternion.Euler(0, 0, 0), this.transform);  //here we set up a clickable for every unitslot with a position

        visualUnitInstace = Instantiate(slot.Prefab, new Vector3(position.x, position.y),
            Quaternion.Euler(0, 0, 0), clickableInstance.transform);           //here we place the actual unit

        visualUnitInstace.transform.SetParent(clickableInstance.transform);
        clickableInstance.name = visualUnitInstace.name;
        visualUnitInstace.name += "Visual";

        VFXHolderInstance = new GameObject();
        VFXHolderInstance.name = clickableInstance.name + "VFXHolder";
        VFXHolderInstance.transform.parent = visualUnitInstace.transform.parent;   //here we add a gameobject for particle effects that has the same pos as the clickable objct
        VFXHolderInstance.transform.localPosition = visualUnitInstace.transform.localPosition;

        // The button is stored on the slot here, and Initialize assigns it again from the same
        // clickable.
        slot.button = clickableInstance.GetComponent<Button>();
        if (slot.button == null) { Debug.LogError("the clickable prefab does not include a button anymore!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!"); }
    }

    

    /// <summary>
    /// Returns the unit's index in the combat state, which is what PosOfSlot and the button
    /// listener use.
    /// </summary>
    public int GetIndexOfSlot(UnitSlot slot)
    {
        return combatState.GetIndexOfUnit(slot.unit);
    }

    static void SetLayers(UnitSlot slot) //Do this before UIBasedShit since UIBased shit has to be set by it's prefab
    {
        // Only the objects and their direct children move to layer 8; foreach over a Transform
        // does not reach deeper descendants.
        int canvasLayerNum = 8;
        slot.GetVisualInstance().layer = canvasLayerNum;
        foreach (Transform child in slot.GetVisualInstance().transform)
        {
            child.gameObject.layer = canvasLayerNum;
        }
        slot.GetVFXHolderInstance().layer = canvasLayerNum;
        foreach (Transform child in slot.GetVFXHolderInstance().transform)
        {
            child.gameObject.layer = canvasLayerNum;
        }
    }

    /// <summary>
    /// Called with the VFX holder, so the six highlighter components live on that object, not on
    /// the visual.
    /// </summary>
    private void GiveComponentsToUnits(UnityEngine.GameObject unitInstace)
    {
        unitInstace.AddComponent<AttackableHighlighter>().enabled = true;
        unitInstace.AddComponent<AttackerHighlighter>().enabled = true;
        unitInstace.AddComponent<AttackedHighlighter>().enabled = true;
        unitInstace.AddComponent<DodgeHighlighter>().enabled = true;
        unitInstace.AddComponent<MissHighlighter>().enabled = true;
        unitInstace.AddComponent<HealHighlighter>().enabled = true;
    }

    private void PlaceHealthBar(UnitSlot slot, UnityEngine.GameObject parentObject)
    {
        // Parented to the clickable, it sits healthbarHeight units above it at a scale of 100.
        UnityEngine.GameObject healthBar = Instantiate(HealthBarPrefab, new Vector3(0, 0, 0),
            Quaternion.Euler(0, 0, 0), parentObject.transform);
        healthBar.transform.localPosition = new Vector3(0, healthbarHeight, 0);
        healthBar.transform.localScale = new Vector3(100, 100, 100);
    }
    /// <summary>
    /// Only player units get hand items: the first item goes to the right hand and the second, if
    /// any, to the left, and further items are ignored. The handler is added to the object holding
    /// the SkeletonAnimation, and nothing happens when the visual has none.
    /// </summary>
    private void UpdateUnitHandSlots(UnitSlot slot, CombatState state, UnityEngine.GameObject unitInstace)
    {
        if (slot.unit.IsPlayerUnit())
        {
            Item[] weapons = slot.unit.GetAllItems().ToArray();

            if (weapons != null && weapons.Length > 0)
            {
                AnimationHandler animationHandler = unitInstace.GetComponentInChildren<SkeletonAnimation>()?.gameObject.AddComponent<AnimationHandler>();
                if (animationHandler != null)
                {
                    animationHandler.Initialize();
                    animationHandler.GiveRightItem(weapons[0]);
                    if (weapons.Length > 1)
                        animationHandler.GiveLeftItem(weapons[1]);
                }
            }
        }
    }
    //Getter and Setter
    public void UpdateButtonImages(IUnit unit)
    {
        if (unit != null)
        {
            // The third and fourth icons use null-conditional access, so a unit with fewer skills
            // leaves those images without a sprite.
            Skill1Image.sprite = unit.GetSkillAtIndex(0).GetIcon();
            Skill2Image.sprite = unit.GetSkillAtIndex(1).GetIcon();
            Skill3Image.sprite = unit.GetSkillAtIndex(2)?.GetIcon();
            Skill4Image.sprite = unit.GetSkillAtIndex(3)?.GetIcon();
        }
    }

    /// <summary>
    /// Indexes the list directly, unlike GetSlot, which searches by battlefield index; the two can
    /// differ after slots are removed. Out-of-range indices give null.
    /// </summary>
    internal UnitSlot GetUnitSlotAtIndex(int i)
    {
        if (i < unitSlots.Count && i >= 0)
        {
            return unitSlots[i];
        }
        else
        {
            return null;
        }
    }

    #region Restricted
    // METHODS RESTRICTED
    public void SetTheInfoPanelText(string info)
    {
        if (SkillInfoText != null) SkillInfoText.text = info;
        else Debug.LogError("Skill Info Text not set in inspector of " + this + " on the " + this.name);
    }

    #region idk

    /// <summary>
    /// The position follows the unit's combat index, so when deaths shift indices the same slot
    /// gets a new position.
    /// </summary>
    private Vector2 PosOfSlot(UnitSlot unitSlot)  //changable if new spacing is desirde,, you might have to change a few things in awake too
    {
        return (PosOfSlot(GetIndexOfSlot(unitSlot)));
    }

    /// <summary>
    /// Players sit left of center with index 2 nearest, enemies right of it with index 3 nearest.
    /// Index 0 gives center − centerSpacing − 2 × playerUnitSpacing, and index 7 gives center +
    /// centerSpacing + 4 × enemyUnitSpacing. The result is in canvas units, not scene units.
    /// </summary>
    private Vector2 PosOfSlot(int unitIndex)
    {
        var x = center;
        if (unitIndex < MaxNumPlayers)
        {
            var realSlot = (MaxNumPlayers - 1) - unitIndex;
            float offset = realSlot * playerUnitSpacing;
            x -= centerSpacing;
            x -= offset;

        }
        if (unitIndex >= MaxNumPlayers)
        {
            var realSlot = unitIndex - MaxNumPlayers;
            float offset = realSlot * enemyUnitSpacing;
            x += centerSpacing;
            x += offset;
        }


        return new Vector2(x, height);
    }

    /// <summary>
    /// Draws three concentric spheres, black at 1.2×, white at 1.1× and the caller's color at full
    /// size, and leaves Gizmos.color as it found it.
    /// </summary>
    private void DrawSphereWithBorder(Vector2 pos, float size)
    {
        Color currendColor = Gizmos.color;
        Gizmos.color = Color.black;
        Gizmos.DrawSphere(pos, size * 1.2f);
        Gizmos.color = Color.white;
        Gizmos.DrawSphere(pos, size * 1.1f);
        Gizmos.color = currendColor;
        Gizmos.DrawSphere(pos, size);
    }

    /// <summary>
    /// Editor preview of all eight slot positions; the first three use fixed colors and the enemy
    /// slots shade by index, so index 3 is (1, 0.6, 0).
    /// </summary>
    void OnDrawGizmosSelected()
    {
        for (int i = 0; i < MaxNumUnits; i++)
        {
            
            switch (i)
            {
                case 0:
                    Gizmos.color = new Color(1, 0.3f, 0.9f, 1);
                    break;
                case 1:
                    Gizmos.color = new Color(0.7f, 0.7f, 0.7f, 1);
                    break;
                case 2:
                    Gizmos.color = new Color(0.3f, 1, 0.5f, 1);
                    break;
                default:
                    Gizmos.color = new Color(1, i / 5f, 0, 1);
                    break;
            }
            DrawSphereWithBorder(PosOfSlot(i), gizmoSize);
        }
    }
    #endregion idk

    /// <summary>
    /// Takes a battlefield position and returns that slot's clickable object, or null when no slot
    /// holds a unit there.
    /// </summary>
    public GameObject GetGameObjectAtPos(int pos)
    {
        UnitSlot theUnitSlot = GetSlot(pos);
        if (theUnitSlot != null)
        {
            return theUnitSlot.GetInstance();
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// True when Me is the clickable at pos or a direct child of it, such as the visual or the VFX
    /// holder.
    /// </summary>
    public bool AmIUnitAtPos(GameObject Me, int pos)
    {
        if (Me == GetGameObjectAtPos(pos) || Me.transform.parent.gameObject == GetGameObjectAtPos(pos))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Maps a 1920×1080 canvas position to scene units: the canvas center goes to the origin and
    /// each axis is scaled by 17.5 over the canvas size, so (1920, 540) becomes (960, 0) / (1920,
    /// 1080) × 17.5 = (8.75, 0).
    /// </summary>
    public static Vector2 GetScenePosFromFullHDCanvasPos(Vector3 pos)
    {
        Vector2 realLifeWorldSize = (new Vector2(5, 5));
        Vector2 fullHDsize = new Vector2(1920, 1080);
        return (((Vector2)pos - fullHDsize / 2) / fullHDsize * 3.5f * realLifeWorldSize);
    }
    /// <summary>
    /// Inverse of the method above: (8.75, 0) / 5 / 3.5 = (0.5, 0), then × (1920, 1080) + (960,
    /// 540) gives (1920, 540) again.
    /// </summary>
    public static Vector2 GetCanvasPosFromScenePos(Vector3 pos)
    {
        Vector2 realLifeWorldSize = (new Vector2(5, 5));
        Vector2 fullHDsize = new Vector2(1920, 1080);
        return (((Vector2)pos / realLifeWorldSize / 3.5f )*fullHDsize + fullHDsize / 2);
    }



    #endregion
}
