/*
 * Moves a combat actor step by step from its own spot to a fixed attacker or defender stand point
 * and back, and sets its pose on any PlayerUnit or EnemyUnit component: attack pose going out as
 * attacker, defense pose as defender, idle pose on return. Each call moves the actor at most
 * movementSpeed, so callers repeat the calls until the actor arrives. The first approach step
 * saves the actor's start position, and the matching return method walks the actor back to it.
 * Defender slots are addressed by an index into three parallel arrays of five.
 */
using UnityEngine;

public class ActionCamera : MonoBehaviour
{
    public GameObject attackerPosition;

    public float movementSpeed;

    /// <summary>
    /// Entry index selects a defender stand point and also the matching entries in
    /// defenderStartPosition and defendersAway, so indices 0 to 4 fit.
    /// </summary>
    public GameObject[] defenderPositions = new GameObject[5];

    private Vector3 attackerStartPosition;
    private Vector3[] defenderStartPosition = new Vector3[5];
    /// <summary>
    /// Set by the first approach step and cleared by the return step that reaches the saved start;
    /// while it is set, further approach steps keep the saved start.
    /// </summary>
    private bool attackerAway;
    private bool[] defendersAway = new bool[5];

    public void MoveToAttackerPosition(GameObject actor)
    {
        // The pose is set on the unit components of the actor; an actor without them keeps its
        // appearance.
        PlayerUnit playerUnit = actor.GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetAttackPose());
        }

        EnemyUnit enemyUnit = actor.GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetAttackPose());
        }

        // The start position is taken at the first step of an approach and kept until the actor
        // is back there.
        if (!attackerAway)
        {
            attackerStartPosition = actor.transform.position;
        }
        attackerAway = true;
        // MoveTowards moves at most movementSpeed per call and is not scaled by frame time: with
        // speed 0.5 and a target 2 units away the actor arrives on the fourth call. The result is
        // a Vector2, so z is set to 0.
        actor.transform.position = Vector2.MoveTowards(actor.transform.position, attackerPosition.transform.position, movementSpeed);
    }

    public void MoveToDefenderPosition(GameObject actor, int index)
    {
        PlayerUnit playerUnit = actor.GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetDefensePose());
        }

        EnemyUnit enemyUnit = actor.GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetDefensePose());
        }


        if (!defendersAway[index])
        {
            defenderStartPosition[index] = actor.transform.position;
        }
        defendersAway[index] = true;
        // Same stepping as the attacker move; each index keeps its own saved start and away flag,
        // so several defenders can be out at once.
        actor.transform.position = Vector2.MoveTowards(actor.transform.position, defenderPositions[index].transform.position, movementSpeed);
    }

    public void AttackerReturnToStartLocation(GameObject actor)
    {

        PlayerUnit playerUnit = actor.GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetIdlePose());
        }

        EnemyUnit enemyUnit = actor.GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetIdlePose());
        }

        actor.transform.position = Vector2.MoveTowards(actor.transform.position, attackerStartPosition, movementSpeed);
        // Compared as Vector2, so z is ignored. MoveTowards lands exactly on the target once it is
        // within one step, so that call clears the flag, and &= keeps it cleared.
        attackerAway &= (Vector2)actor.transform.position != (Vector2)attackerStartPosition;
    }

    public void DefenderReturnToStartLocation(GameObject actor, int index)
    {
        PlayerUnit playerUnit = actor.GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetIdlePose());
        }

        EnemyUnit enemyUnit = actor.GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetIdlePose());
        }

        actor.transform.position = Vector2.MoveTowards(actor.transform.position, defenderStartPosition[index], movementSpeed);
        // Clears only this index's flag, on the call that lands on its saved start.
        defendersAway[index] &= (Vector2)actor.transform.position != (Vector2)defenderStartPosition[index];
    }
}
