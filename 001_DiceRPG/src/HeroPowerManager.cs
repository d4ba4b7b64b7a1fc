using DiceRPG.ServiceModel.Types.Definition;

/// <summary>
/// Hero power definitions by id, from the HeroPowers data file.
/// </summary>
public static class HeroPowerManager
{
    public static HeroPowerDefinition GetDefinition(string id)
    {
        return DefinitionManager.GetDefinition<HeroPowerDefinition>(id);
    }
}
