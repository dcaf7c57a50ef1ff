/*
 * Holds the effect prefabs that the highlighters read in their Start through the static Instance,
 * which the first component to wake claims.
 */
using System;
using UnityEngine;

class ResourceHolderSingleton : MonoBehaviour
{
    public static ResourceHolderSingleton Instance { get; private set; }
    public CombatResources combatResources;


    [Serializable]
    public class CombatResources
    {
        /// <summary>
        /// A prefab left empty here makes the matching highlighter remove itself in
        /// InitEffectInstnce.
        /// </summary>
        public GameObject AttackableHighlighting;
        public GameObject AttackerHighlighting;

        public GameObject AttackedEffect;

        public GameObject DodgeEffect;

        public GameObject MissEffect;

        public GameObject HealEffect;
    }
    private void Awake()
    {
        if (Instance==null)
        {
            Instance = this;
        }
        else if (Instance!=this)
        {
            // A later duplicate removes only this component, not its GameObject, and logs both
            // objects.
            Destroy(this);
            Debug.LogError("there was a second resource loder instance on: " + gameObject + "while there also was one on " + Instance.gameObject);
        }
    }
}
