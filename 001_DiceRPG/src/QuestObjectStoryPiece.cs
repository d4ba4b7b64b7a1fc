/*
 * Picks one of four quest objects from a seed: one draw from a freshly seeded XORShiftRNG, bounded
 * by the member count, indexes the enum's values.
 */
using System;
using DiceRPG.ServiceModel;

public class QuestObjectStoryPiece : IStoryPiece
{
    private StoryQuestObject _storyQuestObject;

	private enum StoryQuestObject {
		QuestObject1,
		QuestObject2,
		QuestObject3,
        QuestObject4
	}

	public QuestObjectStoryPiece(uint seed){
		XORShiftRNG fillRNG = new XORShiftRNG();
		fillRNG.Seed = seed;
		Array enumValues = Enum.GetValues (typeof(StoryQuestObject));
		_storyQuestObject = (StoryQuestObject)enumValues.GetValue (fillRNG.Random (enumValues.Length));
	}
    
	/// <summary>
	/// Prints the bare member name, such as QuestObject3, with no prefix.
	/// </summary>
	public override string ToString()
    {
		return this._storyQuestObject.ToString();
	}

}
