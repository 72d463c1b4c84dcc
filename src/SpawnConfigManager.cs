/// <summary>
/// Holds the spawn layout kinds named by the rows of EntitySpawnManager.
/// </summary>
public class SpawnConfigManager
{
    public enum ESpawnConfigType { None, Bunch, Linear, Shape }
}
