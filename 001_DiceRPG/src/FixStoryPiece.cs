/*
 * Story piece for the fix verb; its text is always FIX.
 */
using DiceRPG.ServiceModel;

public class FixStoryPiece : IStoryPiece
{
	public FixStoryPiece()
    {}
    
	public override string ToString()
    {
		return "FIX";
	}
}
