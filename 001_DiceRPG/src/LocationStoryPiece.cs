/*
 * Picks one of five locations from a seed the same way the other seeded pieces do, with one draw
 * bounded by the member count used as an index.
 */
using System;
using DiceRPG.ServiceModel;

public class LocationStoryPiece : IStoryPiece
{
    private StoryLocation _storyLocation;

	private enum StoryLocation {
		Location1,
		Location2,
		Location3,
        Location4,
        Location5
	}

	public LocationStoryPiece(uint seed){
		XORShiftRNG fillRNG = new XORShiftRNG();
		fillRNG.Seed = seed;
		Array enumValues = Enum.GetValues (typeof(StoryLocation));
		_storyLocation = (StoryLocation)enumValues.GetValue (fillRNG.Random (enumValues.Length));
	}
    
	public override string ToString()
    {
		// The @ prefix sets the location apart in a story's text, for example @Location2.
		return "@" + this._storyLocation.ToString();
	}
}
