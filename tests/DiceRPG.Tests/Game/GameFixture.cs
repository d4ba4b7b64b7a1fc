/*
 * Builds a fresh game world for each test. The constructor clears the singletons' static state,
 * points Parse storage at the scene's temp folder, registers the save class, starts the dispatcher
 * and, by default, loads the player. The static helpers build enemies, combats, effects, items and
 * die faces straight from game data, and Combat installs its state on CombatManager so that
 * actions can see it. Dispose ends the scene, so each test wraps the fixture in using.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.ServiceModel.Types.StatusEffects;
using Parse;
using Soldalio.Framework;
using Soldalio.Framework.DefinitionsSystem;
using Soldalio.Framework.GameVariablesSystem;
using UnityEngine;
using Xunit;

namespace DiceRPG.Tests.Game
{
    /// <summary>
    /// A test scene with the game's singletons reset, the Parse backend in the temp folder and the
    /// player loaded through PlayerController (a new character from the starting data).
    /// </summary>
    public sealed class GameFixture : IDisposable
    {
        public TestScene Scene { get; } = new TestScene();
        public List<string> Events { get; } = new List<string>();

        public GameFixture(bool loadPlayer = true)
        {
            // Statics are cleared first so that no singleton or logged-in user carries over from
            // an earlier test into this one.
            TestScene.ResetStatics(typeof(PlayerController), typeof(CombatManager), typeof(Main), typeof(EventManager),
                typeof(Dispatcher), typeof(DRPGManagersContainer), typeof(ParseUser));
            // Set before any Parse use, so saves land in the scene folder and are removed with it.
            ParseClient.DataFolder = Path.Combine(Scene.Folder, "parse");
            ParseObject.RegisterSubclass<PlayerSave>();
            Dispatcher.Initialize();
            if (loadPlayer)
                LoadPlayer();
        }

        public static BattleLord Player => PlayerController.Instance.Player;

        public void LoadPlayer()
        {
            PlayerController.Instance.LoadPlayerData();
            // Loading is asynchronous: RunUntil pumps the engine until the player exists, and the
            // assert fails the test if it gives up first.
            Assert.True(Engine.RunUntil(() => Player != null));
        }

        /// <summary>Records every raise of the named events.</summary>
        public void Listen(params string[] names)
        {
            // Each lambda captures its own loop name, so every raise appends the name it was
            // subscribed under.
            foreach (string name in names)
                EventManager.Instance.Subscribe(name, (sender, args) => Events.Add(name));
        }

        /// <summary>Starts the framework and waits for the game variables.</summary>
        public static void StartFramework()
        {
            var framework = SoldalioUnityFramework.GetFramework();
            framework.Initialize();
            // The Loaded flag lives on the concrete DefinitionManager, hence the cast of the game
            // variables.
            Assert.True(Engine.RunUntil(() => ((DefinitionManager<GameVariableDefinition>)framework.GameVariables).Loaded));
        }

        public static Enemy Enemy(string id, string instanceId, int level = 1) => new Enemy(instanceId, DefinitionManager.GetEnemy(id), level);

        /// <summary>A combat of the player against the enemies, the first one targeted.</summary>
        public static CombatStateBlob Combat(IEncounter encounter, params Enemy[] enemies)
        {
            // With no enemies the defender list is empty and the targeted ID is null; otherwise
            // the first enemy given becomes the target.
            var state = new CombatStateBlob(Player)
            {
                CurrentEncounter = encounter,
                AllDefenders = enemies.Cast<IDefender>().ToList(),
                CurrentlyTargetedDefenderID = enemies.Select(enemy => enemy.InstanceID).FirstOrDefault()
            };
            // Setting the state on CombatManager lets target and all-enemy actions find the
            // current combat.
            CombatManager.Instance.CurrentCombatState = state;
            return state;
        }

        public static StatusEffect Effect(string id, int amount = 0)
        {
            StatusEffect effect = StatusEffectFactory.Instantiate(id);
            // The amount is used only by shield and prevent effects, so Effect("FireShield", 4)
            // gives a shield of 4 and every other type ignores it.
            if (effect is ShieldEffect shield)
                shield.ShieldRemaining = amount;
            if (effect is PreventEffect prevent)
                prevent.PreventRemaining = amount;
            return effect;
        }

        public static Item NewItem(string id, uint seed = 1) => Item.GenerateItem(new InstanceData(id, seed), 1);

        /// <summary>
        /// Each string is one face, written as comma-separated Key:count pairs, so "Sword:2,Fire:1"
        /// is a face with two Sword and one Fire; a part without a colon or with a non-numeric
        /// count throws.
        /// </summary>
        public static List<DieFaceDefinition> Faces(params string[] faces) => faces.Select(face => new DieFaceDefinition
        {
            FaceData = face.Split(',').ToDictionary(part => part.Split(':')[0], part => int.Parse(part.Split(':')[1]))
        }).ToList();

        public void Dispose() => Scene.Dispose();
    }
}
