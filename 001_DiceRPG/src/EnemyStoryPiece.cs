/*
 * Picks one of three enemy names from a seed: a new XORShiftRNG gets the seed, and one Random draw
 * bounded by the member count indexes the enum's values; ToString prints the chosen name.
 */
using System;
using DiceRPG.ServiceModel;

public class EnemyStoryPiece : IStoryPiece
{
    private StoryEnemy _storyEnemy;

	private enum StoryEnemy {
		EvilDude,
		BadGuy,
        ScaryFellow
	}

	public EnemyStoryPiece(uint seed){
		XORShiftRNG fillRNG = new XORShiftRNG();
		fillRNG.Seed = seed;
		Array enumValues = Enum.GetValues (typeof(StoryEnemy));
		_storyEnemy = (StoryEnemy)enumValues.GetValue (fillRNG.Random (enumValues.Length));
	}
    
	public override string ToString()
    {
		return this._storyEnemy.ToString();
	}
}
