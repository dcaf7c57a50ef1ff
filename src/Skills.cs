/*
 * Drives the combat skill buttons: each skill handler turns the hero and enemy buttons on or off
 * to mark which targets may be clicked, and the attack and heal handlers write the skill's damage
 * amount to the ButtonCommunicator on the combat canvas. Start finds the three heroes and five
 * enemies by name, disables every button and records their starting positions as eight slots,
 * slots 1 to 3 for heroes and 4 to 8 for enemies. Update copies each character's current position
 * every frame, and the handlers compare those with the slots to learn who stands where. Every
 * handler first calls resetuButtonPress, so each skill starts from a blank state.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Skills : MonoBehaviour
{
    /// <summary>
    /// Any value set in the Inspector is replaced in Start by the object named CombatCanvas.
    /// </summary>
    public GameObject canvas;
    /// <summary>
    /// Hero objects, found by exact name in Start; their Button and characterSheet components are
    /// fetched again on every use.
    /// </summary>
    private GameObject P1, P2, P3;
    /// <summary>
    /// Enemy objects, found the same way; only their Button components are used here.
    /// </summary>
    private GameObject E1, E2, E3, E4, E5;
    /// <summary>
    /// Current hero positions, refreshed every frame in Update from transform.position, which drops
    /// the z coordinate.
    /// </summary>
    private Vector2 P1pos, P2pos, P3pos;
    /// <summary>
    /// Current enemy positions, kept the same way as the hero ones.
    /// </summary>
    private Vector2 E1pos, E2pos, E3pos, E4pos, E5pos;
    /// <summary>
    /// Starting positions captured once in Start, slots 1 to 3 from P1 to P3 and slots 4 to 8 from
    /// E1 to E5; a character counts as standing in a slot when its current position equals that
    /// slot.
    /// </summary>
    private Vector2 slot1pos, slot2pos, slot3pos, slot4pos, slot5pos, slot6pos, slot7pos, slot8pos;
    /// <summary>
    /// Set true by MovePlayer when some hero has the turn, and false by resetuButtonPress.
    /// </summary>
    public bool MoveClicked;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so the canvas and all eight characters must
        // be active when Start runs; a miss leaves null and the GetComponent calls below throw.
        canvas = GameObject.Find("CombatCanvas");
        
        P1 = GameObject.Find("P1");
        P2 = GameObject.Find("P2");
        P3 = GameObject.Find("P3");

        E1 = GameObject.Find("E1");
        E2 = GameObject.Find("E2");
        E3 = GameObject.Find("E3");
        E4 = GameObject.Find("E4");
        E5 = GameObject.Find("E5");

        // No character can be clicked until a skill handler turns buttons back on.
        P1.GetComponent<Button>().interactable = false;
        P2.GetComponent<Button>().interactable = false;
        P3.GetComponent<Button>().interactable = false;
        E1.GetComponent<Button>().interactable = false;
        E2.GetComponent<Button>().interactable = false;
        E3.GetComponent<Button>().interactable = false;
        E4.GetComponent<Button>().interactable = false;
        E5.GetComponent<Button>().interactable = false;

        slot1pos = P1.transform.position;
        slot2pos = P2.transform.position;
        P3pos = P3.transform.position;
        E1pos = E1.transform.position;
        E2pos = E2.transform.position;
        E3pos = E3.transform.position;
        E4pos = E4.transform.position;
        E5pos = E5.transform.position;

        // The slots hold the layout at scene start; later moves change the current positions but
        // never these.
        slot1pos = P1.transform.position;
        slot2pos = P2.transform.position;
        slot3pos = P3.transform.position;
        slot4pos = E1.transform.position;
        slot5pos = E2.transform.position;
        slot6pos = E3.transform.position;
        slot7pos = E4.transform.position;
        slot8pos = E5.transform.position;

    }

    // Update is called once per frame
    void Update()
    {
        // Refreshing every frame keeps the handlers' slot checks in step with characters that have
        // been moved.
        P1pos = P1.transform.position;
        P2pos = P2.transform.position;
        P3pos = P3.transform.position;
        E1pos = E1.transform.position;
        E2pos = E2.transform.position;
        E3pos = E3.transform.position;
        E4pos = E4.transform.position;
        E5pos = E5.transform.position;
    }
    
    /// <summary>
    /// Front-line attack: enemies standing in slots 4, 5 and 7 become clickable, those in 6 and 8
    /// stay off, damage is set to 50, and all buttons go off again if the hero whose turn it is
    /// stands at its characterSheet slot1pos.
    /// </summary>
    public void Attack_Simple()
    {
        // Looks up the AudioManager on each call with FindObjectOfType; with none in the scene
        // this call throws.
        FindObjectOfType<AudioManager>().Play("SkillSelect");
        // Clears buttons, move flags and damage before the skill sets its own;
        // deactivateCharacterButtons then repeats the button part.
        resetuButtonPress();
        deactivateCharacterButtons();
        // Hero buttons are forced off whatever slot a hero stands in, so this attack can only
        // target enemies.
        if (P1pos == slot1pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }
        
        if (P2pos == slot1pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot1pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        if (P1pos == slot2pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }

        if (P2pos == slot2pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot2pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        if (P1pos == slot3pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }

        if (P2pos == slot3pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot3pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        // Unity's Vector2 equality allows a tiny tolerance, so float rounding after a move does
        // not break the match. Example: E1 moved into slot 4 and E2 still in slot 5 both become
        // clickable, while whoever holds slot 6 stays off.
        if (E1pos == slot4pos)
        {
            E1.GetComponent<Button>().interactable = true;
        }

        if (E2pos == slot4pos)
        {
            E2.GetComponent<Button>().interactable = true;
        }

        if (E3pos == slot4pos)
        {
            E3.GetComponent<Button>().interactable = true;
        }

        if (E4pos == slot4pos)
        {
            E4.GetComponent<Button>().interactable = true;
        }

        if (E5pos == slot4pos)
        {
            E5.GetComponent<Button>().interactable = true;
        }

        if (E1pos == slot5pos)
        {
            E1.GetComponent<Button>().interactable = true;
        }

        if (E2pos == slot5pos)
        {
            E2.GetComponent<Button>().interactable = true;
        }

        if (E3pos == slot5pos)
        {
            E3.GetComponent<Button>().interactable = true;
        }

        if (E4pos == slot5pos)
        {
            E4.GetComponent<Button>().interactable = true;
        }

        if (E5pos == slot5pos)
        {
            E5.GetComponent<Button>().interactable = true;
        }

        // Enemies in slots 6 and 8 are set off; these checks run after the slot 4 and 5 ones, so
        // for any character the last matching slot decides its state.
        if (E1pos == slot6pos)
        {
            E1.GetComponent<Button>().interactable = false;
        }

        if (E2pos == slot6pos)
        {
            E2.GetComponent<Button>().interactable = false;
        }

        if (E3pos == slot6pos)
        {
            E3.GetComponent<Button>().interactable = false;
        }

        if (E4pos == slot6pos)
        {
            E4.GetComponent<Button>().interactable = false;
        }

        if (E5pos == slot6pos)
        {
            E5.GetComponent<Button>().interactable = false;
        }

        if (E1pos == slot7pos)
        {
            E1.GetComponent<Button>().interactable = true;
        }

        if (E2pos == slot7pos)
        {
            E2.GetComponent<Button>().interactable = true;
        }

        if (E3pos == slot7pos)
        {
            E3.GetComponent<Button>().interactable = true;
        }

        if (E4pos == slot7pos)
        {
            E4.GetComponent<Button>().interactable = true;
        }

        if (E5pos == slot7pos)
        {
            E5.GetComponent<Button>().interactable = true;
        }

        if (E1pos == slot8pos)
        {
            E1.GetComponent<Button>().interactable = false;
        }

        if (E2pos == slot8pos)
        {
            E2.GetComponent<Button>().interactable = false;
        }

        if (E3pos == slot8pos)
        {
            E3.GetComponent<Button>().interactable = false;
        }

        if (E4pos == slot8pos)
        {
            E4.GetComponent<Button>().interactable = false;
        }

        if (E5pos == slot8pos)
        {
            E5.GetComponent<Button>().interactable = false;
        }

        // Written after resetuButtonPress zeroed it, so 50 is the value left on the
        // ButtonCommunicator after this call.
        canvas.GetComponent<ButtonCommunicator>().damage = 50f;

        // Only a hero with yourTurn set is checked; if it stands at its own characterSheet
        // slot1pos, every button turned on above goes off and no target can be clicked, while
        // damage stays 50.
        if (P1.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P1.GetComponent<characterSheet>().slot1pos == P1.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P2.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P2.GetComponent<characterSheet>().slot1pos == P2.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P3.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P3.GetComponent<characterSheet>().slot1pos == P3.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }
    }

    /// <summary>
    /// Back-row attack: the mirror of Attack_Simple, with only enemies in slots 6 and 8 clickable,
    /// damage 30, and all buttons off when the hero whose turn it is stands at its slot2pos or
    /// slot3pos.
    /// </summary>
    public void Attack_fromBackrow()
    {
        FindObjectOfType<AudioManager>().Play("SkillSelect");
        resetuButtonPress();
        deactivateCharacterButtons();
        if (P1pos == slot1pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }
        
        if (P2pos == slot1pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot1pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        if (P1pos == slot2pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }

        if (P2pos == slot2pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot2pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        if (P1pos == slot3pos)
        {
            P1.GetComponent<Button>().interactable = false;
        }

        if (P2pos == slot3pos)
        {
            P2.GetComponent<Button>().interactable = false;
        }

        if (P3pos == slot3pos)
        {
            P3.GetComponent<Button>().interactable = false;
        }

        // Enemies in slots 4, 5 and 7 are set off and those in 6 and 8 on, the reverse of
        // Attack_Simple's pattern.
        if (E1pos == slot4pos)
        {
            E1.GetComponent<Button>().interactable = false;
        }

        if (E2pos == slot4pos)
        {
            E2.GetComponent<Button>().interactable = false;
        }

        if (E3pos == slot4pos)
        {
            E3.GetComponent<Button>().interactable = false;
        }

        if (E4pos == slot4pos)
        {
            E4.GetComponent<Button>().interactable = false;
        }

        if (E5pos == slot4pos)
        {
            E5.GetComponent<Button>().interactable = false;
        }

        if (E1pos == slot5pos)
        {
            E1.GetComponent<Button>().interactable = false;
        }

        if (E2pos == slot5pos)
        {
            E2.GetComponent<Button>().interactable = false;
        }

        if (E3pos == slot5pos)
        {
            E3.GetComponent<Button>().interactable = false;
        }

        if (E4pos == slot5pos)
        {
            E4.GetComponent<Button>().interactable = false;
        }

        if (E5pos == slot5pos)
        {
            E5.GetComponent<Button>().interactable = false;
        }

        if (E1pos == slot6pos)
        {
            E1.GetComponent<Button>().interactable = true;
        }

        if (E2pos == slot6pos)
        {
            E2.GetComponent<Button>().interactable = true;
        }

        if (E3pos == slot6pos)
        {
            E3.GetComponent<Button>().interactable = true;
        }

        if (E4pos == slot6pos)
        {
            E4.GetComponent<Button>().interactable = true;
        }

        if (E5pos == slot6pos)
        {
            E5.GetComponent<Button>().interactable = true;
        }

        if (E1pos == slot7pos)
        {
            E1.GetComponent<Button>().interactable = false;
        }

        if (E2pos == slot7pos)
        {
            E2.GetComponent<Button>().interactable = false;
        }

        if (E3pos == slot7pos)
        {
            E3.GetComponent<Button>().interactable = false;
        }

        if (E4pos == slot7pos)
        {
            E4.GetComponent<Button>().interactable = false;
        }

        if (E5pos == slot7pos)
        {
            E5.GetComponent<Button>().interactable = false;
        }

        if (E1pos == slot8pos)
        {
            E1.GetComponent<Button>().interactable = true;
        }

        if (E2pos == slot8pos)
        {
            E2.GetComponent<Button>().interactable = true;
        }

        if (E3pos == slot8pos)
        {
            E3.GetComponent<Button>().interactable = true;
        }

        if (E4pos == slot8pos)
        {
            E4.GetComponent<Button>().interactable = true;
        }

        if (E5pos == slot8pos)
        {
            E5.GetComponent<Button>().interactable = true;
        }

        // Set after the reset, so 30 is what remains for this skill.
        canvas.GetComponent<ButtonCommunicator>().damage = 30f;

        // Each hero with yourTurn set is checked in turn; any one standing at its slot2pos makes
        // the whole button set go off.
        if (P1.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P1.GetComponent<characterSheet>().slot2pos == P1.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P2.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P2.GetComponent<characterSheet>().slot2pos == P2.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P3.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P3.GetComponent<characterSheet>().slot2pos == P3.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        // The slot3pos checks repeat the same test, so a hero at either its second or third slot
        // gets no targets.
        if (P1.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P1.GetComponent<characterSheet>().slot3pos == P1.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P2.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P2.GetComponent<characterSheet>().slot3pos == P2.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }

        if (P3.GetComponent<characterSheet>().yourTurn == true)
        {
            if (P3.GetComponent<characterSheet>().slot3pos == P3.GetComponent<characterSheet>().currentPos)
            {
                deactivateCharacterButtons();
            }
        }


    }

    /// <summary>
    /// Heal targets: all three heroes become clickable and every enemy is switched off, with the
    /// damage value set to -20.
    /// </summary>
    public void Heal_Simple()
    {
        FindObjectOfType<AudioManager>().Play("SkillSelect");
        resetuButtonPress();
        P1.GetComponent<Button>().interactable = true;
        P2.GetComponent<Button>().interactable = true;
        P3.GetComponent<Button>().interactable = true;
        E1.GetComponent<Button>().interactable = false;
        E2.GetComponent<Button>().interactable = false;
        E3.GetComponent<Button>().interactable = false;
        E4.GetComponent<Button>().interactable = false;
        E5.GetComponent<Button>().interactable = false;
        // A negative damage value; because the reset ran first, -20 is what remains on the
        // ButtonCommunicator.
        canvas.GetComponent<ButtonCommunicator>().damage = -20f;
    }

    /// <summary>
    /// Move choice: the hero whose turn it is loses its own button and gets moveClickedCs set,
    /// while the other two heroes become clickable.
    /// </summary>
    public void MovePlayer()
    {
        FindObjectOfType<AudioManager>().Play("SkillSelect");
        resetuButtonPress();
        DeactivateEnemyButtons();
        if (P1.GetComponent<characterSheet>().yourTurn == true) // you only want to change the positions of the Player whose turn it is so it doesn't mess up calculations
        {
            P1.GetComponent<Button>().interactable = false;
            P1.GetComponent<characterSheet>().moveClickedCs = true;
            P2.GetComponent<Button>().interactable = true;
            P3.GetComponent<Button>().interactable = true;
            MoveClicked = true;
        }
        // The three checks are independent ifs, so later blocks overwrite earlier button states.
        // Example: with P2 and P3 both flagged, P3's block runs last, leaving P1 and P2 clickable
        // and P3 off, while both P2 and P3 keep moveClickedCs true.
        if (P2.GetComponent<characterSheet>().yourTurn == true)
        {   
            P1.GetComponent<Button>().interactable = true;
            P2.GetComponent<Button>().interactable = false;
            P2.GetComponent<characterSheet>().moveClickedCs = true;
            P3.GetComponent<Button>().interactable = true;
            MoveClicked = true;
        }
        if (P3.GetComponent<characterSheet>().yourTurn == true)
        {
            P1.GetComponent<Button>().interactable = true;
            P2.GetComponent<Button>().interactable = true;
            P3.GetComponent<Button>().interactable = false;
            P3.GetComponent<characterSheet>().moveClickedCs = true;
            MoveClicked = true;
        }
    }

    /// <summary>
    /// Turns off only the enemy buttons, leaving hero buttons, flags and damage as they are.
    /// </summary>
    public void DeactivateEnemyButtons()
    {
        E1.GetComponent<Button>().interactable = false;
        E2.GetComponent<Button>().interactable = false;
        E3.GetComponent<Button>().interactable = false;
        E4.GetComponent<Button>().interactable = false;
        E5.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// Blank state for a new skill pick: every button off, MoveClicked and each hero's
    /// moveClickedCs false, and damage 0 on the ButtonCommunicator.
    /// </summary>
    public void resetuButtonPress()
    {
        P1.GetComponent<Button>().interactable = false;
        P2.GetComponent<Button>().interactable = false;
        P3.GetComponent<Button>().interactable = false;
        E1.GetComponent<Button>().interactable = false;
        E2.GetComponent<Button>().interactable = false;
        E3.GetComponent<Button>().interactable = false;
        E4.GetComponent<Button>().interactable = false;
        E5.GetComponent<Button>().interactable = false;
        MoveClicked = false;
        P1.GetComponent<characterSheet>().moveClickedCs = false;
        P2.GetComponent<characterSheet>().moveClickedCs = false;
        P3.GetComponent<characterSheet>().moveClickedCs = false;
        canvas.GetComponent<ButtonCommunicator>().damage = 0f;
    }

    /// <summary>
    /// Hides each hero's skill panel through the P1Skills, P2Skills and P3Skills fields of that
    /// hero's own characterSheet.
    /// </summary>
    private void deactivatePlayerSkillButtons()
    {
        P1.GetComponent<characterSheet>().P1Skills.SetActive(false);
        P2.GetComponent<characterSheet>().P2Skills.SetActive(false);
        P3.GetComponent<characterSheet>().P3Skills.SetActive(false);
    }

    /// <summary>
    /// Same button shutdown as resetuButtonPress but keeps the move flags and damage, so the attack
    /// handlers can call it after setting damage without losing the amount.
    /// </summary>
    private void deactivateCharacterButtons()
    {
        P1.GetComponent<Button>().interactable = false;
        P2.GetComponent<Button>().interactable = false;
        P3.GetComponent<Button>().interactable = false;
        E1.GetComponent<Button>().interactable = false;
        E2.GetComponent<Button>().interactable = false;
        E3.GetComponent<Button>().interactable = false;
        E4.GetComponent<Button>().interactable = false;
        E5.GetComponent<Button>().interactable = false;
    }
}
