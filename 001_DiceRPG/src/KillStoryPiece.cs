/*
 * Story piece for the kill verb; its text is always KILL.
 */
using DiceRPG.ServiceModel;

public class KillStoryPiece : IStoryPiece
{
	public KillStoryPiece()
    {}
    
	public override string ToString()
    {
		return "KILL";
	}
}
