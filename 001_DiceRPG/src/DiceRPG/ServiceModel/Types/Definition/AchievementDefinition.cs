using System;
using I2.Loc;
using Soldalio.Framework.DefinitionsSystem;
using UnityEngine;

namespace DiceRPG.ServiceModel.Types.Definition
{
    /// <summary>
    /// Definition class for achievements. These are statically defined by game designers.
    /// </summary>
    public class AchievementDefinition : Soldalio.Framework.DefinitionsSystem.Definition
    {
        public AchievementDefinition()
        {

        }

		/// <summary>
		/// Defines what achievements action type this is keyed off of (e.g. do something X amount of times)
		/// </summary>
		/// <value>The action.</value>
        public AchievementActionType Action { get; set; }

		/// <summary>
		/// The number of times the action is required
		/// </summary>
		/// <value>The required count.</value>
		public int RequiredCount { get; set; }

		/// <summary>
		/// ID of the other definition this relates to (e.g. slime problem)
		/// </summary>
		/// <value>The required ID.</value>
		public string RequiredID { get; set; }


		/// <summary>
		/// Determines the reward type (e.g. gold/gem)
		/// </summary>
		/// <value>The type of the reward.</value>
        public AchievementRewardType RewardType { get; set; }


		/// <summary>
		/// The number of gold/gems awarded
		/// </summary>
		/// <value>The reward.</value>
        public int Reward { get; set; }

		/// <summary>
		/// The Google play achievement ID
		/// </summary>
		/// <value>The Android achievement ID.</value>
        public string AndroidAchievementID { get; set; }

		/// <summary>
		/// The Game Center achievement ID
		/// </summary>
		/// <value>The iOS achievement ID.</value>
        public string iOSAchievementID { get; set; }

        /// <summary>
        /// The text based on the reward
        /// </summary>
        /// <returns>Reward in text form</returns>
        public string RewardText()
		{
			// Stays empty for any reward type other than Premium or Gold.
			string textReward = string.Empty;

			// Reward description
			if (RewardType == AchievementRewardType.Premium)
			{
				// Gems take a singular or plural term. For example, Reward 1 uses TEXT_AWARD_GEM
				// and Reward 5 uses TEXT_AWARD_GEMS.
				if (Reward == 1)
				{
					textReward = string.Format(ScriptLocalization.TEXT_AWARD_GEM, Reward);
				}
				else
				{
					textReward = string.Format(ScriptLocalization.TEXT_AWARD_GEMS, Reward);
				}
			}
			else if (RewardType == AchievementRewardType.Gold)
			{
				// Gold uses one term for every amount. Reward is passed as format argument {0}.
				textReward = string.Format(ScriptLocalization.TEXT_AWARD_GOLD, Reward);
			}

			return textReward;
		}


    }
}
