/*
 * Holds one flag per battlefield slot, three player slots followed by five enemy slots, and is
 * serializable so it can be set in the Inspector. ValueForPos reads one flag by slot index, and
 * ToString prints all eight flags as a row.
 */
using System;
using UnityEngine;

[Serializable]
public class BattleFieldBools
{
    public bool PlayerBack;
    public bool PlayerMid;
    public bool PlayerFront;
    public bool Enemy1;
    public bool Enemy2;
    public bool Enemy3;
    public bool Enemy4;
    public bool Enemy5;
   
    /// <summary>
    /// Slots 0 to 2 are player back, mid and front, and slots 3 to 7 are the five enemy slots. Any
    /// other index, negative or above 7, returns false.
    /// </summary>
    public bool ValueForPos(int pos)
    {
        switch (pos)
        {
            case 0: return PlayerBack;
            case 1: return PlayerMid;
            case 2: return PlayerFront;
            case 3: return Enemy1;
            case 4: return Enemy2;
            case 5: return Enemy3;
            case 6: return Enemy4;
            case 7: return Enemy5;
            default:
                return false;
        }
    }

    public override string ToString()
    {
        // Writes slots 0 to 7 in order, each as X or _, with ", " after every slot including the
        // last, between "|" marks. With PlayerBack and Enemy2 set, the result is "|X, _, _, _, X,
        // _, _, _, |".
        string returnString = "";

        //these are the strings that build up the visualisation in textform
        string start = "|";
        string delimiter = ", ";
        string setMark = "X";
        string unsetMark = "_";


        returnString += start;
        if (PlayerBack)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (PlayerMid)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (PlayerFront)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (Enemy1)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (Enemy2)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (Enemy3)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (Enemy4)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        if (Enemy5)
        {
            returnString += setMark;
        }
        else
        {
            returnString += unsetMark;
        }
        returnString += delimiter;
        returnString += start;

        return returnString;
    }
}
