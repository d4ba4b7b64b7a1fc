namespace DiceRPG.ServiceModel
{
    public static class Variables
    {
        /// <summary>
        /// Ids of game variables read by the map screens.
        /// </summary>
        public static class Key
        {
            public const int ColosseumEntryTimeHours = 111;
        }
    }
}
