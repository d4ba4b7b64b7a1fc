using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework.DefinitionsSystem;
using UnityEngine;

/// <summary>
/// The achievement definitions (loaded from Definitions/Achievements) and the player's progress on them,
/// counted in PlayerPrefs under "Achievement_" + ID.
/// </summary>
public class AchievementsManager : DefinitionManager<AchievementDefinition>
{
    private const string ProgressKeyPrefix = "Achievement_";

    private AchievementsManager() : base("Definitions/Achievements")
    {
    }

    public static AchievementsManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<AchievementsManager>();
    }

    public int AchievementProgressCount(AchievementDefinition achievement)
    {
        return PlayerPrefs.GetInt(ProgressKeyPrefix + achievement.ID, 0);
    }

    /// <summary>
    /// The share of the required count reached, from 0 to 1.
    /// </summary>
    public float AchievementProgress(AchievementDefinition achievement)
    {
        return Mathf.Clamp01((float)AchievementProgressCount(achievement) / Mathf.Max(1, achievement.RequiredCount));
    }
}
