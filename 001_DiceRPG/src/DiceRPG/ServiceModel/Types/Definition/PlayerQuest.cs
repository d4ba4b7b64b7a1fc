namespace DiceRPG.ServiceModel.Types.Definition
{
    /// <summary>
    /// A quest the player has taken on.
    /// </summary>
    public class PlayerQuest
    {
    }
}
