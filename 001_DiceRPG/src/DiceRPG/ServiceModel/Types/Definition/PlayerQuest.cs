namespace DiceRPG.ServiceModel.Types.Definition
{
    /// <summary>
    /// A quest the player has taken on.
    /// </summary>
    public class PlayerQuest
    {
        /// <summary>
        /// The map encounter that this quest features.
        /// </summary>
        public string EncounterID { get; set; }
    }
}
