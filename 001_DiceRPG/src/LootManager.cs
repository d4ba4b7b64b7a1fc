/*
 * Turns a finished combat into rewards, then grants them to the player. GetLootFromTagAndLevel
 * reads the combat state and builds a LootDefinition. It averages the encounter level and derives
 * XP and gold from level-indexed parameter tables. When the player's current map location is not
 * yet cleared, it also grants one premium currency and any first-time reward. Otherwise it rolls a
 * die, item or minion drop from the encounter's loot table. AwardLoot later turns such a
 * definition into a Loot through GenerateLoot and passes each part to PlayerController. The
 * player's DieRewards and ItemRewards counters carry over between calls and steer the
 * die-versus-item roll.
 */
using System.Collections.Generic;
using System.Linq;
using DiceRPG.ServiceModel;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Soldalio.Framework;
using Soldalio.Framework.GameVariablesSystem;
using Soldalio.Framework.Logging;

/// <summary>
/// Singleton: the only instance is created by the static initializer, and the private constructor
/// keeps other code from making more.
/// </summary>
public class LootManager {
    private static readonly LootManager _instance = new LootManager();
    public static LootManager Instance {
        get {
            return _instance;
        }
    }
    private LootManager () {
    }
    /// <summary>
    /// None (-1) means no award. The encounter's FirstTimeRewardType, the combat state's
    /// ForceAwardType and the tutorial AwardOverride all use it that way, so each of those checks
    /// compares against None before acting.
    /// </summary>
    public enum AwardType {
        None = -1,
        Gold = 0,
        Item = 1,
        Die = 2,
        Minion = 3,
        HeroPower = 4
    }
    /// <summary>
    /// Expands a definition into concrete rewards. Scalar amounts are copied as they are. Each die
    /// instance is built with the definition's first-time flag, and each item is generated at the
    /// definition's encounter level. Nothing is granted to the player here; AwardLoot does that.
    /// </summary>
    public Loot GenerateLoot (LootDefinition definition) {
        Loot loot = new Loot ();
        loot.XP = definition.XP;
        loot.Gold = definition.Gold;
        loot.Stamina = definition.Stamina;
        loot.Minions = definition.Minions;
        loot.PremiumCurrency = definition.PremiumCurrency;
        loot.HeroPower = definition.HeroPower;
        // EncounterLevel is copied before the items loop because Item.GenerateItem reads it from
        // loot.
        loot.EncounterLevel = definition.EncounterLevel;
        foreach (InstanceData data in definition.Dice) {
            loot.Dice.Add (new Die (data, definition.IsFirstTimeReward));
        }
        foreach (InstanceData data in definition.Items) {
            loot.Items.Add (Item.GenerateItem (data, loot.EncounterLevel));
        }
        return loot;
    }

    /// <summary>
    /// numCombatants counts only enemies in cleared waves. averageLevel comes from one of three
    /// sources. For treasure encounters, or when AllDefenders is null, it is the player's level.
    /// When nothing was cleared, it is the plain average of AllDefenders. Otherwise it is the
    /// average of the cleared combatants' Level + 1. All averages use integer division, so they
    /// round down.
    /// </summary>
    private void CalculateEncounterLevel (CombatStateBlob currentCombatState, out int numCombatants, out int averageLevel) {
        numCombatants = 0;
        int totalCombatLevel = 0;
        List< List<IDefender> > allWaves = currentCombatState.ClearedCombatantWaves;
        for (int waveIndex = 0; waveIndex < allWaves.Count; ++waveIndex) {
            List<IDefender> combatants = allWaves[ waveIndex ];
            for (int combatantIndex = 0; combatantIndex < combatants.Count; ++combatantIndex) {
                IDefender combatant = combatants[ combatantIndex ];
                ++numCombatants;
                // The +1 applies only to cleared combatants. For example, cleared levels 2 and 4
                // give (3 + 5) / 2 = 4, while the AllDefenders fallback for the same levels gives
                // (2 + 4) / 2 = 3.
                totalCombatLevel += combatant.Level + 1;
            }
        }
        // This test runs before the numCombatants check, so a treasure encounter always uses the
        // player's level, even when waves were cleared. numCombatants is still returned and still
        // scales the rewards.
        if (currentCombatState.CurrentEncounter != null && (currentCombatState.CurrentEncounter.EncounterType == EncounterType.Treasure || currentCombatState.AllDefenders == null)) {
            averageLevel = PlayerController.Instance.Player.Level;
        } else if (numCombatants <= 0) {
            int totalDefenderLevel = 0;
            for (int defenderIndex = 0; defenderIndex < currentCombatState.AllDefenders.Count; ++defenderIndex) {
                IDefender defender = currentCombatState.AllDefenders[ defenderIndex ];
                totalDefenderLevel += defender.Level;
            }
            // Guards the division. An empty defender list gives level 0 rather than a
            // divide-by-zero.
            if (currentCombatState.AllDefenders.Count > 0) {
                averageLevel = totalDefenderLevel / currentCombatState.AllDefenders.Count;
            } else {
                averageLevel = 0;
            }
        } else {
            averageLevel = totalCombatLevel / numCombatants;
        }
    }
    
    /// <summary>
    /// Gold is a per-combatant amount looked up by level, multiplied by the number of cleared
    /// combatants. If no combatants were cleared, the reward is 0 whatever the level.
    /// </summary>
    private int CalculateGoldReward (CombatStateBlob currentCombatState) {
        int numCombatants;
        int averageLevel;
        CalculateEncounterLevel ( currentCombatState, out numCombatants, out averageLevel );

        IEncounter encounter = currentCombatState.CurrentEncounter;

        // Boss and miniboss tags raise the lookup level. The adjustments come from game variables,
        // with defaults of +2 and +1. A boss tag takes precedence over a miniboss tag.
        if ( encounter.Tags.Contains(EncounterTags.Boss) ) {
            var levelDiff = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.BossLevelAdjustment, 2);
            averageLevel += levelDiff;
        }
        else if ( encounter.Tags.Contains(EncounterTags.Miniboss) ) {
            var levelDiff = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.MinibossLevelAdjustment, 1);
            averageLevel += levelDiff;
        }

        int? goldReward = ParameterDataManager.GetGoldRewardForLevel ( averageLevel );
        if ( !goldReward.HasValue ) {
            UnityEngine.Debug.LogWarning ( string.Format ( "missing gold reward for average level {0}", averageLevel ) );
        }
        // If the table has no entry for this level, 1 gold per combatant is used. Example: average
        // level 4 with a boss tag becomes 6; if the table gives 10 for level 6 and 3 combatants
        // were cleared, the result is 30.
        return (goldReward.HasValue ? goldReward.Value : 1) * numCombatants;
    }

    /// <summary>
    /// Same structure as CalculateGoldReward. The differences: the boss and miniboss adjustments
    /// default to +5 and +3, and the lookup key is the encounter level relative to the player
    /// rather than an absolute level.
    /// </summary>
    private int CalculateExperienceReward (CombatStateBlob currentCombatState) {
        int numCombatants;
        int averageLevel;
        CalculateEncounterLevel ( currentCombatState, out numCombatants, out averageLevel );
        
        IEncounter encounter = currentCombatState.CurrentEncounter;
        
        if ( encounter.Tags.Contains(EncounterTags.Boss) ) {
            var levelDiff = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.BossExperienceLevelAdjustment, 5);
            averageLevel += levelDiff;
        }
        else if ( encounter.Tags.Contains(EncounterTags.Miniboss) ) {
            var levelDiff = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.MinibossExperienceLevelAdjustment, 3);
            averageLevel += levelDiff;
        }
        
        // Example: average level 5 with a miniboss tag becomes 8; against a level-6 player, the
        // table is asked for relative level 2. Weaker encounters give negative keys.
        int levelDifference = averageLevel - PlayerController.Instance.Player.Level;
        int? xpReward = ParameterDataManager.GetExperienceRewardForLevel ( levelDifference );
        if ( !xpReward.HasValue ) {
            UnityEngine.Debug.LogWarning ( string.Format ( "missing experience reward for relative level {0}", levelDifference ) );
        }
        // If the relative level is missing from the table, 1 XP per cleared combatant is used.
        return (xpReward.HasValue ? xpReward.Value : 1) * numCombatants;
    }
    
    /// <summary>
    /// Steps run in this order: encounter level, then XP (applied to dice immediately), then gold
    /// scaled by star rating, then the first-clear premium and first-time reward, then the random
    /// drop. The random drop is skipped when a first-time reward was granted.
    /// </summary>
    public LootDefinition GetLootFromTagAndLevel (CombatStateBlob currentCombatState, XORShiftRNG rng) {
        LootDefinition winnings = new LootDefinition ();
        
        IEncounter encounter = currentCombatState.CurrentEncounter;
        
        int numCombatants;
        int averageLevel;
        CalculateEncounterLevel ( currentCombatState, out numCombatants, out averageLevel );
        winnings.EncounterLevel = averageLevel;

        // XP is calculated only for map and PVP encounters. For any other encounter, winnings.XP
        // stays at its default and no dice gain XP.
        if ( encounter.IsMapEncounter || (encounter.EncounterType == EncounterType.PVP) ) {
            bool diceFirstLevelLoot = false;
            bool diceFirstMaxLevelLoot = false;
        
            winnings.XP = CalculateExperienceReward ( currentCombatState );
            for (int diceCounter = 0; diceCounter < currentCombatState.CurrentAttacker.EquippedDice.Count; diceCounter++){
                var die = currentCombatState.CurrentAttacker.EquippedDice[ diceCounter ];
                // Only equipped dice that were rolled during this encounter gain XP. Each such die
                // receives the full XP amount, not a share of it. Null equipment slots are
                // skipped.
                if (( die != null ) && ( currentCombatState.EncounterRolledDice.Contains( die.GUID ))){
                    var startingLevel = die.Level;
                    die.GainXP( winnings.XP );

                    // These flags record whether any rolled die gained a level, and whether any
                    // die that was below max level reached its max level.
                    diceFirstLevelLoot |= die.Level > startingLevel;
                    diceFirstMaxLevelLoot |= (startingLevel < die.MaxLevel) && (die.Level == die.MaxLevel);
                }
            }
        }
        
        // The star rating scales gold by a game-variable percentage: 1 star uses 0.8 by default, 2
        // stars 1.0, and 3 stars 1.2. Each result is floored to an integer. Any other rating
        // leaves gold unscaled. Example: 30 gold becomes 24 at 1 star and 36 at 3 stars.
        int starRating = CombatManager.GetCurrentCompletionStars();
        
        int calculatedGold = CalculateGoldReward ( currentCombatState );
        if (starRating == 1) {
            calculatedGold = (int)UnityEngine.Mathf.Floor (calculatedGold * SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<float>(VariableKeys.GoldMinimumPercent, 0.8f));
        }
        if (starRating == 2) {
            calculatedGold = (int)UnityEngine.Mathf.Floor (calculatedGold * SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<float>(VariableKeys.GoldMidScorePercent, 1f));
        }
        if (starRating == 3) {
            calculatedGold = (int)UnityEngine.Mathf.Floor (calculatedGold * SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<float>(VariableKeys.GoldMaxPercent, 1.2f));
        }
        winnings.Gold = calculatedGold;

        bool guaranteedDrop = false;

        // A first clear is detected when the player's current location on the active map is not
        // among that map's cleared encounter indexes. Without a MapController, no premium currency
        // and no first-time reward are given.
        if ((Main.Instance.MapController != null) && ( PlayerController.Instance.Player.MapProgress[ Main.Instance.MapController.Map.ID ].ClearedEncounterIndexes.Contains ( PlayerController.Instance.Player.MapProgress[ Main.Instance.MapController.Map.ID ].PlayerLocation ) == false )) {
            // The premium currency is granted to the player right here, as well as recorded in
            // winnings. AwardLoot does not grant PremiumCurrency again.
            PlayerController.Instance.AwardPremium (1, "EncounterComplete", encounter.ID, true);
            winnings.PremiumCurrency = 1;

            // determine first time award if applicable
            if ( encounter.FirstTimeRewardType != AwardType.None ) {
                // IsFirstTimeReward is set as soon as a reward type is configured, even if the ID
                // below fails to resolve. GenerateLoot passes this flag to every die it builds.
                winnings.IsFirstTimeReward = true;
                switch ( encounter.FirstTimeRewardType ) {
                    case AwardType.Die: {
                            // Each case checks the ID against its definition source before adding
                            // it. Only a successful lookup sets guaranteedDrop, so an invalid ID
                            // is logged and the code falls through to the normal random drop.
                            DieDefinition die = DefinitionManager.GetDie ( encounter.FirstTimeRewardID );
                            if ( die != null ) {
                                // Dice get a fresh GUID as their instance identity, while items
                                // and minions are stamped with the current rng seed.
                                winnings.Dice.Add ( new InstanceData (encounter.FirstTimeRewardID, System.Guid.NewGuid ()) );
                                guaranteedDrop = true;
                            } else {
                                Logger.GetLogger ().Error ( "Invalid first time die reward ID! Encounter: {0}; ID: {1}", encounter.ID, encounter.FirstTimeRewardID );
                            }
                        }
                        break;
                    case AwardType.Item: {
                            ItemDefinition item = DefinitionManager.GetItem ( encounter.FirstTimeRewardID );
                            if ( item != null ) {
                                winnings.Items.Add ( new InstanceData ( encounter.FirstTimeRewardID, rng.Seed ) );
                                guaranteedDrop = true;
                            } else {
                                Logger.GetLogger ().Error ( "Invalid first time item reward ID! Encounter: {0}; ID: {1}", encounter.ID, encounter.FirstTimeRewardID );
                            }
                        }
                        break;
                    case AwardType.Minion: {
                            EnemyDefinition enemy = DefinitionManager.GetEnemy ( encounter.FirstTimeRewardID );
                            if ( enemy != null ) {
                                winnings.Minions.Add ( new InstanceData ( encounter.FirstTimeRewardID, rng.Seed ) );
                                guaranteedDrop = true;
                            } else {
                                Logger.GetLogger ().Error ( "Invalid first time minion reward ID! Encounter: {0}; ID: {1}", encounter.ID, encounter.FirstTimeRewardID );
                            }
                            break;
                        }
                    case AwardType.HeroPower: {
                            HeroPowerDefinition heroPower = HeroPowerManager.GetDefinition ( encounter.FirstTimeRewardID );
                            if ( heroPower != null ) {
                                winnings.HeroPower = heroPower;
                                guaranteedDrop = true;
                            } else {
                                Logger.GetLogger ().Error ( "Invalid first time hero power reward ID! Encounter: {0}; ID: {1}", encounter.ID, encounter.FirstTimeRewardID );
                            }
                        }
                        break;
                }
            }
        }
        
        //This stops drop parsing for encounters with guaranteed first time loot in the case we award both the Gem as well as the First Time Loot.
        if ( !guaranteedDrop ) {
            // Forced awards apply only in debug builds. They pick uniformly from every definition
            // of the chosen type, ignoring the loot table. They do not update the die and item
            // counters and have no item fallback. A forced hero power, or None, awards nothing
            // here.
            if ( UnityEngine.Debug.isDebugBuild && currentCombatState.ForceAwardType != AwardType.None ) {
                switch ( currentCombatState.ForceAwardType ) {
                    case AwardType.Item:
                        AwardItemFromList ( winnings, DefinitionManager.Items, rng );
                        break;
                    case AwardType.Minion:
                        AwardMinionFromList ( winnings, DefinitionManager.Enemies, rng );
                        break;
                    case AwardType.Die :
                        AwardDieFromList ( winnings, DefinitionManager.Dice, rng );
                        break;
                }
            } else {
            //Normal Path
            AwardType awardType = DetermineAwardType ( currentCombatState, rng );
            switch (awardType) {
                    case AwardType.Item:
                    case AwardType.Die:
                        guaranteedDrop = TryAwardLoot ( winnings, encounter, rng, awardType );                        
                        break;
                    case AwardType.Minion:
                        guaranteedDrop = TryAwardMinion ( winnings, encounter, rng );
                        break;
                }
                // if no die or item was awarded, then award an item
                if (!guaranteedDrop) {
                    TryAwardItem (winnings, encounter, rng, encounter.EncounterType != EncounterType.PVP);
                }
            }
        }
                
        return winnings;
    }
    
    //If this ever switches to something calculated in addition to forced this is where we intercept the forcing.
    private AwardType DetermineAwardType (CombatStateBlob currentCombatState, XORShiftRNG rng) {
        AwardType awardType = AwardType.None;
        IEncounter encounter = currentCombatState.CurrentEncounter;

        if ( encounter.Tags != null && encounter.Tags.Contains ( EncounterTags.Colosseum ) ) {
            awardType = AwardType.Minion; // Don't actually award a minion here, just flag the award type so the following if/elseif branch can be skipped
        } else if (encounter.EncounterType == EncounterType.PVP) {
            // Adding the Colosseum tag changes the encounter itself. The later colosseum checks in
            // TryAwardItem, and on any subsequent call, will treat this PVP encounter as a
            // colosseum.
            encounter.Tags.Add (EncounterTags.Colosseum);
            awardType = AwardType.Minion;
        } else {
            //Perc-based RNG
            int roll = rng.Random (100);
            // A roll below the threshold gives a die. With no imbalance, the threshold stays at
            // 50.
            int rewardThreshold = 50;
            int lowerDesiredPercent = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.LootDesiredPercentChanceToRewardLowerType, 80);
            int higherDesiredPercent = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.LootDesiredPercentChanceToRewardHigherType, 80);
            int differentialCutoff = SoldalioUnityFramework.GetFramework().GameVariables.GetValueOrDefault<int>(VariableKeys.LootDifferentialCutoff, 3);
            //Since the rewards themselves can't be shifted all that much we can't be sure we can normalize the rates of the reward types.
            //Instead we just do forced shifting in the case we're off by a lot.
            if ( UnityEngine.Mathf.Abs (PlayerController.Instance.Player.DieRewards - PlayerController.Instance.Player.ItemRewards) >= differentialCutoff ) {
                if ( PlayerController.Instance.Player.DieRewards > PlayerController.Instance.Player.ItemRewards ) {
                    rewardThreshold = 100 - higherDesiredPercent;
                } else {
                    rewardThreshold = lowerDesiredPercent;
                }
            }
            if ( roll < rewardThreshold ) {
                awardType = AwardType.Die;
            } else {
                awardType = AwardType.Item;
            }
        }
        
        // A tutorial override wins over every branch above, including Colosseum. Overridden
        // results are not added to DieRewards or ItemRewards, so they do not affect later
        // balancing.
        if ( PlayerController.Instance.Player.TutorialState.AwardOverride != AwardType.None ) {
            awardType = PlayerController.Instance.Player.TutorialState.AwardOverride;
        } else {
            if ( awardType == AwardType.Die ) {
                PlayerController.Instance.Player.DieRewards += 1;
            } else if ( awardType == AwardType.Item ) {
                PlayerController.Instance.Player.ItemRewards += 1;
            }
        }
        
        return awardType;
    }
    
    /// <summary>
    /// Awards one weighted item from the encounter's loot table. A null or empty table name logs a
    /// warning and returns false. A name not found in ParameterDataManager.LootTables returns false
    /// without logging.
    /// </summary>
    private bool TryAwardItem (LootDefinition winnings, IEncounter encounter, XORShiftRNG rng, bool minItemReward = false) {
        if (encounter.LootTable == null || encounter.LootTable == string.Empty) {
            UnityEngine.Debug.LogWarningFormat ("encounter {0} has a null loot table", encounter.ID);
            return false;
        }
        List<LootTableEntryDefinition> lootTable = null;
        if (!ParameterDataManager.LootTables.TryGetValue (encounter.LootTable, out lootTable)) {
            return false;
        }
        
        List<LootTableEntryDefinition> validLoot = new List<LootTableEntryDefinition>();
        
        for (int i=0; i<lootTable.Count; i++) {
            LootTableEntryDefinition entry = lootTable[i];
            if (entry.Type != LootTableEntryType.Item) continue;
            validLoot.Add (entry);
        }
        
        bool awarded = false;

        if (validLoot.Count > 0) {
            AwardItemFromWeightedList (winnings, validLoot, rng);
            awarded = true;
        }
        
        // For colosseum-tagged encounters, a table with no item entries falls back to a minion.
        // Other encounters return false in that case.
        bool forceMinion = encounter.Tags != null && encounter.Tags.Contains (EncounterTags.Colosseum);

        if (!awarded) {
            if (forceMinion) {
                awarded = TryAwardMinion (winnings, encounter, rng);
            }
        }
        
        return awarded;
        
    }
    
    /// <summary>
    /// Picks uniformly by index. The chosen item is stamped with the rng's current seed rather than
    /// a new GUID.
    /// </summary>
    private void AwardItemFromList (LootDefinition winnings, List<ItemDefinition> validItems, XORShiftRNG rng) {
        ItemDefinition item = validItems [rng.Random (validItems.Count)];
        winnings.Items.Add (new InstanceData (item.ID, rng.Seed));
    }
    
    /// <summary>
    /// Each entry owns the half-open range [start, start + weight) along a line of length
    /// totalWeight. Example: weights 2, 3 and 5 give ranges 0–2, 2–5 and 5–10, so a search point of
    /// 4.2 selects the second entry. The search point comes from UnityEngine.Random; rng supplies
    /// only the seed stored on the instance.
    /// </summary>
    private void AwardItemFromWeightedList (LootDefinition winnings, List<LootTableEntryDefinition> items, XORShiftRNG rng) {
        float totalWeight = 0.0f;
        items.ForEach (entry => totalWeight += entry.Weight);
        UnityEngine.Debug.LogFormat ("totalWeight was {0}", totalWeight);
        float searchWeight = UnityEngine.Random.Range (0f, totalWeight);
        float searchRange = 0f;
        ItemDefinition foundItem = null;
        for (int index=0; index<items.Count; ++index) {
            LootTableEntryDefinition entry = items[ index ];
            // foundItem is assigned before the range test. If no range matches, for example when
            // the search point equals totalWeight, the loop ends with the last entry chosen. An
            // entry with zero weight can never be matched.
            foundItem = entry.Item;
            if (searchRange <= searchWeight && searchWeight < searchRange + entry.Weight) {
                UnityEngine.Debug.LogFormat ("found weight {0} in range {1} to {2}, item was {3}", searchWeight, searchRange, searchRange + entry.Weight, entry.Item.ID);
                break;
            }
            searchRange += entry.Weight;
        }
        winnings.Items.Add (new InstanceData (foundItem.ID, rng.Seed));
    }
    
    /// <summary>
    /// Two strategies. PVP draws uniformly from enemy definitions filtered by level, tags and
    /// region. Every other encounter type draws a weighted minion entry from its loot table.
    /// </summary>
    private bool TryAwardMinion (LootDefinition winnings, IEncounter encounter, XORShiftRNG rng) {
        if ( encounter.EncounterType == EncounterType.PVP ) {
            // An enemy qualifies when its level range overlaps the encounter's loot level range
            // and it shares at least one tag with the encounter. By this point the encounter
            // carries the Colosseum tag added in DetermineAwardType.
            List<EnemyDefinition> allEnemies = DefinitionManager.Enemies.FindAll( o => o.CheckForLevelOverlap( encounter.LootLevelMin, encounter.LootLevelMax ) );
            List<EnemyDefinition> validEnemies = new List<EnemyDefinition>();
            MapEncounter mapEncounter = encounter as MapEncounter;
            foreach ( EnemyDefinition enemy in allEnemies ) {
                if ( enemy.Tags != null && enemy.Tags.Intersect( encounter.Tags ).Any() ) {
                    // The region filter applies only to map encounters, and only to enemies that
                    // list regions. An enemy with null Regions is allowed anywhere.
                    if ( mapEncounter == null || enemy.Regions == null || enemy.Regions.Contains ( mapEncounter.Region ) ) {
                        validEnemies.Add ( enemy );
                    }
                }
            }
            if ( validEnemies.Count > 0 ) {
                AwardMinionFromList ( winnings, validEnemies, rng );
                return true;
            }
            return false;
        } else {
            if (encounter.LootTable == null || encounter.LootTable == string.Empty) {
                UnityEngine.Debug.LogWarningFormat ("encounter {0} has a null loot table", encounter.ID);
                return false;
            }
            List<LootTableEntryDefinition> lootTable = null;
            if (!ParameterDataManager.LootTables.TryGetValue (encounter.LootTable, out lootTable)) {
                return false;
            }
            List<LootTableEntryDefinition> validMinions = new List<LootTableEntryDefinition>();
            
            for (int i=0; i<lootTable.Count; i++) {
                LootTableEntryDefinition entry = lootTable[i];
                if (entry.Type != LootTableEntryType.Minion) continue;
                validMinions.Add (entry);
            }

            if (validMinions.Count > 0) {
                AwardMinionFromWeightedList (winnings, validMinions, rng);
                return true;
            }
        
            return false;
        }
    }
    
    /// <summary>
    /// Uniform pick; the minion instance is stamped with the rng's current seed.
    /// </summary>
    private void AwardMinionFromList (LootDefinition winnings, List<EnemyDefinition> validMinions, XORShiftRNG rng) {
        EnemyDefinition minion = validMinions [rng.Random (validMinions.Count)];
        winnings.Minions.Add (new InstanceData (minion.ID, rng.Seed));
    }
    
    /// <summary>
    /// Same cumulative-range selection as AwardItemFromWeightedList, including falling back to the
    /// last entry when no range matches.
    /// </summary>
    private void AwardMinionFromWeightedList (LootDefinition winnings, List<LootTableEntryDefinition> validMinions, XORShiftRNG rng) {
        float totalWeight = 0.0f;
        validMinions.ForEach (entry => totalWeight += entry.Weight);
        UnityEngine.Debug.LogFormat ("totalWeight was {0}", totalWeight);
        float searchWeight = UnityEngine.Random.Range (0f, totalWeight);
        float searchRange = 0f;
        EnemyDefinition foundMinion = null;
        for (int index=0; index<validMinions.Count; ++index) {
            LootTableEntryDefinition entry = validMinions[ index ];
            foundMinion = entry.Minion;
            if (searchRange <= searchWeight && searchWeight < searchRange + entry.Weight) {
                UnityEngine.Debug.LogFormat ("found weight {0} in range {1} to {2}, minion was {3}", searchWeight, searchRange, searchRange + entry.Weight, entry.Minion.ID);
                break;
            }
            searchRange += entry.Weight;
        }
        winnings.Minions.Add (new InstanceData (foundMinion.ID, rng.Seed));
    }
    
    /// <summary>
    /// Same loot-table lookup as TryAwardItem, filtered to die entries and drawn by weight.
    /// </summary>
    private bool TryAwardDie (LootDefinition winnings, IEncounter encounter, XORShiftRNG rng) {
        if (encounter.LootTable == null || encounter.LootTable == string.Empty) {
            UnityEngine.Debug.LogWarningFormat ("encounter {0} has a null loot table", encounter.ID);
            return false;
        }
        List<LootTableEntryDefinition> lootTable = null;
        if (!ParameterDataManager.LootTables.TryGetValue (encounter.LootTable, out lootTable)) {
            return false;
        }
        List<LootTableEntryDefinition> validDice = new List<LootTableEntryDefinition>();
        for (int i=0; i<lootTable.Count; i++) {
            LootTableEntryDefinition entry = lootTable[i];
            if (entry.Type != LootTableEntryType.Die) continue;
            validDice.Add (entry);
        }

        if (validDice.Count > 0) {
            AwardDieFromWeightedList (winnings, validDice, rng);
            return true;
        }
    
        return false;
    }
    
    /// <summary>
    /// Uniform pick; each die gets a new GUID as its instance identity.
    /// </summary>
    private void AwardDieFromList (LootDefinition winnings, List<DieDefinition> validDice, XORShiftRNG rng) {
        DieDefinition die = validDice [rng.Random (validDice.Count)];
        winnings.Dice.Add (new InstanceData (die.ID, System.Guid.NewGuid()));
    }
    
    /// <summary>
    /// Same cumulative-range selection as AwardItemFromWeightedList, with the last entry as the
    /// fallback when no range matches.
    /// </summary>
    private void AwardDieFromWeightedList (LootDefinition winnings, List<LootTableEntryDefinition> dice, XORShiftRNG rng) {
        float totalWeight = 0.0f;
        dice.ForEach (entry => totalWeight += entry.Weight);
        UnityEngine.Debug.LogFormat ("totalWeight was {0}", totalWeight);
        float searchWeight = UnityEngine.Random.Range (0f, totalWeight);
        float searchRange = 0f;
        DieDefinition foundDie = null;
        for (int index=0; index<dice.Count; ++index) {
            LootTableEntryDefinition entry = dice[ index ];
            foundDie = entry.Die;
            if (searchRange <= searchWeight && searchWeight < searchRange + entry.Weight) {
                UnityEngine.Debug.LogFormat ("found weight {0} in range {1} to {2}, die was {3}", searchWeight, searchRange, searchRange + entry.Weight, entry.Die.ID);
                break;
            }
            searchRange += entry.Weight;
        }
        winnings.Dice.Add (new InstanceData (foundDie.ID, System.Guid.NewGuid()));
    }
    
    /// <summary>
    /// Draws from the loot table's entries of the rolled type (die or item). The entry's own type
    /// then decides which winnings list receives it.
    /// </summary>
    private bool TryAwardLoot (LootDefinition winnings, IEncounter encounter, XORShiftRNG rng, AwardType awardType) {
        if (string.IsNullOrEmpty (encounter.LootTable)) {
            UnityEngine.Debug.LogWarningFormat ("encounter {0} has a null loot table", encounter.ID);
            return false;
        }

        List<LootTableEntryDefinition> lootTable;
        // Unlike the other loot-table lookups, a missing table here is logged as an error.
        if (!ParameterDataManager.LootTables.TryGetValue (encounter.LootTable, out lootTable)) {
            UnityEngine.Debug.LogError ("Unable to retrieve loot table!");
            return false;
        }
        
        // Die maps to die entries. Any other award type passed in, which in practice is Item, maps
        // to item entries.
        List<LootTableEntryDefinition> validLoot = lootTable.FindAll (entry => entry.Type == (awardType == AwardType.Die ? LootTableEntryType.Die : LootTableEntryType.Item));

        if (validLoot.Count > 0) {
            AwardLootFromWeightedList (winnings, validLoot, rng);
            return true;
        }
    
        return false;
    }
    
    /// <summary>
    /// Uses the same cumulative-range selection as the other weighted helpers, but keeps the whole
    /// entry so its Type can route it to the right winnings list.
    /// </summary>
    private void AwardLootFromWeightedList (LootDefinition winnings, List<LootTableEntryDefinition> loot, XORShiftRNG rng) {
        float totalWeight = 0.0f;
        loot.ForEach (entry => totalWeight += entry.Weight); 
        UnityEngine.Debug.LogFormat ("totalWeight was {0}", totalWeight);
        float searchWeight = UnityEngine.Random.Range (0f, totalWeight);
        float searchRange = 0f;
        LootTableEntryDefinition foundLoot = null;
        for (int index=0; index<loot.Count; ++index) {
            LootTableEntryDefinition entry = loot [index];
            foundLoot = entry;
            if (searchRange <= searchWeight && searchWeight < searchRange + entry.Weight) {
                // This is only a log label: the item ID, else the die ID, else "unknown". Minion
                // entries therefore log as unknown.
                string itemID = entry.Item == null ? (entry.Die == null ? "unknown" : entry.Die.ID) : entry.Item.ID;
                UnityEngine.Debug.LogFormat ("found weight {0} in range {1} to {2}, item was {3}", searchWeight, searchRange, searchRange + entry.Weight, itemID);
                break;
            }
            searchRange += entry.Weight;
        }
        // Items and minions are stamped with the rng seed, and dice get a new GUID, matching the
        // single-type helpers.
        switch (foundLoot.Type) {
            case LootTableEntryType.Item:
                winnings.Items.Add (new InstanceData (foundLoot.Item.ID, rng.Seed));
                break;
            case LootTableEntryType.Die:
                winnings.Dice.Add (new InstanceData (foundLoot.Die.ID, System.Guid.NewGuid()));
                break;
            case LootTableEntryType.Minion:
                winnings.Minions.Add (new InstanceData (foundLoot.Minion.ID, rng.Seed));
                break;
            default:
                UnityEngine.Debug.LogWarningFormat ("attempted to award unsupported loot type: {0}", foundLoot.Type.ToString());
                break;
        }
    }
    
    /// <summary>
    /// Grants a definition to the player: stamina, then XP, dice, items, minions, the hero power if
    /// present, and finally gold with the analytics reason and ID. PremiumCurrency is not granted
    /// here. The returned Loot holds everything that was generated, whether or not it fit in the
    /// player's inventory.
    /// </summary>
    public Loot AwardLoot (LootDefinition definition, string analyticsReason = null, string analyticsId = null) {
        Loot loot = GenerateLoot (definition);

        PlayerController.Instance.AwardStamina (loot.Stamina);
        PlayerController.Instance.AdjustPlayerXP (loot.XP);

        foreach (Die die in loot.Dice) {
            // Dice are added only while the collection is below DiceLimit. The first die that does
            // not fit ends the loop, so it and every later die are dropped.
            if (PlayerController.Instance.AllDice.Count < PlayerController.Instance.Player.DiceLimit) {
                PlayerController.Instance.AwardDie (die, false, true);
            } else {
                break;
            }
        }
        foreach (Item item in loot.Items) {
            PlayerController.Instance.AddItemToBattleLordInventory (item);
        }
        foreach (InstanceData minionData in loot.Minions) {
            PlayerController.Instance.AwardMinion (minionData);
        }
        if (loot.HeroPower != null) {
            PlayerController.Instance.AwardHeroPower (loot.HeroPower);
        }
        PlayerController.Instance.AwardGold (loot.Gold, analyticsReason, analyticsId, true);
        
        return loot;
    }
}
