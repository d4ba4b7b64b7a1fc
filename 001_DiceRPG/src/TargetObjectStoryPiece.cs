/*
 * Picks one of four target objects from a seed: one draw from a freshly seeded XORShiftRNG,
 * bounded by the member count, indexes the enum's values.
 */
using System;
using DiceRPG.ServiceModel;

public class TargetObjectStoryPiece : IStoryPiece
{
    private StoryTargetObject _storyTargetObject;

	private enum StoryTargetObject {
		TargetObject1,
		TargetObject2,
		TargetObject3,
        TargetObject4,
	}

	public TargetObjectStoryPiece(uint seed){
		XORShiftRNG fillRNG = new XORShiftRNG();
		fillRNG.Seed = seed;
		Array enumValues = Enum.GetValues (typeof(StoryTargetObject));
		_storyTargetObject = (StoryTargetObject)enumValues.GetValue (fillRNG.Random (enumValues.Length));
	}
    
	/// <summary>
	/// Prints the bare member name, such as TargetObject2, with no prefix.
	/// </summary>
	public override string ToString()
    {
		return this._storyTargetObject.ToString();
	}
}
