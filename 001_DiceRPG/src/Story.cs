/*
 * Builds short quest descriptions from a seed. CreateRandomStory rolls a quest type, and the
 * matching builder lists a fixed verb piece followed by seeded noun pieces. Each seeded piece
 * creates its own generator from the same seed rather than sharing one. Story only holds the
 * pieces in order and joins their text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DiceRPG.ServiceModel;
using DiceRPG.ServiceModel.Types;

public class Story
{
    /// <summary>
    /// Held by reference, not copied, so later changes to the caller's list show up in ToString.
    /// </summary>
    private List<IStoryPiece> _storyPieces;

    public Story(List<IStoryPiece> storyPieces)
    {
        this._storyPieces = storyPieces;
    }

    /// <summary>
    /// Appends each piece followed by a space, so a kill story prints like KILL BadGuy with a
    /// trailing space. An empty list gives an empty string, and a null list throws here.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (IStoryPiece storyPiece in this._storyPieces)
        {
            sb.Append(storyPiece.ToString() + " ");
        }
        return sb.ToString();
    }

    /// <summary>
    /// Picks a quest type from the seed and builds that story. The same seed always gives the same
    /// story. The roll covers all fifteen cases.
    /// </summary>
    public static Story CreateRandomStory(uint seed){
    	XORShiftRNG fillRNG = new XORShiftRNG();
        fillRNG.Seed = seed;
		int randomNumber = fillRNG.Random (15);

		// Stays null for any roll that the switch does not list.
		Story story = null;

		// Each case number ties a quest type to a roll value, so renumbering the cases changes
		// which story a given seed produces.
		switch (randomNumber) {
		case 0:
			story = CreateKillStory (seed);
			break;
		case 1:
			story = CreateCaptureStory (seed);
			break;
		case 2:
			story = CreateEscortStory (seed);
			break;
		case 3:
			story = CreateDefendStory (seed);
			break;
		case 4:
			story = CreateDeliverStory (seed);
			break;
		case 5:
			story = CreateGatherMultipleStory (seed);
			break;
		case 6:
			story = CreateTakeStory (seed);
			break;
		case 7:
			story = CreateGiveStory (seed);
			break;
		case 8:
			story = CreateUseStory (seed);
			break;
		case 9:
			story = CreateFixStory (seed);
			break;
		case 10:
			story = CreateHealStory (seed);
			break;
		case 11:
			story = CreateExperimentStory (seed);
			break;
		case 12:
			story = CreateExamineStory (seed);
			break;
		case 13:
			story = CreateExploreStory (seed);
			break;
		case 14:
			story = CreateRescueStory (seed);
			break;
		}
    	return story;
    }

    /// <summary>
    /// Verb then enemy, printing like KILL EvilDude.
    /// </summary>
    static Story CreateKillStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new KillStoryPiece());
        pieces.Add(new EnemyStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Same shape as the kill story, with CAPTURE as the verb.
    /// </summary>
    static Story CreateCaptureStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new CaptureStoryPiece());
        pieces.Add(new EnemyStoryPiece(seed));
        return new Story(pieces);
    }

    /// <summary>
    /// Verb followed by a friendly NPC name.
    /// </summary>
    static Story CreateEscortStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new EscortStoryPiece());
        pieces.Add(new GoodNPCStoryPiece(seed));
		return new Story(pieces);
	}

    static Story CreateDefendStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new DefendStoryPiece());
        pieces.Add(new GoodNPCStoryPiece(seed));
        pieces.Add(new LocationStoryPiece(seed));
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }

    /// <summary>
    /// The quest object comes before the target object here; CreateGiveStory uses the reverse
    /// order.
    /// </summary>
    static Story CreateDeliverStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new DeliverStoryPiece());
        pieces.Add(new QuestObjectStoryPiece(seed));
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Verb and a single target object; no count is stored.
    /// </summary>
    static Story CreateGatherMultipleStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new GatherMultipleStoryPiece());
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Verb and a target object, the same shape as the gather, experiment and examine stories.
    /// </summary>
    static Story CreateTakeStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new TakeStoryPiece());
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// The target object comes before the quest object, the reverse of the deliver and use stories.
    /// </summary>
    static Story CreateGiveStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new GiveStoryPiece());
        pieces.Add(new TargetObjectStoryPiece(seed));
        pieces.Add(new QuestObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Verb, quest object, then target object, matching the deliver story.
    /// </summary>
    static Story CreateUseStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new UseStoryPiece());
        pieces.Add(new QuestObjectStoryPiece(seed));
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Four pieces: verb, quest object, NPC, target object. The heal story uses the same shape.
    /// </summary>
    static Story CreateFixStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new FixStoryPiece());
        pieces.Add(new QuestObjectStoryPiece(seed));
        pieces.Add(new GoodNPCStoryPiece(seed));
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Identical to the fix story apart from the HEAL verb.
    /// </summary>
    static Story CreateHealStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new HealStoryPiece());
        pieces.Add(new QuestObjectStoryPiece(seed));
        pieces.Add(new GoodNPCStoryPiece(seed));
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// The verb prints as two words, EXPERIMENT WITH, followed by a target object.
    /// </summary>
    static Story CreateExperimentStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new ExperimentWithStoryPiece());
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Verb followed by a target object.
    /// </summary>
    static Story CreateExamineStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new ExamineStoryPiece());
        pieces.Add(new TargetObjectStoryPiece(seed));
        return new Story(pieces);
    }
    
    static Story CreateExploreStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new ExploreStoryPiece());
        pieces.Add(new LocationStoryPiece(seed));
        return new Story(pieces);
    }
    
    /// <summary>
    /// Verb and a friendly NPC, the same shape as the escort story.
    /// </summary>
    static Story CreateRescueStory(uint seed){
        List<IStoryPiece> pieces = new List<IStoryPiece>();
        pieces.Add(new RescueStoryPiece());
        pieces.Add(new GoodNPCStoryPiece(seed));
        return new Story(pieces);
    }
}
