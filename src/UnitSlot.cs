/*
 * Ties one combat unit to its scene objects: a clickable button object, the visual unit beneath
 * it, a VFX holder and a health bar. CombatView creates these objects and hands them over through
 * Initialize, moves them with MoveTo, and uses the flag set by UpdateInfo to decide when
 * UpdateInstance must swap in a new visual. Clicking the button asks the model to select this
 * slot's unit as target by its current combat index.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
[Serializable]
public class UnitSlot
{
    int index;
    GameObject instance;
    GameObject visualInstance;
    GameObject VFXHolder;
    HealthBar healthBar;
    CombatModel model;
    CombatView view;
    /// <summary>
    /// Set when the slot receives a different or dead unit, cleared only by UpdateInstance.
    /// </summary>
    bool outDatedVisual = false;
    [HideInInspector]
    public IUnit unit;

    public Button button;
    /// <summary>
    /// Read from the unit on every access, so it changes as soon as UpdateInfo assigns another
    /// unit; null when there is no unit.
    /// </summary>
    public GameObject Prefab { get { return unit?.GetIdlePrefab(); } }
	public UnitSlot(IUnit unit) {
		this.unit = unit;
	}

	public void Initialize(CombatModel model, CombatView view, GameObject instance, GameObject visualInstance, GameObject VFXHolder, HealthBar bar, Button button) {
        // A repeated call logs an error but still overwrites the references.
        if(this.instance != null) { Debug.LogError("instance set twice. was this during the Set Up?"); }
		this.instance = instance;
        if (this.visualInstance != null) { Debug.LogError("VisualInstance set twice. was this during the Set Up?"); }
        this.visualInstance = visualInstance;
        if (this.VFXHolder != null) { Debug.LogError("VFXHolder set twice. was this during the Set Up?"); }
        this.VFXHolder = VFXHolder;
		this.model = model;
		this.view = view;
        this.button = button;
        // The index is computed at click time, so the target follows the unit's current position
        // rather than its position at setup.
        button.onClick.AddListener(()=> { model.SelectTargetAtIndex(view.GetIndexOfSlot(this), false); });
        healthBar = bar;
	}

    /// <summary>
    /// Unity defers the actual destruction until the end of the frame, and the slot keeps its
    /// references afterwards.
    /// </summary>
    public void WhipeSlot()
    {
        GameObject.Destroy(visualInstance);
        GameObject.Destroy(VFXHolder);
        GameObject.Destroy(instance);
    }

    public HealthBar GetHealthBar()
    {
        return healthBar;
    }
    public GameObject GetInstance()
    {
        return instance;
    }
    public GameObject GetVisualInstance()
    {
        return visualInstance;
    }
    public GameObject GetVFXHolderInstance()
    {
        return VFXHolder;
    }
    public bool IsInstanceOutdated()
    {
        return outDatedVisual;
    }
    public void MoveTo(Vector2 position)
    {
        instance.transform.position = position;
        // The clickable takes the canvas position directly; the visual and the VFX holder get the
        // converted scene position.
        visualInstance.transform.position = CombatView.GetScenePosFromFullHDCanvasPos(instance.transform.position);
        VFXHolder.transform.position = visualInstance.transform.position;
    }
    public void UpdateInfo(IUnit unit)
    {
        if (this.unit != unit || unit?.IsDead() == true) outDatedVisual = true;
        this.unit = unit;
    }

    public void UpdateInstance(GameObject visualInstance) {
        outDatedVisual = false;
        GameObject.Destroy(this.visualInstance);
        // Clearing first keeps a click from running the select call twice; listeners added in the
        // inspector are not removed by RemoveAllListeners.
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => { model.SelectTargetAtIndex(view.GetIndexOfSlot(this), false); });
        this.visualInstance = visualInstance;
    }
}
