/*
 * Tracks a combatant's health, maximum health, equipped items and status effects, and reports
 * changes through the HealthChanged and StatusEffectChanged events. Incoming damage goes first
 * through the attacker's damage-dealt modifiers and then through this combatant's own damage-taken
 * modifiers. The result is either applied to health at once or held back until the primary combat
 * button event fires. Adding or removing a status effect or an item also shifts MaxHealth.
 * EnterCombat turns item-granted effects into live status effects and subscribes to the button
 * event; RemoveFromCombat undoes that.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework.Json;

public abstract class Combatant : ICombatant
{
    /// <summary>
    /// Used only as the initial capacity of the status effect list, so more effects than this can
    /// still be added.
    /// </summary>
    protected const int DefaultStatusEffectCount = 5;

    /// <summary>
    /// Damage taken through AggregateDamage is held here and is not applied to health until
    /// OnPrimaryCombatButtonClicked runs.
    /// </summary>
    private int _aggregateDamage;
    private int _currentHealth;
    private int _maxHealth;
    private List<Item> _equippedItems;
    private List<StatusEffect> _statusEffects;
    
    /// <summary>
    /// The read-only collections wrap the private lists rather than copying them, so later adds and
    /// removes show through StatusEffects and EquippedItems.
    /// </summary>
    public Combatant()
    {
        _statusEffects = new List<StatusEffect>(DefaultStatusEffectCount);
        StatusEffects = new ReadOnlyCollection<StatusEffect>(_statusEffects);

        _equippedItems = new List<Item>();
        EquippedItems = new ReadOnlyCollection<Item>(_equippedItems);
    }

    public Combatant(string instanceId)
        : this()
    { InstanceID = instanceId; }

    /// <summary>
    /// The second argument is the change to current health and the third the change to max health;
    /// each setter fills one and passes 0 for the other.
    /// </summary>
    public event Action<ICombatant, int, int> HealthChanged; // combatant, amountChangedFromCurrentHealth, amountChangedFromMaxHealth
    public event Action<CombatantStatusEffectChange, StatusEffect> StatusEffectChanged;
    public virtual string Name { get; set; }
    [JsonIgnore]
    public bool InCombat { get; private set; }
    [JsonIgnore]
    public virtual string InstanceID { get; protected set; }
	[JsonIgnore]
    public virtual EnemyDefinition Definition { get; protected set; }
    [JsonIgnore]
    public int Level { get; protected set; }
    [JsonIgnore]
    public virtual int CurrentHealth
    { 
        get { return _currentHealth; }
        protected set
        {
            if (_currentHealth != value)
            {
                // The change is measured from current health capped at max health. For example,
                // with max 10, current 12 and a new value of 8, listeners get -2, not -4.
                int healthChange = value - Math.Min(_maxHealth, _currentHealth);
                _currentHealth = value;

                if (HealthChanged != null)
                    HealthChanged(this, healthChange, 0);
            }
        }
    }
    [JsonIgnore]
    public virtual int MaxHealth
    {
        get { return _maxHealth; }
        protected set
        {
            if (_maxHealth != value)
            {
                int difference = value - _maxHealth;
                _maxHealth = value;

                if (HealthChanged != null)
                    HealthChanged(this, 0, difference);
            }
        }
    }
    [JsonIgnore]
    public ReadOnlyCollection<Item> EquippedItems { get; protected set; }
    [JsonIgnore]
    public ReadOnlyCollection<StatusEffect> StatusEffects { get; protected set; }

    public int ApplyStatusEffectDamageModifier(int damage, ICombatant target, DamageType damageType)
    {
        if (_statusEffects != null && _statusEffects.Count > 0)
        {
            // Iterates over a copy so that an effect's callback can add or remove effects without
            // breaking the loop.
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);

            foreach (StatusEffect effect in tempEffects)
                damage = Math.Max(0, effect.DamageDealt(damage, target, damageType));
        }

        return damage;
    }

    private int TakeDamage(int amount, ICombatant attacker, DamageType damageType, bool aggregateDamage)
    {
        int trueDamageAmount = amount;

        // The attacker's damage-dealt modifiers run before this combatant's damage-taken
        // modifiers, so defensive effects see the already boosted or reduced amount.
        if (attacker != null)
            trueDamageAmount = attacker.ApplyStatusEffectDamageModifier(trueDamageAmount, this, damageType);

        if (_statusEffects != null && _statusEffects.Count > 0)
        {
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);

            foreach (StatusEffect effect in tempEffects)
                trueDamageAmount = Math.Max(0, effect.DamageTaken(trueDamageAmount, attacker, damageType));
        }

        // When aggregating, health and HealthChanged stay untouched until the deferred total is
        // applied.
        if (aggregateDamage)
            _aggregateDamage += trueDamageAmount;
        else
            AdjustCurrentHealth(-trueDamageAmount);

        return trueDamageAmount;
    }

    public int TakeDamage(int amount, ICombatant attacker, DamageType damageType) 
    { return TakeDamage(amount, attacker, damageType, false); }

    public int AggregateDamage(int amount, ICombatant attacker, DamageType damageType)
    {
        return TakeDamage(amount, attacker, damageType, true);
    }

    private void OnPrimaryCombatButtonClicked(object sender, Dictionary<string, object> args)
    {
        // Applies all held-back damage in one health change and resets the total.
        if (_aggregateDamage > 0)
        {
            AdjustCurrentHealth(-_aggregateDamage);
            _aggregateDamage = 0;
        }
    }

    public virtual void AdjustCurrentHealth(int amount)
    { CurrentHealth = Mathf.Clamp(CurrentHealth + amount, 0, MaxHealth); }

    public virtual void SetCurrentHealth(int amount)
    { CurrentHealth = Mathf.Clamp(amount, 0, MaxHealth); }

    public virtual void AddStatusEffect(StatusEffect statusEffect)
    { 
        if(_statusEffects != null && _statusEffects.Count > 0)
        {
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);
            foreach (StatusEffect effect in tempEffects)
            {
                // Any existing effect that returns null vetoes the new effect; it is then neither
                // inserted nor processed.
                if (effect.StatusEffectApplied(statusEffect) == null)
                    return;
            }
        }

        // Keeps the list sorted by StatusEffectComparer. A negative result is the bitwise
        // complement of the insertion point (for example, -3 becomes index 2). If an equal effect
        // exists, the new effect goes in at that index.
        int preferredIndex = _statusEffects.BinarySearch(statusEffect, new StatusEffectComparer());

        if (preferredIndex < 0)
            preferredIndex = ~preferredIndex;

        _statusEffects.Insert(preferredIndex, statusEffect);
        ProcessStatusEffectAddition(statusEffect);
    }

    protected virtual void ProcessStatusEffectAddition(StatusEffect statusEffect)
    {
        // Removal subtracts MaximumHealthModifier again, so MaxHealth returns to its earlier value
        // only if the modifier gives the same number at both times.
        MaxHealth += statusEffect.MaximumHealthModifier();

        statusEffect.OwnerID = InstanceID;
        // Forwards later changes in the effect to StatusEffectChanged listeners as Update
        // notifications.
        statusEffect.Changed += OnStatusEffectChanged;
        statusEffect.Added();

        if (StatusEffectChanged != null)
            StatusEffectChanged(CombatantStatusEffectChange.Add, statusEffect);
    }

    public virtual void RemoveStatusEffect(StatusEffect statusEffect)
    {
        // Side effects run only when the effect was actually in the list, so removing an absent
        // effect does nothing.
        if (_statusEffects.Remove(statusEffect))
            ProcessStatusEffectRemoval(statusEffect);
    }

    protected virtual void ProcessStatusEffectRemoval(StatusEffect statusEffect)
    {
        MaxHealth -= statusEffect.MaximumHealthModifier();
        
        statusEffect.Changed -= OnStatusEffectChanged;
        statusEffect.Removed();
        
        if (StatusEffectChanged != null)
            StatusEffectChanged(CombatantStatusEffectChange.Remove, statusEffect);
    }

    public virtual void RemoveStatusEffects<T>() where T : StatusEffect
    { 
        if (_statusEffects != null && _statusEffects.Count > 0)
        {
            // A copy is needed because RemoveStatusEffect changes the list being scanned.
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);
            foreach (StatusEffect effect in tempEffects)
            {
                if (effect != null && effect is T)
                    RemoveStatusEffect(effect);
            }
        }
    }

    public virtual void RemoveAllStatusEffects(StatusEffectClassification classification)
    {
        if (_statusEffects != null && _statusEffects.Count > 0)
        {
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);
            foreach (StatusEffect effect in tempEffects)
            {
                if (effect != null && effect.Definition.Type == classification)
                    RemoveStatusEffect(effect);
            }
        }
    }

    public virtual void RemoveAllStatusEffects(List<StatusEffectClassification> classifications)
    {
        if (_statusEffects != null && _statusEffects.Count > 0)
        {
            List<StatusEffect> tempEffects = new List<StatusEffect>(_statusEffects);
            foreach (StatusEffect effect in tempEffects)
            {
                if (effect != null && classifications.Contains(effect.Definition.Type))
                    RemoveStatusEffect(effect);
            }
        }
    }

    public virtual void RemoveAllStatusEffects()
    { RemoveStatusEffects<StatusEffect>(); }

    private void OnStatusEffectChanged(StatusEffect statusEffect)
    {
        if (StatusEffectChanged != null)
            StatusEffectChanged(CombatantStatusEffectChange.Update, statusEffect);
    }

    public virtual void EquipItem(Item item)
    { 
        // Null items and items already equipped are ignored, so an item's health bonus is never
        // counted twice.
        if(item != null && !_equippedItems.Contains(item))
        {
            _equippedItems.Add(item);
            ProcessItemEquip(item);
        }
    }

    public virtual void UnequipItem(Item item)
    { 
        if(item != null && _equippedItems.Remove(item))
        {
            ProcessItemUnequip(item);
        }
    }

    protected virtual void ProcessItemEquip(Item equippedItem)
    {
		MaxHealth += equippedItem.Health;
    }

    protected virtual void ProcessItemUnequip(Item unequippedItem)
    {
		MaxHealth -= unequippedItem.Health;
    }

    protected void ProcessEquippedItems()
    {
        foreach (Item item in EquippedItems)
        {
            // Each effect id on an item creates a new instance through StatusEffectFactory. These
            // go through AddStatusEffect, so existing effects can veto them.
            if (item.Definition != null && item.Definition.StatusEffects != null
                && item.Definition.StatusEffects.Count > 0)
            {
                foreach (var effectId in item.Definition.StatusEffects)
                    AddStatusEffect(StatusEffectFactory.Instantiate(effectId));
            }
        }
    }

    public void EnterCombat()
    {
        InCombat = true;

        // Runs on every entry into combat; RemoveFromCombat clears all effects, so one enter and
        // exit cycle leaves no item effects behind.
        ProcessEquippedItems();

        EventManager.Instance.Subscribe("PrimaryCombatButtonClicked", OnPrimaryCombatButtonClicked);
    }

    public virtual void RemoveFromCombat()
    {
        EventManager.Instance.Unsubscribe("PrimaryCombatButtonClicked", OnPrimaryCombatButtonClicked);
        InCombat = false;
        // Handlers are cleared before the effects are removed, so the MaxHealth changes during
        // removal raise no HealthChanged. StatusEffectChanged listeners still get Remove notices.
        HealthChanged = null;
        RemoveAllStatusEffects();
    }
}
