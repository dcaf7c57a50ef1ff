/*
 * Game state holding a private, initially empty list of possible encounters.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonState : IGameState
{
    private List<Encounter> possibleEncounters = new List<Encounter>();

}
