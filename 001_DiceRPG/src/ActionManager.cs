/*
 * Runs data-driven game actions by looking up each action type string in a table of handlers,
 * turning its string arguments into numbers or ids, and applying the effect through the combat
 * manager, the player controller or the event manager. ExecuteAction dispatches to the table, and
 * CanExecuteAction first asks every status effect named in the action's Args whether the action
 * may apply. Most handlers act on the combat state's current attacker or targeted defender, so
 * they assume a combat is in progress. The damage-to-target handler records the camera's damage
 * target, and AddStatusEffectToCurrentTarget later reads it to decide whether to apply its effect.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.StatusEffects;
using DiceRPG.ServiceModel;

public static class ActionManager 
{
	#region Common Functions

	/// <summary>
	/// Succeeds only when there is exactly one argument and it parses as an int; with an empty list
	/// or two arguments it returns false and leaves value unchanged.
	/// </summary>
	private static bool ValidateSingleInt(List<string> args, ref int value)
	{
		if(args.Count != 1)
		{
			return false;
		}

		return int.TryParse(args[0], out value);
	}

	/// <summary>
	/// Game data writes numbers with a decimal point, so they are parsed with the invariant culture.
	/// </summary>
	private static bool ValidateSingleFloat(List<string> args, ref float value)
	{
		if(args.Count != 1)
		{
			return false;
		}

		// AllowThousands also accepts a group separator, so "1,000.5" parses as 1000.5.
		return float.TryParse(args[0], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value);
	}
	#endregion

	#region Public Methods

	/// <summary>
	/// Returns false for an action type with no handler; otherwise the handler's own result, which
	/// is false when its arguments do not parse.
	/// </summary>
	public static bool ExecuteAction(DRPG_Action action, List<string> arguments, ICombatant combatant)
	{
		return ActionHandlers.ContainsKey(action.ActionType) 
			&& ActionHandlers[action.ActionType](arguments, combatant);
	}

	public static bool CanExecuteAction(DRPG_Action action, List<string> arguments, ICombatant combatant)
	{
		return ActionHandlers.ContainsKey (action.ActionType) 
			&& CanApplyAction (action.ActionType, action.Args, combatant); 
	}

	/// <summary>
	/// Each argument is treated as a status effect id, and ids the factory returns null for are
	/// skipped. The first effect that refuses stops the loop with false; null or empty args give
	/// true.
	/// </summary>
	private static bool CanApplyAction(string actionType, List<string> args, ICombatant combatant)
	{
		bool canApply = true;

		if (args != null && args.Count > 0) 
		{
			for (int ctr = 0; ctr < args.Count; ctr++) 
			{
				StatusEffect se = StatusEffectFactory.Instantiate (args [ctr]);

				if (se != null) 
				{
					canApply = se.CanApply (actionType, combatant.StatusEffects, null);
					if(!canApply)
						break;
				}
			}
		}

		return canApply;
	}
	#endregion

	#region Action Handler Methods

	/// <summary>
	/// Same effect as ModifyPlayerMana; a negative amount lowers mana.
	/// </summary>
	private static bool AddManaToPlayer (int amount)
	{
		CombatManager.Instance.CurrentCombatState.CurrentAttacker.AdjustCurrentMana (amount);
		return true;
	}

	/// <summary>
	/// Looks the target up by the targeted defender id on every call, so it hits whoever is
	/// targeted at the moment the action runs.
	/// </summary>
	public static bool DamageCurrentTarget (int amount, DamageType type = DamageType.Unspecified)
	{
		ICombatant target = CombatManager.Instance.GetCombatantWithID (
			CombatManager.Instance.CurrentCombatState.CurrentlyTargetedDefenderID);
		target.TakeDamage (amount, CombatManager.Instance.CurrentCombatState.CurrentAttacker, type);
		return true;
	}

    /// <summary>
    /// Always deals Physical damage and, unlike the DamageCurrentTarget handler, does not set the
    /// camera's DamageTargetID.
    /// </summary>
    public static bool ArrowDamageCurrentTarget(int amount)
    {
        ICombatant target =
            CombatManager.Instance.GetCombatantWithID(
            CombatManager.Instance.CurrentCombatState.CurrentlyTargetedDefenderID);
        target.TakeDamage(amount, CombatManager.Instance.CurrentCombatState.CurrentAttacker, DamageType.Physical);
        return true;

    }
	/// <summary>
	/// Uses the shield effect whose definition id is "Shield".
	/// </summary>
	private static bool ReduceIncomingDamage(int amount)
	{
		return ReduceDamageElemental (amount, "Shield");
	}

	/// <summary>
	/// Stacks onto the first effect with this id that is a ShieldEffect, or creates and attaches
	/// one. Example: an existing shield of 5 and amount 3 leave 8 remaining.
	/// </summary>
	private static bool ReduceDamageElemental(int amount, string type)
	{
		ShieldEffect shieldEffect = null;
		ReadOnlyCollection<StatusEffect> effects = CombatManager.Instance.CurrentCombatState.CurrentAttacker.StatusEffects;

		foreach (StatusEffect se in effects) {
			if (se.DefinitionId == type) {
				shieldEffect = se as ShieldEffect;

			}
			if (shieldEffect != null) {
				break;
			}

		}

		if (shieldEffect == null) {
			shieldEffect = StatusEffectFactory.Instantiate (type) as ShieldEffect;
			CombatManager.Instance.CurrentCombatState.CurrentAttacker.AddStatusEffect (shieldEffect);
		}

		shieldEffect.ShieldRemaining += amount;
		return true;
	}



	/// <summary>
	/// A matching effect only grows while its RoundEstablished equals the current TurnsTaken.
	/// Example: a shield set up on turn 2 takes more shield on turn 2, but on turn 3 nothing is
	/// added and the method returns false.
	/// </summary>
	private static bool ReduceDamagePersistent(int amount, string type)
	{
		PersistentShieldEffect shieldEffect = null;
		ReadOnlyCollection<StatusEffect> effects = CombatManager.Instance.CurrentCombatState.CurrentAttacker.StatusEffects;
		bool canAdd = true;

		foreach (StatusEffect se in effects) 
		{
			if (se.DefinitionId == type) 
			{
				shieldEffect = se as PersistentShieldEffect;

				if(shieldEffect.RoundEstablished != CombatManager.Instance.CurrentCombatState.TurnsTaken)
				{
					canAdd = false;
				}

				// Only the first effect with this id is considered.
				break;
			}

		}

		if(canAdd)
		{
			if (shieldEffect == null) 
			{
				shieldEffect = StatusEffectFactory.Instantiate(type) as PersistentShieldEffect;
				CombatManager.Instance.CurrentCombatState.CurrentAttacker.AddStatusEffect(shieldEffect);
			}
			
			shieldEffect.ShieldRemaining += amount;
		}

		return canAdd;
	}

	/// <summary>
	/// Same find-or-create pattern as ReduceDamageElemental, applied to the "Prevent" effect and
	/// its PreventRemaining count.
	/// </summary>
	private static bool ReduceIncomingDebuff(int amount)
	{
		PreventEffect preventEffect = null;
		ReadOnlyCollection<StatusEffect> effects = CombatManager.Instance.CurrentCombatState.CurrentAttacker.StatusEffects;

		foreach (StatusEffect se in effects) {
			if (se.DefinitionId == "Prevent") {
				preventEffect = se as PreventEffect;
				
			}
			if (preventEffect != null) {
				break;
			}
			
		}

		if(preventEffect == null)
		{
			preventEffect = StatusEffectFactory.Instantiate("Prevent") as PreventEffect;
			CombatManager.Instance.CurrentCombatState.CurrentAttacker.AddStatusEffect(preventEffect);

		}

		preventEffect.PreventRemaining += amount;
		return true;
	}

	/// <summary>
	/// Defenders at zero health or below are skipped, so defeated enemies take no more damage.
	/// </summary>
	public static bool DamageAllEnemies (int amount, DamageType type = DamageType.Unspecified)
	{
		foreach (ICombatant target in CombatManager.Instance.CurrentCombatState.AllDefenders) {
			if (target.CurrentHealth > 0) {
				target.TakeDamage (amount, CombatManager.Instance.CurrentCombatState.CurrentAttacker, type);
			}
		}

		return true;
	}

	private static bool RefreshCooldowns()
	{
		CombatManager.Instance.CurrentCombatState.CurrentAttacker.ResetCooldowns();
		return true;
	}

	/// <summary>
	/// AllowMultiple defaults to true; when the definition sets it false, the effect is added only
	/// if the attacker has none with the same definition id, and the method returns false
	/// otherwise.
	/// </summary>
	private static bool AddStatusEffectToPlayer (List<string> args)
	{
		var se = StatusEffectFactory.Instantiate (args);
        bool allowMultiple = true;


        if (se.Definition.Metadata.ContainsKey("AllowMultiple"))
        {
            allowMultiple = (bool)se.Definition.Metadata["AllowMultiple"];
        }


		if (allowMultiple ||
		    !CombatManager.Instance.CurrentCombatState.CurrentAttacker.StatusEffects
				.Where(effect => effect.DefinitionId == se.DefinitionId).Any())
		{
			CombatManager.Instance.CurrentCombatState.CurrentAttacker.AddStatusEffect(se);
			return true;
		}

		return false;
	}

	private static bool AddStatusEffectToAllEnemies(List<string> args)
	{
		// Dead defenders are skipped, and the method returns true even if no effect was added.
		foreach (IDefender target in CombatManager.Instance.CurrentCombatState.AllDefenders) 
		{
			if(target.CurrentHealth > 0)
			{
				// A fresh instance is made for each target so that enemies do not share one effect
				// object.
				StatusEffect se = StatusEffectFactory.Instantiate (args);
				if (se.CanApply ("AddStatusEffectToCurrentTarget", target.StatusEffects, target.InstanceID)) {
					target.AddStatusEffect (se);
				}
			}
			
		}
		
		return true;
	}

	/// <summary>
	/// Applies at most one effect per definition id to the current target and returns false if the
	/// target is dead, already has it, or fails the damage-target check.
	/// </summary>
	private static bool AddStatusEffectToCurrentTarget(List<string> args)
	{
		string currentTargetID = CombatManager.Instance.CurrentCombatState.CurrentlyTargetedDefenderID;
		var target = CombatManager.Instance.GetCombatantWithID(currentTargetID);
        bool skipDamageTargetCheck = false;
        var definition = DefinitionManager.GetDefinition<StatusEffectDefinition>(args[0]);
        if(definition != null && definition.Metadata != null
            && definition.Metadata.ContainsKey("SkipDamageTargetCheck"))
        {
            skipDamageTargetCheck = (bool)definition.Metadata["SkipDamageTargetCheck"];
        }
		if(target.CurrentHealth > 0)
		{
			// Without SkipDamageTargetCheck, the effect lands only on the defender the camera last
			// recorded as damaged, or on any target when nothing was recorded. This links it to an
			// earlier DamageCurrentTarget action.
			if (skipDamageTargetCheck || currentTargetID == CombatCamera.GetManager().DamageTargetID || CombatCamera.GetManager().DamageTargetID == string.Empty)
			{
				var statusEffect = StatusEffectFactory.Instantiate(args);
				if(!target.StatusEffects.Where(s => s.DefinitionId == statusEffect.DefinitionId).Any())
				{
					CombatManager.Instance.GetCombatantWithID(currentTargetID).AddStatusEffect (statusEffect);
					return true;
				}
            } 
		}

		return false;
	}

	/// <summary>
	/// Builds the attacker's debuffs as a list kept sorted by StatusEffectComparer through
	/// binary-search insertion, then removes the first number entries in that order.
	/// </summary>
	private static bool RemovePlayerDebuff(int number)
	{
		List<StatusEffect> debuffs = new List<StatusEffect>();
		IAttacker pc = CombatManager.Instance.CurrentCombatState.CurrentAttacker;

		foreach(StatusEffect se in pc.StatusEffects)
		{
			if(se.Definition.Type == StatusEffectClassification.Debuff)
			{
				int index = debuffs.BinarySearch(se,new StatusEffectComparer());

				// A negative BinarySearch result is the bitwise complement of the insertion point,
				// so ~index gives where se keeps the list sorted.
				if(index < 0)
				{
					index = ~index;
				}
				debuffs.Insert(index,se);
			}
		}

		// Asking for more than exist removes them all; for example, 5 with 3 debuffs removes 3.
		// Zero or a negative count removes none, and the result is true either way.
		for(int ctr = 0; ctr < number; ctr++)
		{
			if(debuffs.Count > ctr)
			{
				pc.RemoveStatusEffect(debuffs[ctr]);
			}
		}

		return true;
	}

    private static bool ModifyPlayerHealth(int amount)
    {
        CombatManager.Instance.CurrentCombatState.CurrentAttacker.AdjustCurrentHealth(amount);
        return true;
    }

    /// <summary>
    /// The fraction of max health is truncated toward zero. Example: MaxHealth 120 and 0.25 heal
    /// 30, -0.1 removes 12, and 0.333 of 100 gives 33.
    /// </summary>
    private static bool ModifyPlayerHealthPct(float amount)
    {
        var pc = CombatManager.Instance.CurrentCombatState.CurrentAttacker;

        pc.AdjustCurrentHealth((int)(pc.MaxHealth * amount));
        return true;
    }

    private static bool ModifyPlayerMana(int amount)
    {
        CombatManager.Instance.CurrentCombatState.CurrentAttacker.AdjustCurrentMana(amount);
        return true;
    }

	/// <summary>
	/// Stamina goes through the player controller, not the combat attacker, so this does not depend
	/// on combat state.
	/// </summary>
	private static bool ModifyPlayerStamina(int amount)
	{
		PlayerController.Instance.AwardStamina (amount);
		return true;
	}

	/// <summary>
	/// When the last argument parses as a bool, it is the force-owned flag and not an item id.
	/// ["a","b","true"] awards two items with the flag true, while ["a","b"] awards two with it
	/// false. An empty list has no last element to read.
	/// </summary>
	public static bool AwardEquipment(List<string> args)
	{
		bool forceOwnedState;
		bool hasForceOwnedFlag = Boolean.TryParse(args[args.Count-1], out forceOwnedState);

		int awardCount = args.Count;
		if(hasForceOwnedFlag)
		{
			awardCount--;
		}

		for (int ctr = 0; ctr < awardCount; ctr++) 
		{
			Dictionary<string,object> eventData = new Dictionary<string, object>();
			
			eventData.Add("Item",Item.GenerateItemFromDefinition(
				args[ctr],forceOwnedState,
				0,PlayerController.Instance.Player.Level));
			// One PlayerAwardedItem event is raised per item, and each item is generated at the
			// player's current level.
			EventManager.Instance.RaiseEvent("PlayerAwardedItem", null, eventData);
		}

		return true;
	}

	/// <summary>
	/// Raises one PlayerAwardedDie event per die id, so an empty list raises none.
	/// </summary>
	public static bool AwardDie (List<string> args)
	{
		args.ForEach (dieId => {
			Die newDie = new Die(dieId);
			
			Dictionary<string,object> eventData = new Dictionary<string, object>();
			eventData.Add("Die",newDie);
			EventManager.Instance.RaiseEvent("PlayerAwardedDie", null, eventData);
		});
		return true;
	}

	private static bool AddStoreEntry(List<string> args)
	{
		return true;
	}

	/// <summary>
	/// Event listeners receive the map id under "Map" and the encounter index under "Index".
	/// </summary>
	private static bool UnlockEncounterIndex(string mapID, int index)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		
		eventData.Add("Index", index);
		eventData.Add("Map", mapID);

		EventManager.Instance.RaiseEvent ("EncounterUnlocked", null, eventData);
		return true;
	}

	private static bool UnlockDiceForge()
	{
		EventManager.Instance.RaiseEvent ("DiceForgeUnlocked", null, null);
		return true;
	}

	/// <summary>
	/// Uses the same "Map" and "Index" keys as UnlockEncounterIndex, so listeners can read both
	/// events alike.
	/// </summary>
	private static bool RelockEncounterIndex(string map, int index)
	{
		Dictionary<string, object> eventData = new Dictionary<string, object>();
		eventData.Add("Map", map);
		eventData.Add("Index", index);
		EventManager.Instance.RaiseEvent ("EncounterRelocked", null, eventData);
		return true;
	}

	#endregion

	#region Dictionaries
	
	/// <summary>
	/// Keys are the action type strings found in game data. Each handler parses its own string
	/// arguments and returns false when they are malformed.
	/// </summary>
	private static Dictionary<string, Func<List<string>, ICombatant, bool>> ActionHandlers =
		new Dictionary<string, Func<List<string>, ICombatant, bool>> {
		{ "DamageCurrentTarget", 
			(args, combatant) => {
            // Runs before argument parsing, so the target is recorded even when the arguments fail
            // to parse.
            CombatCamera.GetManager().DamageTargetID = CombatManager.Instance.CurrentCombatState.CurrentlyTargetedDefenderID;
			int damageAmount = 0;
				
			if (ValidateSingleInt(args, ref damageAmount)) {
				return DamageCurrentTarget(damageAmount); }
				
			// The two-argument form is an amount followed by a DamageType name; Enum.Parse throws
			// on an unknown name.
			if (args.Count == 2) {
				DamageType type = (DamageType)Enum.Parse (typeof(DamageType), args [1]);
				// Removing the type leaves one argument for ValidateSingleInt, but this also
				// shortens the caller's list.
				args.RemoveAt (1);
				return ValidateSingleInt (args, ref damageAmount) &&
					DamageCurrentTarget (damageAmount, type);
			}
				
			return false;
			}
		},
            {
            "ArrowDamageCurrentTarget", (args, combatant) =>
                {
                    int damageAmount = 0;
                    return ValidateSingleInt(args, ref damageAmount) &&
                        ArrowDamageCurrentTarget(damageAmount);
                }
        },
		{ "HealPlayer", 
			(args, combatant) => {
			int healAmount = 0;

			return ValidateSingleInt (args, ref healAmount) && ModifyPlayerHealth (healAmount);
			}
		},
		{ "AddManaToPlayer", 
			(args, combatant) => {
			int mana = 0;

			return ValidateSingleInt(args, ref mana) && AddManaToPlayer(mana);
			}
		},
		{ "ReduceIncomingDamage", 
			(args, combatant) => {
			int amount = 0;
	
			return ValidateSingleInt (args, ref amount) && ReduceIncomingDamage (amount);
			}
		},
		{ "ReduceIncomingDebuff", 
			(args, combatant) => {
			int amount = 0;
			
			return ValidateSingleInt (args, ref amount) && ReduceIncomingDebuff (amount);
			}
		},
		{ "ReduceDamageElemental", 
			(args, combatant) => {
			// Takes an amount and an effect id, so ValidateSingleInt cannot be used.
			// Convert.ToInt32 throws on text that is not a number, and fewer than two arguments
			// fail on indexing.
			int amount = Convert.ToInt32(args[0]);
			string type = args[1];
			return ReduceDamageElemental (amount, type);
			}
		},
		{ "ReduceIncomingDamagePersistent", 
			(args, combatant) => {
				return ReduceDamagePersistent(Convert.ToInt32(args[0]), args[1]);
			}
		},
		{ "DamageAllEnemies", 
			(args, combatant) => {
			int damageAmount = 0;
			if (ValidateSingleInt (args, ref damageAmount)) {
				return DamageAllEnemies (damageAmount);
			}
			// Same amount-then-type form as DamageCurrentTarget, and it also shortens the caller's
			// list.
			if (args.Count == 2) {
				DamageType type = (DamageType)Enum.Parse (typeof(DamageType), args [1]);
				args.RemoveAt (1);
				return ValidateSingleInt (args, ref damageAmount) &&
				DamageAllEnemies (damageAmount, type);
			}

			return false;
			}
		},
		{ "AddStatusEffectToAllEnemies", 
			(args, combatant) => { return AddStatusEffectToAllEnemies(args); }
		},
		{ "AddStatusEffectToCurrentTarget", 
			(args, combatant) => { return AddStatusEffectToCurrentTarget(args); }
		},
		 { "AddStatusEffectToPlayer", 
			(args, combatant) => { return AddStatusEffectToPlayer(args); }
		},
		{ "ModifyPlayerHealth", 
			(args, combatant) => {
			int amount = 0;
				
			return ValidateSingleInt (args, ref amount) && ModifyPlayerHealth (amount);
			}
        },
        {
            "ModifyPlayerHealthPct", (args, combatant) =>
                {
                    float amount = 0f;
                    return ValidateSingleFloat(args, ref amount) && ModifyPlayerHealthPct(amount);
                }
        },
		{ "ModifyPlayerMana",
			(args, combatant) => {
			int amount = 0;

			return ValidateSingleInt (args, ref amount) && ModifyPlayerMana (amount);
			}
		},
		{ "ModifyPlayerStamina",
			(args, combatant) => {
			int amount = 0;
			
			return ValidateSingleInt (args, ref amount) && ModifyPlayerStamina (amount);
			}
		},
		{ "RemovePlayerDebuff", 
			(args, combatant) => {
			int amount = 0;

			return ValidateSingleInt(args, ref amount) && RemovePlayerDebuff(amount);
			}
		},
		{ "AwardEquipment",
			(args, combatant) => {
				return AwardEquipment(args);
			}
		},
		{
			"AwardDie", (args, combatant) =>
			{
				return AwardDie(args);
			}
		},
		{ "AddStoreEntry",
			(args, combatant) => {
				return AddStoreEntry(args);
			}
		},
		{ "RefreshCooldowns", 
			(args, combatant) => {
			return RefreshCooldowns();
			}
		},
		{ "UnlockEncounterIndex", 
			(args, combatant) => {
			// The handlers expect the map id first and the encounter index second.
			string map = args[0];
			int index = Convert.ToInt32(args[1]);
			return UnlockEncounterIndex(map, index);
			}
		},
		{ "LockEncounterIndex", 
			(args, combatant) => {
			// The LockEncounterIndex key maps to RelockEncounterIndex, which raises
			// "EncounterRelocked".
			string map = args[0];
			int index = Convert.ToInt32(args[1]);
			return RelockEncounterIndex(map, index);
			}
		},
		{ "UnlockDiceForge",
			(args, combatant) => {
			return UnlockDiceForge();
			}
		}
	};
	#endregion
}
