/*
 * Popup that lists the player's active quests by creating one view per quest under a container.
 * The most recently awakened instance is exposed statically. It starts hidden, and Display either
 * rebuilds the list and shows it, or hides the popup when there are no active quests.
 */
using System.Collections.Generic;
using DiceRPG.ServiceModel.Types.Definition;
using UnityEngine;

public class QuestPopupUI : UiPopup
{
    [SerializeField]
    private Transform _questContainer;

    [SerializeField]
    private GameObject _questUIPrefab;

    /// <summary>
    /// Overwritten by every instance that awakes, so when there are several popups the last one
    /// wins.
    /// </summary>
    private static QuestPopupUI _instance;

    public static QuestPopupUI Instance { get { return _instance; } }

    protected override void OnAwake()
    {
        base.OnAwake();

        _instance = this;
    }

    protected override void OnStart()
    {
        base.OnStart();

        // Only logs the missing assignments; the popup is still hidden afterwards.
        if (_questUIPrefab == null || _questContainer == null)
        {
            LogError(gameObject.name + " is missing Inspector assignments!", gameObject);
        }

        Hide();
    }

    public void Display()
    {
        if (PlayerController.Instance.Player.ActiveQuests.Count > 0)
        {
            Show();

            List<PlayerQuest> playerQuests = PlayerController.Instance.Player.ActiveQuests;
            // The views of an earlier call are removed, then one view is created per quest.
            foreach (Transform oldView in _questContainer)
            {
                // Destroy takes effect at the end of the frame, so removing children here does not
                // disturb the loop over the container.
                Destroy(oldView.gameObject);
            }
            for (int i = 0; i < playerQuests.Count; i++)
            {
                GameObject playerQuestGameObject = Instantiate(_questUIPrefab);
                // Passing false keeps the prefab's local position and scale instead of preserving
                // its world placement.
                playerQuestGameObject.transform.SetParent(_questContainer, false);

                PlayerQuestViewUI playerQuestView = playerQuestGameObject.GetComponent<PlayerQuestViewUI>();
                if (playerQuestView != null)
                {
                    playerQuestView.Load(playerQuests[i]);
                }
                else
                {
                    LogError("Incorrect prefab type assigned, must be type of PlayerQuestViewUI.", gameObject);
                }
            }
        }
        else {
            Hide();
        }
    }

	/// <summary>
	/// Show and Hide both animate with no completion callback.
	/// </summary>
	public override void Show()
	{
        AnimateShow(null);
	}

	public override void Hide()
	{
        AnimateHide(null);
	}
}
