/*
 * Runs one battle. Start builds a CombatState from the static starting party and encounter,
 * falling back to the debug assets, and then hands itself to the CombatView and CombatInput on the
 * same object. Player input arrives through SelectSkillAtIndex, SelectTargetAtIndex,
 * ToggleMoveMode and SkipTurn. These change combatState, which gathers Message entries in a log,
 * and handleLogedMessages passes that log to the MessageRepeater to play. After an attack or a
 * skip, checkForEnemyAction tests the current attacker. If it is an enemy, it picks a random skill
 * and target and calls the same methods with automatic set. Those calls run checkForEnemyAction
 * again, so consecutive enemy turns play out within one call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Handles the orderly execution of the "Turn"
/// </summary>
/// 

// Requrires a combatview to be networked with the model
[RequireComponent(typeof(CombatView))]

// Requrires a combatinputHandler o be networked with the model
[RequireComponent(typeof(CombatInput))]

// Attach a repeating messageptocessor with logging
[RequireComponent(typeof(MessageRepeater))]
///<summary>
///The individual combat handler of the whole Game. 
///Holds and updates the Data about the Current Combat. 
///Is needed by the View and the input.
/// <summary>
public class CombatModel : MonoBehaviour
{

    /// <summary>
    /// Created in Start; every other method reads it and expects it to be set.
    /// </summary>
    CombatState combatState;

    [Tooltip("Only used if non other are set")]
    public Encounter debugStartingEncounter;
    [Tooltip("Only used if non other are set")]
    public PlayerParty debugStartingPlayerParty;

    /// <summary>
    /// Static, so they can be set before this scene loads. Start fills a null value with the debug
    /// assets, and static values persist until something resets them.
    /// </summary>
    public static Encounter startingEncounter;
    public static PlayerPartyInstance startingPlayerParty;


    /// <summary>
    /// While true, a unit click asks for a swap with a neighbour, not an attack.
    /// </summary>
    [HideInInspector] public bool moveMode = false;
    // Start is called before the first frame update
    void Start()
    {
        if(startingEncounter == null)
        {
            startingEncounter = debugStartingEncounter;
            Debug.LogError("encounter missing! defaulted to debug enemy encounter");
        }

        if (startingPlayerParty == null)
        {
            startingPlayerParty = new PlayerPartyInstance(debugStartingPlayerParty, true);
            Debug.LogError("Player party missing! defaulted to debug player party");
        }
        else
        {
            Debug.Log("loadet Starting encounter: \n" + startingPlayerParty.ToSimpleString(false));
        }


        // Built before the view and input are initialized, so both receive a model that already
        // has a state.
        combatState = new CombatState(startingPlayerParty.GetAllPlayersInOrder(), startingEncounter);
        GetComponent<CombatView>().Initialize(this);
        GetComponent<CombatInput>().Initialize(this);
        UpdateRoundHighlighting();

        string turnOrderText = "Turnorder: \n";
        foreach (int i in combatState.GetTurnOrder())
        {
            turnOrderText = turnOrderText + i + ", " ;
        }
        Debug.Log(turnOrderText);

        // The first attacker may be an enemy; this lets it act before any input.
        checkForEnemyAction();
    }


    public void ToggleMoveMode()
    {
        moveMode = !moveMode;


        if (moveMode)
        {
            //show move possibilities
            combatState.AddLog(new Message.ResetHighlighting());
            // Worked case: with the attacker at 1, back and front are marked; with it at 0 or 2,
            // only the middle is marked. This matches the neighbour rule in SelectTargetAtIndex.
            int i = combatState.GetSelectedAttackerPosition();
            BattleFieldBools bools = new BattleFieldBools();
            bools.PlayerBack = i == 1;
            bools.PlayerMid = i !=1;
            bools.PlayerFront = i == 1;
            bools.Enemy1 = false;
            bools.Enemy2 = false;
            bools.Enemy3 = false;
            bools.Enemy4 = false;
            bools.Enemy5 = false;

            combatState.AddLog(new Message.Attackable(bools));
           

            handleLogedMessages();


        }
        else
        {
            Debug.LogError("turned off move mode");
            //show normal stuff
            UpdateRoundHighlighting();
        }




    }

    public void SelectSkillAtIndex(int i)
    {
        // Choosing a skill always leaves move mode.
        moveMode = false;
        print("selekted skill: " + i + " of attacker: " + combatState.GetSelectedAttackerPosition());
        combatState.SetSkillIndex(i);
        GetComponent<CombatView>().SetTheInfoPanelText(GetInfosOfSkill(i));
        UpdateRoundHighlighting();
    }

    public void HighlightPossibleTargets()
    {
        Skill skill = combatState.GetSelectedSkill();
        if (skill != null && skill.IsValidFromPos(combatState.GetSelectedAttackerPosition()))
        {
            combatState.AddLog(new Message.Attackable(skill.GetAllAttackablePos()));
        }
    }

    public void SelectTargetAtIndex(int i, bool autmatic = false)
    {


        if (!moveMode)
        {

            // Player clicks are ignored while the repeater still has messages; enemy moves pass
            // automatic to go ahead. The single | evaluates both sides and gives the same result
            // as ||.
            if (GetComponent<MessageRepeater>().GetLogLength() <= 0 | autmatic)
            {

                print("ATTACK!!!!!!!!!! Target Chosen is: " + i);
                combatState.AddLog(new Message.ResetHighlighting());
                //I.I.I.I.I.I.I.I.I.I.I.I.I.I.I.I
                //* * * * * * * * * * * * * * * *
                CombatSimulator.SimulateAttack(combatState, i);
                //* * * * * * * * * * * * * * * *
                //I.I.I.I.I.I.I.I.I.I.I.I.I.I.I.I
                UpdateHealthBars();
                // check if combat is done:
                if (!IsCombatDone())
                {
                    UpdateRoundHighlighting();
                }
                else
                {
                    combatState.AddLog(new Message.ResetHighlighting());
                }
                // If the next attacker is an enemy, its move runs inside this call.
                checkForEnemyAction();

            }
        }
        else
        {
            //swap
            int myIndex = combatState.GetSelectedAttackerPosition();
            // Only a neighbouring position passes: from 1, clicks on 0 or 2. Other clicks are
            // ignored and move mode stays on.
            if (Mathf.Abs(i - myIndex) == 1)
            {
                Debug.LogError("swapped units");
                combatState.SwapUnits(myIndex, i);
                moveMode = false;
                GetComponent<CombatView>().UpdateUnitPositions();
                // The swap uses up the turn. Passing automatic skips the wait for the repeater.
                SkipTurn(true);
            }
        }


    }

    public void SkipTurn(bool autmatic = false)
    {
        // A skip waits until the repeater has played all queued messages; the swap passes
        // automatic, since it has already moved the units.
        if (GetComponent<MessageRepeater>().GetLogLength() <= 0 | autmatic)
        {
            // IsCombatDone also shows the win or defeat screen, so it runs again after EndTurn to
            // catch a battle that the turn ended.
            if (!IsCombatDone())
            {

                print("Skiped");
                combatState.AddLog(new Message.ResetHighlighting());
                combatState.EndTurn();
                UpdateHealthBars();
                // check if combat is done:
                if (!IsCombatDone())
                {
                    UpdateRoundHighlighting();
                }
                else
                {
                    combatState.AddLog(new Message.ResetHighlighting());
                }
                checkForEnemyAction();
            }
        }
    }

    internal CombatState GetGameState()
    {
        return combatState;
    }

    private void checkForEnemyAction()
    {
        if (combatState == null)
        {
            Debug.LogError("meep1");
        }


        if (combatState.GetSelectedAttacker() == null)
        {
            Debug.LogError("meep2");
        }
        // Enemy turn: the attacker highlight is queued and flushed before a move is chosen.
        if (!combatState.GetSelectedAttacker().IsPlayerUnit())
        {
            combatState.AddLog(new Message.HighlightAttacker(combatState.GetSelectedAttackerPosition()));
            UpdateRoundHighlighting();
            handleLogedMessages();
            selectValidRandomTarget();
            // After each enemy move the player list is wrapped in a new PlayerPartyInstance and
            // handed to Players.
            Players.SetModifiedPlayerParty(PlayerPartyInstance.GetNewFromPlayerList(combatState.GetPlayerParty()));
        }
        // Runs on every call, including after an enemy's move, and refreshes the highlights for
        // whoever acts next.
        UpdateRoundHighlighting();
        handleLogedMessages();
    }

    public bool IsCombatDone()
    {
        List<PlayerUnit> playerParty = combatState.GetPlayerParty();
        List<EnemyUnit> enemyParty = combatState.GetEnemyParty();

        // An empty party counts as all dead.
        bool allPlayersDead = true;
        bool allEnemiesDead = true;
        foreach (PlayerUnit unit in playerParty)
        {
            if (!unit.IsDead())
            {
                allPlayersDead = false;
            }
        }

        foreach (EnemyUnit unit in enemyParty)
        {
            if (!unit.IsDead())
            {
                allEnemiesDead = false;
            }
        }

        // Defeat is checked first, so when both sides are dead the defeat screen is shown.
        if (allPlayersDead)
        {
            GetComponent<CombatInput>().ShowDefeateScrean();
            return true;
        }

        if (allEnemiesDead)
        {
            GetComponent<CombatInput>().ShowWinScrean();
            return true;
        }

        return false;
    }

    private void UpdateRoundHighlighting()
    {
        // Order: clear the highlights, mark the skill's targets, mark the attacker, refresh the
        // skill buttons, flush the log, then the health bars.
        combatState.AddLog(new Message.ResetHighlighting());
        // Called to highlight the enobed enemies, does not chnge the highlights of the attacker
        HighlightPossibleTargets();
        combatState.AddLog(new Message.HighlightAttacker(combatState.GetSelectedAttackerPosition()));
        GetComponent<CombatView>().UpdateButtonImages(combatState.GetSelectedAttacker());//highlight the Attackers skill buutonzzzz
        handleLogedMessages();
        UpdateHealthBars();
    }

    private string GetInfosOfSkill(int skillIndex)
    {
        string toReturn = "";
        IUnit selected = combatState.GetSelectedAttacker();

        // The text falls back to a prompt when there is no attacker or no skill at that index.
        if (selected != null && null != selected.GetSkillAtIndex(skillIndex))
        {
            toReturn = selected.GetSkillAtIndex(skillIndex).ToStatsString();
        }
        else
        {
            toReturn = "Select a skill pls ♥";
        }
        return toReturn;
    }

    private void UpdateHealthBars()
    {
        GetComponent<CombatView>().UpdateHealthBars(combatState);
    }

    private void selectValidRandomTarget()
    {
        //  identify selecetd target units
        IUnit attacker = combatState.GetSelectedAttacker();
        //  identify current possibilities
        Dictionary<int, List<int>> Skills = GetValidSkillsWithValidTargets(attacker);

        int selectedSkill;
        KeyValuePair<int, List<int>> selectedMove;

        // With no skill reaching a valid target the enemy skips its turn.
        if(Skills.Count <= 0)
        {
            //Skip!
            SkipTurn(true);
            return;
        }

        // The int Random.Range excludes the maximum: with 3 usable skills it gives 0, 1 or 2, and
        // the loop below takes the pair at that place in enumeration order.
        selectedSkill = Random.Range(0, Skills.Count);
        selectedMove = new KeyValuePair<int,List<int>>();
        int i = 0;
        foreach (KeyValuePair<int, List<int>> pair in Skills)
        {
            if (i == selectedSkill)
            {
                selectedMove = pair;
            }
            i++;
        }

        int selectedtarget = Random.Range(0, selectedMove.Value.Count);

        // The skill is selected first so the state knows it when the target is resolved; automatic
        // lets the attack run while messages are queued.
        SelectSkillAtIndex(selectedMove.Key);
        SelectTargetAtIndex(selectedMove.Value[selectedtarget],true);
    }

    private Dictionary<int, List<int>> GetValidSkillsWithValidTargets(IUnit attacker)
    {
        // Maps a skill index to the positions that skill can hit where a living unit stands.
        // Skills with no such position are left out.
        Dictionary<int,List<int>> toReturn = new Dictionary<int, List<int>>();

        for (int i = 0; i < attacker.GetNumSkills(); i++)
        {
            List<int> possiblePos = new List<int>();

            BattleFieldBools bools = attacker.GetSkillAtIndex(i).GetAllAttackablePos();
            BattleField field = combatState.GetCurrentBattleField();
            for (int j = 0; j < CombatView.MaxNumUnits; j++)
            {
                // IsPosWithinMe rules out empty slots before GetUnitAtPos is asked.
                if (bools.ValueForPos(j) && field.IsPosWithinMe(j))
                {

                    IUnit unit = field.GetUnitAtPos(j);
                    if (unit != null && !unit.IsDead())
                    {
                        possiblePos.Add(j);
                    }
                }
            }
            if (possiblePos.Count > 0)
            {
                toReturn.Add(i, possiblePos);
            }
        }

        return toReturn;
    }


    public Button GetUnitButton(int index)
    {
        UnitSlot unitSlot = GetComponent<CombatView>().GetUnitSlotAtIndex(index);
        if (unitSlot != null)
        {
            // Null when the view has no slot at that index.
            return unitSlot.button;
        }
        else
        {
            return null;
        }

    }

    /// <summary>
    /// Hands the logged messages of the combat state to the MessageRepeater.
    /// </summary>
    private void handleLogedMessages()
    {
        GetComponent<MessageRepeater>().AddMessages(combatState.GetAndClearLog());
    }

    //Debug tool
    private bool BothSidesAlive(CombatState state)
    {
        bool enemysAlive = false;

        foreach (EnemyUnit enemyUnit in state.GetEnemyParty())
        {
            if (enemyUnit.GetHp() > 0)
            {
                enemysAlive = true;
            }
        }

        bool playersAlive = false;
        foreach (PlayerUnit playerUnit in state.GetPlayerParty())
        {
            if (playerUnit.GetHp() > 0)
            {
                playersAlive = true;
            }
        }

        bool toReturn = playersAlive && enemysAlive;

        if (!(playersAlive && enemysAlive))
        {
            Debug.LogWarning("All are Dead!!!!!1!!!!11!!!!one!!!1");
        }
        return toReturn;
    }
}
