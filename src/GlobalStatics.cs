public class GlobalStatics
{
    public static bool zalrolioIsWorkingAndKnowsWhatHeIsDoing;
}
