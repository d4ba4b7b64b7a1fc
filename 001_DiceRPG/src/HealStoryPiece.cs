/*
 * Story piece for the heal verb; its text is always HEAL.
 */
using DiceRPG.ServiceModel;

public class HealStoryPiece : IStoryPiece
{
	public HealStoryPiece()
    {}
    
	public override string ToString()
    {
		return "HEAL";
	}
}
