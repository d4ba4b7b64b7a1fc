/*
 * Story piece for the take verb; its text is always TAKE.
 */
using DiceRPG.ServiceModel;

public class TakeStoryPiece : IStoryPiece
{
	public TakeStoryPiece()
    {}
    
	public override string ToString()
    {
		return "TAKE";
	}
}
