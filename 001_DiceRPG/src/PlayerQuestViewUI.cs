using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;

/// <summary>
/// One quest row in the quest lists.
/// </summary>
public class PlayerQuestViewUI : MonoBehaviour
{
    public PlayerQuest Quest { get; private set; }

    public void Load(PlayerQuest quest)
    {
        Quest = quest;
    }
}
