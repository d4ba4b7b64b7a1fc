/*
 * Shows a popup that describes a map encounter and raises an event when the player chooses to
 * enter it. Show fills the panel from the encounter: stamina sprite, title, stars, wave range,
 * turn thresholds, featured quest and cost. For colosseum encounters it first fetches server time,
 * then calls itself again to decide whether a free attempt is due, based on the last free entry
 * stored in PlayerPrefs. The enter button raises EnterEncounter with the gold cost Show chose and
 * then hides the panel. Hide clears the cached server time, so each colosseum Show asks the server
 * again.
 */
using System;
using DiceRPG.ServiceModel.Parse.Model;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using I2.Loc;
using Soldalio.Framework;
using Soldalio.Framework.GameVariablesSystem;
using UnityEngine;
using UnityEngine.UI;

public class EncounterInfo : PFBehaviour
{
    /// <summary>
    /// PlayerPrefs key holding the server time of the last free colosseum entry, saved as a
    /// DateTime string and parsed back in Show.
    /// </summary>
    private static readonly string LastFreeColosseumKey = "LastFreeColosseum";
    /// <summary>
    /// Receives the encounter and the gold entrance cost, which is -1 unless Show computed a
    /// colosseum cost.
    /// </summary>
    public event Action<MapEncounter, int> EnterEncounter;

    [SerializeField] private Sprite _staminaSprite;
    [SerializeField] private Sprite _noStaminaSprite;
    [SerializeField] private Sprite _goldSprite;
    [SerializeField] private GameObject _canvas;
    [SerializeField] private Text _title;
    [SerializeField] private Text _waves;
    [SerializeField] private Text _threeStarsTurns;
    [SerializeField] private Text _twoStarsTurns;
    [SerializeField] private Text _oneStarsTurns;
    [SerializeField] private GameObject _costContainer;
    [SerializeField] private Image _costImage;
    [SerializeField] private Text _cost;
    [SerializeField] private Button _enterButton;
    [SerializeField] private Button _closeButton;
    [SerializeField] private StarsPanel _starsPanel;

    [SerializeField] private PlayerQuestViewUI _questPanel;

    private MapEncounter _mapEncounter;
    /// <summary>
    /// DateTime.MinValue means not fetched yet; Show checks this to decide whether to ask
    /// ServerTime first.
    /// </summary>
    private DateTime _serverDateTime;
    /// <summary>
    /// A value of 0 marks a free colosseum attempt and makes the enter click record the entry time.
    /// </summary>
    private int _goldEntranceCost;

    public Image CostImage
    {
        get { return _costImage; }
    }

    public Button EnterButton
    {
        get { return _enterButton; }
    }

    protected override void OnAwake()
    {
        base.OnAwake();
        // Starting hidden keeps Hide's activeSelf check in step, so the UI window is popped only
        // after Show pushed it.
        if (_canvas.activeSelf)
        {
            _canvas.SetActive(false);
        }

        _enterButton.onClick.AddListener(OnEnterButtonClicked);
        _closeButton.onClick.AddListener(Hide);
    }

    private void OnDestroy()
    {
        if (_enterButton != null)
        {
            _enterButton.onClick.RemoveListener(OnEnterButtonClicked);
        }

        if (_closeButton != null)
        {
            _closeButton.onClick.RemoveListener(Hide);
        }

        _mapEncounter = null;
    }

    public void Show(MapEncounter mapEncounter)
    {
        // Reset on every call so a cost from an earlier colosseum display is not reused.
        _goldEntranceCost = -1;
        _mapEncounter = mapEncounter;

        if (_mapEncounter != null)
        {
            bool isColosseum = _mapEncounter.Tags != null && _mapEncounter.Tags.Contains(EncounterTags.Colosseum);

            // The callback stores the time and calls Show again, which now passes this check;
            // returning here shows nothing until the time arrives.
            if (isColosseum && _serverDateTime == DateTime.MinValue)
            {
                ServerTime.Get(serverDateTime =>
                {
                    _serverDateTime = serverDateTime;
                    Show(mapEncounter);
                });

                return;
            }

            int cost = _mapEncounter.StaminaCost;

            // Lack of stamina only swaps the sprite; entry is not blocked here.
            if (PlayerController.Instance.CurrentStamina < _mapEncounter.StaminaCost)
            {
                _costImage.sprite = _noStaminaSprite;
            }
            else
            {
                _costImage.sprite = _staminaSprite;
            }

            // PVP encounters skip title, stars, waves, turn texts and quest panel, so those keep
            // whatever the previous display set.
            if (_mapEncounter.EncounterType != EncounterType.PVP)
            {
                _title.text = LocalizationManager.GetTermTranslation(_mapEncounter.Title);

                if (_mapEncounter.EncounterType == EncounterType.PVE)
                {
                    _starsPanel.gameObject.SetActive(true);
                    _starsPanel.DisplayStars(PlayerController.Instance.Player.EncounterStars(_mapEncounter));

                    var waveText = new System.Text.StringBuilder();
                    // Min 2 and max 4 gives "2 - 4"; min and max both 3 gives "3".
                    if (_mapEncounter.WaveCountMin != _mapEncounter.WaveCountMax)
                    {
                        waveText.Append(_mapEncounter.WaveCountMin).Append(" - ").Append(_mapEncounter.WaveCountMax);
                    }
                    else
                    {
                        waveText.Append(_mapEncounter.WaveCountMax);
                    }

                    _waves.text = waveText.ToString();

                    if (isColosseum)
                    {
                        bool freeAttempt = true;
                        _costImage.sprite = _goldSprite;
                        // A missing or unparsable value leaves the attempt free. Example: last
                        // free entry at 10:00, server time 09:00 the next day, 23 hours against
                        // the default 24, so not free and cost becomes GoldCost.
                        if (DateTime.TryParse(PlayerPrefs.GetString(LastFreeColosseumKey), out DateTime lastFree))
                        {
                            TimeSpan timeDifference = _serverDateTime - lastFree;
                            freeAttempt = timeDifference.TotalHours >= GameVariables.GetValueOrDefault<double>(DiceRPG.ServiceModel.Variables.Key.ColosseumEntryTimeHours, 24.0);
                        }
                        cost = freeAttempt ? 0 : _mapEncounter.GoldCost;
                        _goldEntranceCost = cost;
                    }
                }

                var threeStarsOverText = LocalizationManager.GetTermTranslation("TEXT_WIN_IN_LESS");
                var oneStarsOverText = LocalizationManager.GetTermTranslation("TEXT_WIN_IN_MORE");

                // The two-star line reuses the "less" text with SilverTurns; the one-star line
                // uses SilverTurns + 1, so SilverTurns 8 shows 9.
                _threeStarsTurns.text = string.Format(threeStarsOverText, _mapEncounter.GoldTurns);
                _twoStarsTurns.text = string.Format(threeStarsOverText, _mapEncounter.SilverTurns);
                _oneStarsTurns.text = string.Format(oneStarsOverText, _mapEncounter.SilverTurns + 1);

                PlayerQuest quest = QuestsManager.GetManager().EncounterFeatured(mapEncounter.ID);
                if (quest != null)
                {
                    _questPanel.gameObject.SetActive(true);
                    _questPanel.Load(quest);
                }
                else
                {
                    _questPanel.gameObject.SetActive(false);
                }
            }


            if (isColosseum && cost == 0)
            {
                _cost.text = LocalizationManager.GetTermTranslation("TEXT_ENCOUNTER_COST_FREE");
            }
            else
            {
                _cost.text = cost.ToString();
            }
            // A zero cost outside the colosseum hides the container; a free colosseum attempt
            // keeps it visible with the free label.
            _costContainer.SetActive(cost > 0 || isColosseum);

            _canvas.SetActive(true);

            UIManager.Instance.PushUIWindow(gameObject, true);
            EventManager.Instance.RaiseEvent("DisplayEncounterInfo", this,
                new System.Collections.Generic.Dictionary<string, object>() { { "MapEncounter", _mapEncounter }, { "EncounterID", _mapEncounter.ID } }
            );
        }
        else
        {
            this.LogError("Encounter info display attempted with invalid map encounter instance!");
        }
    }

    public void Hide()
    {
        _questPanel.gameObject.SetActive(false);
        if (_canvas.activeSelf)
        {
            _canvas.SetActive(false);

            UIManager.Instance.PopUIWindow(gameObject);
        }

        // Clearing this forces a fresh server time request on the next colosseum Show.
        _serverDateTime = DateTime.MinValue;
    }

    private void OnEnterButtonClicked()
    {
        // Without an encounter or any subscriber the click only hides the panel.
        if (_mapEncounter != null && EnterEncounter!=null)
        {
            // The time saved comes from a new server request, not the cached value, and arrives
            // asynchronously; the event below is raised without waiting for it.
            if(_goldEntranceCost == 0)
            {
                ServerTime.Get((serverDateTime)=> 
                {
                    PlayerPrefs.SetString(LastFreeColosseumKey, serverDateTime.ToString());
                    PlayerPrefs.Save();
                });
            }

            // Enter the encounter, passing the gold cost.
            EnterEncounter(_mapEncounter, _goldEntranceCost);

            _mapEncounter = null;
        }

        Hide();
    }
}
