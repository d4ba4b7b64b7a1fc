/*
 * Holds the settable data that describes one kind of item: its slot, level, prices, display name
 * and image, combo, status-effect and tag lists, and per-stat integer lists. The class has no
 * logic or checks of its own.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DiceRPG.ServiceModel.Types.Definition
{
	public class ItemDefinition
	{
		public enum ItemSlot
		{
			Weapon,
			Offhand,
			Chest,
			Leg,
			Power,
			DefenseWeapon,
			DefenseOffhand,
			DefenseArmor
		}

		public string ID { get; set; }

		public int Level { get; set; }

		public int BuyPrice { get; set; }

		public string DisplayName { get; set; }

		public ItemSlot Slot { get; set; }

		public List<string> Combos { get; set; }

		public List<string> StatusEffects { get; set; }

		public string Image { get; set; }

		public List<EncounterTags> Tags { get; set; }

		public string StatTable { get; set; }

		/// <summary>
		/// The size of the range lists is not checked here, so this class does not fix how many
		/// entries each one holds.
		/// </summary>
		public List<int> HPRange { get; set; }

		public List<int> ManaRange { get; set; }

		public List<int> DiceToRollRange { get; set; }

		public List<int> DiceCapacityRange { get; set; }

		public List<int> AttackRange { get; set; }

        /// <summary>
        /// Nothing checks that StockCountMin is not larger than StockCountMax.
        /// </summary>
        public int StockCountMin { get; set; }
        public int StockCountMax { get; set; }

        public Rarities Rarity { get; set; }
        public int SellAmount { get; set; }
	}
}
