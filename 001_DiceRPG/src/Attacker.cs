using DiceRPG.ServiceModel;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework;
using Soldalio.Framework.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

/// <summary>
/// Equipped dice are kept three ways (ID strings for serialization, an ordered list, a GUID map),
/// and EquipDie and UnequipDie must keep all three in step.
/// </summary>
public abstract class Attacker : Combatant, IAttacker
{
    /// <summary>
    /// The unique IDs of the dice the Attacker has equipped.
    /// </summary>
    [JsonProperty("EquippedDiceIDs")]
    private List<string> _equippedDiceIds;

    /// <summary>
    /// The dice this attacker has equipped.
    /// </summary>
    private List<Die> _equippedDice;

    /// <summary>
    /// The dice this attacker has equipped, mapped by their IDs.
    /// </summary>
    private Dictionary<Guid, Die> _equippedDiceMap;

    #region // ~~~~~~~~~~~~~~~~~~~~   Mana   ~~~~~~~~~~~~~~~~~~~~ //

    private int _currentMana;
    private int _maxMana;

    #endregion

    #region // ~~~~~~~~~~~~~~~~~~~~   Blockers   ~~~~~~~~~~~~~~~~~~~~ //

    [JsonIgnore] private int _classPowerBlockers;
    [JsonIgnore] private int _chooseDiceBlockers;
    [JsonIgnore] private int _rollBlockCount;
    [JsonIgnore] private int _rerollBlockCount;
    [JsonIgnore] private int _buffBlocks;
    [JsonIgnore] private int _debuffBlocks;

    #endregion

    public Attacker()
    {
        this._equippedDiceIds = new List<string>();
        this._equippedDice = new List<Die>();
        this._equippedDiceMap = new Dictionary<Guid, Die>();
        this.EquippedDice = new ReadOnlyCollection<Die>(this._equippedDice);
    }

    public event Action ManaChanged;

    #region // ~~~~~~~~~~~~~~~~~~~~   Properties   ~~~~~~~~~~~~~~~~~~~~   //

    public int XP { get; set; }

    public int PreviousXP { get; set; }

    public int PreviousLevel { get; set; }

    public int DiceLimit { get; set; }

    [JsonProperty] public Item EquippedHand1 { get; protected set; }

    [JsonProperty] public Item EquippedHand2 { get; protected set; }

    [JsonProperty] public Item EquippedChest { get; protected set; }

    [JsonProperty] public Item EquippedLegs { get; protected set; }
    
    public string EquippedHeroPowerID { get; set; }

    [JsonIgnore] public int RollsPerEncounter { get; set; }

    /// <summary>
    /// ManaChanged fires only when the value really changes, so setting the same mana again raises
    /// nothing.
    /// </summary>
    [JsonIgnore]
    public int CurrentMana
    {
        get
        {
            return this._currentMana;
        }
        protected set
        {
            if (this._currentMana != value)
            {
                this._currentMana = value;
                if (this.ManaChanged != null)
                {
                    this.ManaChanged();
                }
            }
        }
    }

    [JsonIgnore]
    public int MaxMana
    {
        get
        {
            return this._maxMana;
        }
        protected set
        {
            if (this._maxMana != value)
            {
                this._maxMana = value;
                if (this.ManaChanged != null)
                {
                    this.ManaChanged();
                }
            }
        }
    }


    [JsonIgnore] public int MaxDiceCapacity { get; protected set; }

    [JsonIgnore] public int MaxDicePerRoll { get; protected set; }

    [JsonIgnore]
    public int ClassPowerBlockers
    {
        get
        {
            return this._classPowerBlockers;
        }
        // Every blocker setter raises PlayerBlocksChanged, even when the value is unchanged.
        set
        {
            this._classPowerBlockers = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    [JsonIgnore]
    public int ChooseDiceBlockers
    {
        get
        {
            return this._chooseDiceBlockers;
        }
        set
        {
            this._chooseDiceBlockers = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    [JsonIgnore]
    public int RollBlockCount
    {
        get
        {
            return this._rollBlockCount;
        }
        set
        {
            this._rollBlockCount = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    [JsonIgnore]
    public int RerollBlockCount
    {
        get
        {
            return this._rerollBlockCount;
        }
        set
        {
            this._rerollBlockCount = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    [JsonIgnore]
    public int BuffBlocks
    {
        get
        {
            return this._buffBlocks;
        }
        set
        {
            this._buffBlocks = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    [JsonIgnore]
    public int DebuffBlocks
    {
        get
        {
            return this._debuffBlocks;
        }
        set
        {
            this._debuffBlocks = value;
            EventManager.Instance.RaiseEvent("PlayerBlocksChanged", this, null);
        }
    }

    /// <summary>
    /// An active debuff block overrides any roll blockers.
    /// </summary>
    [JsonIgnore]
    public bool AllowedToRoll
    {
        get
        {
            // If Roll blockers is less than 1, we are allowed to roll
            // If Debuffs are being blocked we are always allowed to roll
            return (RollBlockCount <= 0 || DebuffsBlocked);
        }
    }

    [JsonIgnore]
    public bool AllowedToReroll
    {
        get
        {
            // If Reroll blockers is less than 1, we are allowed to reroll
            // If Debuffs are being blocked we are always allowed to reroll
            return (RerollBlockCount <= 0 || DebuffsBlocked);
        }
    }

    [JsonIgnore]
    public bool DebuffsBlocked
    {
        get
        {
            return (DebuffBlocks > 0);
        }
    }

    [JsonIgnore]
    public bool BuffsBlocked
    {
        get
        {
            return (BuffBlocks > 0);
        }
    }

    [JsonIgnore]
    public ReadOnlyCollection<Die> EquippedDice { get; protected set; }

    /// <summary>
    /// Retrieves all attached Combos from the items this attacker has equipped.
    /// </summary>
    [JsonIgnore] public ReadOnlyCollection<ComboDefinition> EquippedItemCombos
    {
        get
        {
            // A new list is built on each read; a null combo slug or a missing definition adds
            // whatever GetCombo returns.
            List<ComboDefinition> combos = new List<ComboDefinition>();
            // Loop through the items
            foreach (var item in this.EquippedItems)
            {
                // If there wasn't any combos, move on
                if (item.Definition.Combos == null)
                {
                    continue;
                }

                // Retrieve the combos and add them to the list
                item.Definition.Combos.ForEach((string comboSlug) =>
                {
                    combos.Add(DefinitionManager.GetCombo(comboSlug));
                });
            }

            return combos.AsReadOnly();
        }
    }

    #endregion

    /// <summary>
    /// Applies stats for items restored into the slot properties; it goes through the base
    /// EquipItem so the slot swap logic is skipped. Health is reset afterwards because the items
    /// can change MaxHealth.
    /// </summary>
    public virtual void Configure()
    {
        if (EquippedChest != null)
        {
            base.EquipItem(EquippedChest);
        }

        if (EquippedHand1 != null)
        {
            base.EquipItem(EquippedHand1);
        }

        if (EquippedHand2 != null)
        {
            base.EquipItem(EquippedHand2);
        }

        if (EquippedLegs != null)
        {
            base.EquipItem(EquippedLegs);
        }

        // Reset the current health to max after calculating stats from looted items
        CurrentHealth = MaxHealth;
    }

    /// <summary>
    /// This uses the previously loaded list of the equipped dice IDs to build the equipped dice collection.
    /// </summary>
    protected virtual void BuildEquippedDieCollection(Dictionary<Guid, Die> allDice)
    {
        // Check for something to build
        if (this._equippedDiceIds != null && this._equippedDiceIds.Count > 0 && allDice != null && allDice.Count > 0)
        {
            // Loop through the list of IDs
            for (int i = 0; i < this._equippedDiceIds.Count; i++)
            {
                string guid = this._equippedDiceIds[i];
                if (!string.IsNullOrEmpty(guid))
                {
                    Die die = null;
                    // Retrieve the proper die from the dice dictionary using the ID as a lookup
                    if (allDice.TryGetValue(new Guid(guid), out die))
                    {
                        // Found it, so let's equip
                        this.EquipDie(die);
                    }
                }
            }
        }
    }

    /// <summary>
    /// This equips the provided die to the Attack.  This does not handle moving the die, it is a low level method
    /// and should not be called directly to manage unequipping a die. Please use the DieManager equip calls.
    /// </summary>
    /// <param name="die">The die to equip.</param>
    public virtual void EquipDie(Die die)
    {
        // Verify the dice collections aren't null and the die isn't equipped
        if (this._equippedDiceIds != null && this._equippedDiceMap != null && this._equippedDice != null && die != null && 
            !this._equippedDiceMap.ContainsKey(die.GUID))
        {
            // Add the die to the map
            this._equippedDiceMap[die.GUID] = die;
            // Add the die to the dice collection, if needed
            if (!this._equippedDice.Contains(die))
            {
                this._equippedDice.Add(die);
            }

            // Copy the GUID and add it to the list of dice IDs
            string guidStr = die.GUID.ToString();
            if (!this._equippedDiceIds.Contains(guidStr))
            {
                this._equippedDiceIds.Add(guidStr);
            }

            // Clear things up
            die.IsNew = false;
        }
    }

    /// <summary>
    /// Retrieves the specified Die if it has been equipped by this Attacker.
    /// </summary>
    /// <param name="dieId">The unique ID of the die to retrieve.</param>
    /// <returns>The requested Die if it has been equipped.</returns>
    public virtual Die GetEquippedDie(Guid dieId)
    {
        Die theEquippedDie = null;

        // To reduce potential confusion, do not fail if the map is null or empty
        if (this._equippedDiceMap != null && this._equippedDiceMap.Count > 0)
        {
            this._equippedDiceMap.TryGetValue(dieId, out theEquippedDie);
        }

        return theEquippedDie;
    }

    /// <summary>
    /// This unequips every die contained in the equipped dice collection. This is a low level method and should
    /// not be called directly to handle unequipping in any normal circumstances. Please use the DieManager to
    /// handle unequips.
    /// </summary>
    public virtual void UnequipAllDice()
    {
        if (this._equippedDice != null && this._equippedDice.Count > 0)
        {
            // Walks backwards because UnequipDie removes from this same list.
            for (int i = this._equippedDice.Count - 1; i >= 0; i--)
            {
                Die die = this._equippedDice[i];
                if (die != null)
                {
                    this.UnequipDie(die);
                }
            }
        }
    }

    /// <summary>
    /// This unequips a die from the equipped dice collection identified by the provided ID. This is a low level
    /// method and should not be called directly to handle unequips under normal circumstances. Please use the
    /// DieManager to handle unequipping a die.
    /// </summary>
    /// <param name="dieId">The unique ID of the die to unequip.</param>
    public virtual void UnequipDie(Guid dieId)
    {
        UnequipDie(GetEquippedDie(dieId));
    }

    /// <summary>
    /// This unequips the provided Die. This is a low lovel method and should not be called directly to handle
    /// unequip operations in a normal circumstance. Please use the DieManager to unequip a die.
    /// </summary>
    /// <param name="die">The die to unequip.</param>
    public virtual void UnequipDie(Die die)
    {
        // Verify we have something to handle
        if (this._equippedDiceIds != null && this._equippedDiceMap != null && this._equippedDice != null && die != null)
        {
            // Remove the item from the map
            this._equippedDiceMap.Remove(die.GUID);
            // Remove the item from the equipped dice collection
            this._equippedDice.Remove(die);

            // Remove the ID from the list of equipped dice
            this._equippedDiceIds.Remove(die.GUID.ToString());
        }
    }

    /// <summary>
    /// A die with any face carrying a Refresh key keeps its cooldown; every other die is reset to
    /// 0.
    /// </summary>
    public virtual void ResetCooldowns()
    {
        if (this._equippedDiceMap != null && this._equippedDiceMap.Count > 0)
        {
            foreach (Die die in this._equippedDiceMap.Values)
            {
                bool allow = true;
                for (int i = 0; i < die.Faces.Count; i++)
                {
                    DieFaceDefinition face = die.Faces[i];

                    foreach (var kvp in face.FaceData)
                    {
                        if (kvp.Key == "Refresh")
                        {
                            allow = false;
                            break;
                        }
                    }
                    if (!allow)
                    {
                        break;
                    }
                }

                if (allow)
                {
                    die.CurrentCooldown = 0;
                }
            }
        }
    }

    /// <summary>
    /// Dice with no base cooldown are left alone, and the result never drops below 0. Example:
    /// cooldown 1 with amount -3 gives 0.
    /// </summary>
    public virtual void AdjustCooldownCounterOnDice(int amount)
    {
        if (this._equippedDiceMap != null && this._equippedDiceMap.Count > 0)
        {
            foreach (Die die in this._equippedDiceMap.Values)
            {
                if (die.BaseCooldown > 0)
                {
                    die.CurrentCooldown = Math.Max(die.CurrentCooldown + amount, 0);
                }
            }
        }
    }

    public virtual void AdjustCurrentMana(int amount)
    {
        // Clamped to 0..MaxMana. Example: mana 4, max 6, amount +5 gives 6.
        this.CurrentMana = UnityEngine.Mathf.Clamp(this.CurrentMana + amount, 0, this.MaxMana);
    }

    public virtual void SetCurrentMana(int amount)
    {
        this.CurrentMana = UnityEngine.Mathf.Clamp(amount, 0, this.MaxMana);
    }

    /// <summary>
    /// Equips the provided Item to the appropriate slot.
    /// </summary>
    /// <param name="itemToEquip">The item to equip.</param>
    public override void EquipItem(Item itemToEquip)
    {
        Item previousItem = null;

        if (itemToEquip != null && itemToEquip.Definition != null)
        {
            // Slots not listed leave previousItem null, so such an item is only added through the
            // base and never stored in a slot property.
            switch (itemToEquip.Definition.Slot)
            {
                case ItemDefinition.ItemSlot.Chest:
                    previousItem = this.EquippedChest;
                    this.EquippedChest = itemToEquip;
                    break;

                case ItemDefinition.ItemSlot.Weapon:
                    previousItem = this.EquippedHand1;
                    this.EquippedHand1 = itemToEquip;
                    break;

                case ItemDefinition.ItemSlot.Offhand:
                    previousItem = this.EquippedHand2;
                    this.EquippedHand2 = itemToEquip;
                    break;

                case ItemDefinition.ItemSlot.Leg:
                    previousItem = this.EquippedLegs;
                    this.EquippedLegs = itemToEquip;
                    break;
            }
        }

        // Check if the items are the same
        if (itemToEquip == previousItem)
        {
            return; // don't bother doing more work if there's no use.
        }

        // Try to unequip previous
        // This needs to be done before we handle the new item.
        if (previousItem != null)
        {
            // The old item's stats must come off before the new item's go on, so mana and dice
            // totals don't count both items.
            base.UnequipItem(previousItem);
        }

        // equip the new item
        if (itemToEquip != null)
        {
            base.EquipItem(itemToEquip);
        }
    }

    #region // ~~~~~~~~~~~~~~~~~~~~   Item Handling   ~~~~~~~~~~~~~~~~~~~~ //

    /// <summary>
    /// Handles the additional level of processing needed for an item being equipped by an attacker.
    /// </summary>
    /// <param name="equippedItem">The item being equipped.</param>
    protected override void ProcessItemEquip(Item equippedItem)
    {
        // The base call comes last, so base processing sees the updated max values.
        MaxMana += equippedItem.Mana;
        MaxDiceCapacity += equippedItem.DiceCapacity;
        MaxDicePerRoll += equippedItem.DiceToRoll;

        // This needs to be the last thing
        base.ProcessItemEquip(equippedItem);
    }

    /// <summary>
    /// Handles the additional level of processing needed for an item being unequipped by an attacker.
    /// </summary>
    /// <param name="unequippedItem">The item being unequipped.</param>
    protected override void ProcessItemUnequip(Item unequippedItem)
    {
        // Mirrors ProcessItemEquip, so equipping and then unequipping the same item returns the
        // totals to their earlier values.
        MaxMana -= unequippedItem.Mana;
        MaxDiceCapacity -= unequippedItem.DiceCapacity;
        MaxDicePerRoll -= unequippedItem.DiceToRoll;

        // This needs to be the last thing
        base.ProcessItemUnequip(unequippedItem);
    }

    #endregion

    /// <summary>
    /// Clears the attacker out of combat.
    /// </summary>
    public override void RemoveFromCombat()
    {
        base.RemoveFromCombat();
        // MaxHealth already reflects the gear, so health is restored to full after combat.
        SetCurrentMana(0);
        SetCurrentHealth(MaxHealth);

        // Re-configure dice
        ResetCooldowns();
    }
}
