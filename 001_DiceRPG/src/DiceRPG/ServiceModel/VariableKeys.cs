namespace DiceRPG.ServiceModel
{
    /// <summary>
    /// Ids of the game variables that tune loot; the values ship in the game variables definitions.
    /// </summary>
    public static class VariableKeys
    {
        public const int BossLevelAdjustment = 101;
        public const int MinibossLevelAdjustment = 102;
        public const int BossExperienceLevelAdjustment = 103;
        public const int MinibossExperienceLevelAdjustment = 104;
        public const int GoldMinimumPercent = 105;
        public const int GoldMidScorePercent = 106;
        public const int GoldMaxPercent = 107;
        public const int LootDesiredPercentChanceToRewardLowerType = 108;
        public const int LootDesiredPercentChanceToRewardHigherType = 109;
        public const int LootDifferentialCutoff = 110;
    }
}
