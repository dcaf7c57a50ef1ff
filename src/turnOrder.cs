/*
 * Works out turn order for a combat round by speed, from fastest to slowest. newRound reads the
 * speed of the three heroes and five enemies, sorts the values high to low and hands the list to
 * newTurn, which walks it recursively, one value per call. For each value, IsNext picks the first
 * character in P1 to E5 order with that speed that has not yet acted this round, recording it in
 * hadTurn. Heroes get yourTurn set and their skill panel shown; enemies attack at once through
 * EnemyAttack_simple. The whole round is handled within one newRound call.
 */
using System.Collections.Generic;
using UnityEngine;

public class turnOrder : MonoBehaviour
{
    /// <summary>
    /// Speed matched in the current newTurn call; IsNext compares each character against it.
    /// </summary>
    private float topSpeed;
    /// <summary>
    /// Characters that have acted this round; cleared by newRound so each can act once per round.
    /// </summary>
    private List<GameObject> hadTurn = new List<GameObject>();
    public GameObject p1Skills, p2Skills, p3Skills;

    // Start is called before the first frame update
    void Start()
    {
        // Panels are found before being hidden, since GameObject.Find cannot locate inactive
        // objects afterward; the stored references let newTurn show them later.
        p1Skills = GameObject.Find("P1 Skills");
        p2Skills = GameObject.Find("P2 Skills");
        p3Skills = GameObject.Find("P3 Skills");
        p1Skills.SetActive(false);
        p2Skills.SetActive(false);
        p3Skills.SetActive(false);
        newRound();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void newRound()
    {
        List<float> characterSpeeds = new List<float>();
        characterSpeeds.Add(GameObject.Find("P1").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("P2").GetComponent<characterSheet>().speed); 
        characterSpeeds.Add(GameObject.Find("P3").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("E1").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("E2").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("E3").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("E4").GetComponent<characterSheet>().speed);
        characterSpeeds.Add(GameObject.Find("E5").GetComponent<characterSheet>().speed);
        // Sort then Reverse gives descending order. Example: speeds 5, 7, 3, 7 become 7, 7, 5, 3,
        // so the two 7s act first, with ties settled by P1 to E5 order.
        characterSpeeds.Sort();
        characterSpeeds.Reverse();
        topSpeed = characterSpeeds[0];
        hadTurn.Clear();
      newTurn(characterSpeeds);
    }

    /// <summary>
    /// Characters are matched by speed value; of those sharing a speed, the first in the P1 to E5
    /// check order that has not had its turn this round goes next.
    /// </summary>
    private void newTurn(List<float> characters) // recursively go through most to least speed
    {
        if (characters.Count == 0)
        {
            return;
        }
        topSpeed = characters[0];

        if (IsNext("P1"))
        {
            GameObject.Find("P1").GetComponent<characterSheet>().yourTurn = true;
            p1Skills.SetActive(true);
            characters.RemoveAt(0);
        }
        else if (IsNext("P2"))
        {
            GameObject.Find("P2").GetComponent<characterSheet>().yourTurn = true;
            p2Skills.SetActive(true);
            characters.RemoveAt(0);
        }
        else if (IsNext("P3"))
        {
            GameObject.Find("P3").GetComponent<characterSheet>().yourTurn = true;
            p3Skills.SetActive(true);
            characters.RemoveAt(0);
        }
        else if (IsNext("E1"))
        {
            EnemyAttack_simple(characters);
            characters.RemoveAt(0);
        }
        else if (IsNext("E2"))
        {
            EnemyAttack_simple(characters);
            characters.RemoveAt(0);
        }
        else if (IsNext("E3"))
        {
            EnemyAttack_simple(characters);
            characters.RemoveAt(0);
        }
        else if (IsNext("E4"))
        {
            EnemyAttack_simple(characters);
            characters.RemoveAt(0);
        }
        else if (IsNext("E5"))
        {
            EnemyAttack_simple(characters);
            characters.RemoveAt(0);
        }

        newTurn(characters);
    }

    /// <summary>
    /// Only a match marks the character as having acted, so failed checks in the else-if chain
    /// leave hadTurn unchanged.
    /// </summary>
    private bool IsNext(string name)
    {
        GameObject character = GameObject.Find(name);
        if (character.GetComponent<characterSheet>().speed != topSpeed || hadTurn.Contains(character))
        {
            return false;
        }
        hadTurn.Add(character);
        return true;
    }

    public void EnemyAttack_simple(List<float> characters)
    {
        // Random.Range with ints excludes the upper bound, so the target is 0, 1 or 2, meaning P1,
        // P2 or P3 with equal odds.
        int targetNum = Random.Range(0, 3);
        // A dead hero that is picked makes the enemy do nothing.
        if (targetNum == 0 && GameObject.Find ("P1").GetComponent <characterSheet>().currentHP > 0)
        {
            // Only a positive HP is checked, so a hero at 10 HP drops to -10.
            GameObject.Find("P1").GetComponent<characterSheet>().currentHP -= 20;
        }
        if (targetNum == 1 && GameObject.Find("P2").GetComponent<characterSheet>().currentHP > 0)
        {
            GameObject.Find("P2").GetComponent<characterSheet>().currentHP -= 20;
        }
        if (targetNum == 2 && GameObject.Find("P3").GetComponent<characterSheet>().currentHP > 0)
        {
            GameObject.Find("P3").GetComponent<characterSheet>().currentHP -= 20;
        }
    }
}
