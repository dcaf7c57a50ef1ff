/*
 * Connects the combat buttons to a CombatModel and shows the win and defeat screens. Initialize
 * wires skill buttons 1 to 4 to skill indices 0 to 3, Move to move mode and Skip to skipping the
 * turn. A button that is not assigned logs an error and is left out, and the others are still
 * wired.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Holds responsibility for taking user input and informing the Combat model accordingly
/// </summary>
class CombatInput : MonoBehaviour
{

    public Button Skill1;
    public Button Skill2;
    public Button Skill3;
    public Button Skill4;
    public Button Move;
    public Button Skip;
    public GameObject defeatScreen;
    public GameObject WinScreen;

    /// <summary>
    /// Stored here, while the listeners call the model passed to Initialize.
    /// </summary>
    CombatModel myModel;


    public void Initialize(CombatModel model)
    {
        myModel = model;
        #region skill1
        if (Skill1 != null)
        {
            // Each lambda holds a fixed index. Every call to Initialize adds one more listener, so
            // two calls make a click select twice.
            Skill1.onClick.AddListener(() => model.SelectSkillAtIndex(0));
        }
        else
        {
            Debug.LogError("skill1 not set in combat input");
        }
        #endregion
        #region skill2
        if (Skill2 != null)
        {
            Skill2.onClick.AddListener(() => model.SelectSkillAtIndex(1));
        }
        else
        {
            Debug.LogError("skill2 not set in combat input");
        }
        #endregion
        #region skill3
        if (Skill3 != null)
        {
            Skill3.onClick.AddListener(() => model.SelectSkillAtIndex(2));
        }
        else
        {
            Debug.LogError("skill3 not set in combat input");
        }
        #endregion
        #region skill4
        if (Skill4 != null)
        {
            Skill4.onClick.AddListener(() => model.SelectSkillAtIndex(3));
        }
        else
        {
            Debug.LogError("skill4 not set in combat input");
        }
        #endregion
        #region move
        if (Move != null)
        {
            // A second click turns move mode off again.
            Move.onClick.AddListener(() => model.ToggleMoveMode());
        }
        else
        {
            Debug.LogError("move buttonnot isnt set in combat input");
        }
        #endregion
        #region skip
        if (Skip != null)
        {
            // Called without the automatic flag, so the skip is ignored while the MessageRepeater
            // still has messages.
            Skip.onClick.AddListener(() => model.SkipTurn());
        }
        else
        {
            Debug.LogError("Skip turn set in combat input");
        }
        #endregion
    }

    /// <summary>
    /// Called by CombatModel.IsCombatDone when every enemy is dead.
    /// </summary>
    internal void ShowWinScrean()
    {
        WinScreen.SetActive(true);
    }

    internal void ShowDefeateScrean()
    {
        defeatScreen.SetActive(true);
    }
}
