/// <summary>
/// Holds the party between scenes: the next battle starts from the party handed on here.
/// </summary>
public class Players
{
    public static void SetModifiedPlayerParty(PlayerPartyInstance party)
    {
        CombatModel.startingPlayerParty = party;
    }
}
