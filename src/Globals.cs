/// <summary>
/// Holds the process-wide production flag, which ProductionSettings writes in its Awake.
/// </summary>
public class Globals
{
    public static bool isProductionBuild = false;
}
