/*
 * Defines two plain reward records. LootDefinition refers to dice, items and minions through
 * InstanceData and carries a first-time flag, while Loot holds Die and Item objects alongside XP,
 * stamina and currencies. Both constructors create empty lists, so callers can add entries without
 * null checks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DiceRPG.ServiceModel.Types.Definition
{
	public class LootDefinition
	{
		public LootDefinition()
		{
			Dice = new List<InstanceData>();
			Items = new List<InstanceData>();
			Minions = new List<InstanceData>();
			// Both fields already start at these values by default; setting them here only makes
			// the starting state explicit.
			EncounterLevel = 0;
			IsFirstTimeReward = false;
		}

		public int XP { get; set; }

		public int Stamina { get; set; }

		public int Gold { get; set; }

		public int PremiumCurrency { get; set; }

		public List<InstanceData> Dice { get; set; }

		public List<InstanceData> Items { get; set; }

		public List<InstanceData> Minions { get; set; }

		/// <summary>
		/// Neither constructor sets HeroPower, so it starts as null.
		/// </summary>
		public HeroPowerDefinition HeroPower { get; set; }

		public int EncounterLevel { get; set; }

		public bool IsFirstTimeReward { get; set; }
	}

	public class Loot
	{
		public Loot()
		{
			Dice = new List<Die>();
			Items = new List<Item>();
			// Unlike Dice and Items, Loot keeps Minions as InstanceData.
			Minions = new List<InstanceData>();
			EncounterLevel = 0;
		}

		public int XP { get; set; }

		public int Stamina { get; set; }

		public List<Die> Dice { get; set; }

		public List<Item> Items { get; set; }

		public int Gold { get; set; }

		public int PremiumCurrency { get; set; }

		public List<InstanceData> Minions { get; set; }

		public HeroPowerDefinition HeroPower { get; set; }

		public int EncounterLevel { get; set; }
	}
}
