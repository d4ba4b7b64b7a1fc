/*
 * Fills one achievement row from an AchievementDefinition. Load sets the localized title, puts the
 * progress value from AchievementsManager on the slider and builds the description. When more than
 * one action is required, the description gets a colored done/required counter. At full progress,
 * the description and icon are tinted with the completed color.
 */
using DiceRPG.ServiceModel.Types.Definition;
using I2.Loc;
using Soldalio.Framework;
using UnityEngine;
using UnityEngine.UI;

public class AchievementViewUI : PFBehaviour
{
    [SerializeField]
    private Text _title;

    [SerializeField]
    private Text _description;

    [SerializeField]
    private Slider _progress;

    [SerializeField]
    private Image _icon;

    private AchievementDefinition _achievement;

    private static Color32 COLOR_PROGRESS = new Color32(253, 234, 106, 255); //<color=#FDEA6A>{0}</color>
    private static Color32 COLOR_COMPLETED = new Color32(216, 182, 22, 255);

    public AchievementViewUI()
    {

    }

    protected override void OnAwake()
    {
        base.OnAwake();
    }

    /// <summary>
    /// A null argument is ignored, so the view and _achievement keep whatever they showed before.
    /// </summary>
    public void Load(AchievementDefinition achievement)
    {
        if (achievement != null)
        {
            _achievement = achievement;
            _title.text = LocalizationManager.GetTermTranslation(_achievement.Name);
            _progress.value = AchievementsManager.GetManager().AchievementProgress(achievement);

            if (achievement.RequiredCount > 1)
            {
                // Use a custom color on  number of completed checks
                string color;

                // The slider value picks the tag color, written as two uppercase hex digits per
                // channel: COLOR_COMPLETED gives D8B616 and COLOR_PROGRESS gives FDEA6A.
                if (_progress.value >= 1)
                {
                    // Finished color
                    color = COLOR_COMPLETED.r.ToString("X2") + COLOR_COMPLETED.g.ToString("X2") + COLOR_COMPLETED.b.ToString("X2");
                }
                else
                {
                    // In progress color
                    color = COLOR_PROGRESS.r.ToString("X2") + COLOR_PROGRESS.g.ToString("X2") + COLOR_PROGRESS.b.ToString("X2");
                }

                // Only the counter and its slash sit inside the color tag. The count is capped at
                // RequiredCount, so 7 actions on a RequiredCount of 5 shows 5/5, not 7/5.
                _description.text = string.Format("{0}\n<color=#{1}>{2}/</color>{3}",
                                                   LocalizationManager.GetTermTranslation(_achievement.Description),
                                                   color,
                                                   Mathf.Min(achievement.RequiredCount, AchievementsManager.GetManager().AchievementProgressCount(achievement)),
                                                   achievement.RequiredCount);            
            }
            else
            {
                _description.text = LocalizationManager.GetTermTranslation(_achievement.Description);
            }

            // At full progress the whole description text and the icon take the completed color,
            // in addition to the counter's own tag color.
            if (_progress.value >= 1)
            {
                _description.color = COLOR_COMPLETED;
                _icon.color = COLOR_COMPLETED;
            }
        }
    }
}
