using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework;

/// <summary>
/// The player's quests: which quest an encounter features.
/// </summary>
public class QuestsManager : PFBehaviour
{
    public static QuestsManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<QuestsManager>();
    }

    /// <summary>
    /// The player's active quest that features the encounter, or null.
    /// </summary>
    public PlayerQuest EncounterFeatured(string encounterId)
    {
        return PlayerController.Instance.Player?.ActiveQuests.FirstOrDefault(quest => quest.EncounterID == encounterId);
    }
}

/// <summary>
/// Quests about characters; the loader creates it early.
/// </summary>
public class QuestCharacterManager : PFBehaviour
{
    public static QuestCharacterManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<QuestCharacterManager>();
    }
}

/// <summary>
/// Collection quests; the loader creates it early.
/// </summary>
public class QuestCollectManager : PFBehaviour
{
    public static QuestCollectManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<QuestCollectManager>();
    }
}

/// <summary>
/// Mastery quests; the loader creates it early.
/// </summary>
public class QuestMasteryManager : PFBehaviour
{
    public static QuestMasteryManager GetManager()
    {
        return DRPGManagersContainer.GetContainer().GetContainerComponent<QuestMasteryManager>();
    }
}
