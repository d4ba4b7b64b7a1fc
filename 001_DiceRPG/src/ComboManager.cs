/*
 * Finds which combos a roll triggers and carries out their actions for the current attacker from
 * CombatManager. Candidate combos come from the attacker's equipped items and the rolled dice. A
 * combo matches when the rolled faces contain every qualifying face type it lists, counted with
 * multiplicity. Action arguments naming a face-type total are swapped for the summed face counts
 * before ActionManager checks and runs each action.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DiceRPG.ServiceModel.Types.Definition;
using DiceRPG.ServiceModel.Types;
using System.Linq;

public class ComboManager
{
    private static ComboManager _instance;
    private ComboManager()
    {
    }
    public static ComboManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ComboManager();
            }
            return _instance;
        }
    }
	
    public List<ComboDefinition> GetCombos(List<DieFaceDefinition> rolledFaces, List<Die> rolledDice)
    {
        var potentialCombos = CombatManager.Instance.CurrentCombatState.CurrentAttacker.EquippedItemCombos.ToList();
        // Distinct removes only duplicates among the dice's combos; a combo from both an item and
        // a die stays in twice.
        potentialCombos.AddRange(rolledDice.SelectMany(die => die.Combos).Distinct());

        List<ComboDefinition> matchedCombos = new List<ComboDefinition>();
        foreach (var combo in potentialCombos)
        {
            if (AllQualifyingFacesHit(rolledFaces, combo))
            {
                matchedCombos.Add (combo);
            }
        }

        // Lower ResolutionPriority values come first. List.Sort is not stable, so combos with
        // equal priority may come back in any order.
        matchedCombos.Sort((x, y) => x.ResolutionPriority.CompareTo(y.ResolutionPriority));

        return matchedCombos;
    }

    public string ValueForComboArg(List<DieFaceDefinition> faces, ComboDefinition combo, string arg)
    {
        // Matched ignoring case. The last character must be a single digit that indexes
        // QualifyingFaceTypes, so only indices 0 to 9 can be named. For example,
        // "iAllFacesOfType1" with type 1 "sword" and faces {sword:2} and {sword:1, shield:1}
        // returns "3".
        if (arg.ToLower().Trim().IndexOf("iallfacesoftype") > -1)
        {
            int argIndex = Convert.ToInt32(arg.Substring(arg.Length - 1, 1));
            string targetFaceType = combo.QualifyingFaceTypes[argIndex];
            int sum = 0;

            foreach (var face in faces)
            {
                foreach (var faceCount in face.FaceData)
                {
                    if (faceCount.Key == targetFaceType)
                    {
                        sum += faceCount.Value;
                    }
                }
            }

            return sum.ToString();
        }
        // Arguments without the marker pass through unchanged.
        return arg;
    }

    public void ApplyCombo(List<DieFaceDefinition> faces, ComboDefinition combo, bool checkCollectOnEndFlag)
    {
        foreach (var comboAction in combo.ComboActions)
        {
            // With the flag set, only actions marked CollectOnEnd run. Each action is checked
            // alone, so one failing check skips only that action.
            if (checkCollectOnEndFlag && !comboAction.CollectOnEnd) continue;

            var args = new List<string>();
            foreach (var arg in comboAction.Args)
            {
                args.Add(ValueForComboArg(faces, combo, arg));
            }

            if (ActionManager.CanExecuteAction(comboAction, args, CombatManager.Instance.CurrentCombatState.CurrentAttacker))
            {
                ActionManager.ExecuteAction(comboAction, args, CombatManager.Instance.CurrentCombatState.CurrentAttacker);
            }
        }
    }

    public bool CanApplyCombo(List<DieFaceDefinition> faces, ComboDefinition combo)
    {
        bool canApply = true;

        // Unlike ApplyCombo, this ignores CollectOnEnd and requires every action to pass.
        foreach (var comboAction in combo.ComboActions)
        {
            var args = new List<string>();
            foreach (var arg in comboAction.Args)
            {
                args.Add(ValueForComboArg(faces, combo, arg));
            }

            if (!ActionManager.CanExecuteAction(comboAction, args, CombatManager.Instance.CurrentCombatState.CurrentAttacker))
            {
                canApply = false;
                break;
            }
        }

        return canApply;
    }

    private bool AllQualifyingFacesHit(List<DieFaceDefinition> faces, ComboDefinition combo)
    {
        var faceTypes = new List<string>();

        bool allQualifyingFacesHit = true;

        foreach (var face in faces)
        {
            foreach (var faceCount in face.FaceData)
            {
                // Expands each face's counts into one entry per unit, for example {sword:2}
                // becomes two "sword" entries.
                for (int i = 0; i < faceCount.Value; i++)
                {
                    faceTypes.Add(faceCount.Key);
                }
            }
        }

        foreach (var type in combo.QualifyingFaceTypes)
        {
            if (faceTypes.Contains(type))
            {
                // Removing each matched entry makes a repeated requirement use a separate face
                // unit. Faces [sword, sword, shield] satisfy [sword, sword] but not [sword, sword,
                // sword]. An empty requirement list always matches.
                faceTypes.Remove(type);
            }
            else
            {
                allQualifyingFacesHit = false;
                break;
            }
        }
        return allQualifyingFacesHit;
    }
}
