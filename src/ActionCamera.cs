using UnityEngine;

/// <summary>
/// Moves units toward fixed stage anchors for an attack presentation and back, remembering their
/// start positions.
/// </summary>
public class ActionCamera : MonoBehaviour
{
    public GameObject attackerPosition;

    public float movementSpeed;

    public GameObject[] defenderPositions = new GameObject[5];

    private Vector3 attackerStartPosition;
    private Vector3[] defenderStartPosition = new Vector3[5];

    /// <summary>
    /// Each call moves the actor by at most movementSpeed, so reaching the anchor takes repeated
    /// calls, for example once per frame.
    /// </summary>
    public void MoveToAttackerPosition(GameObject actor)
    {
        // The pose is read from components on this camera's own GameObject, not on actor; on a
        // camera without unit components nothing changes.
        PlayerUnit playerUnit = GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetAttackPose());
        }

        EnemyUnit enemyUnit = GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetAttackPose());
        }

        // The start position is overwritten on every call, so repeated calls during the approach
        // store the latest position rather than the original one.
        attackerStartPosition = actor.transform.position;
        actor.transform.position = Vector2.MoveTowards(actor.transform.position, attackerPosition.transform.position, movementSpeed);
    }

    public void MoveToDefenderPosition(GameObject actor, int index)
    {
        PlayerUnit playerUnit = GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetDefensePose());
        }

        EnemyUnit enemyUnit = GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetDefensePose());
        }


        // index must be within 0 to 4 to match the five-element arrays; other values throw.
        defenderStartPosition[index] = actor.transform.position;
        actor.transform.position = Vector2.MoveTowards(actor.transform.position, defenderPositions[index].transform.position, movementSpeed);
    }

    public void AttackerReturnToStartLocation(GameObject actor)
    {

        PlayerUnit playerUnit = GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetIdlePose());
        }

        EnemyUnit enemyUnit = GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetIdlePose());
        }

        actor.transform.position = Vector2.MoveTowards(actor.transform.position, attackerStartPosition, movementSpeed);
    }

    public void DefenderReturnToStartLocation(GameObject actor, int index)
    {
        PlayerUnit playerUnit = GetComponent<PlayerUnit>();
        if (null != playerUnit)
        {
            playerUnit.SetAppearancePrefab(playerUnit.GetIdlePose());
        }

        EnemyUnit enemyUnit = GetComponent<EnemyUnit>();
        if (null != enemyUnit)
        {
            enemyUnit.SetAppearancePrefab(enemyUnit.GetIdlePose());
        }

        // Uses the start position saved by MoveToDefenderPosition for the same index; an index
        // never moved before returns toward the zero vector.
        actor.transform.position = Vector2.MoveTowards(actor.transform.position, defenderStartPosition[index], movementSpeed);
    }
}
