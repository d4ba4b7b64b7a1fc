/*
 * Story piece for the escort verb; its text is always ESCORT.
 */
using DiceRPG.ServiceModel;

public class EscortStoryPiece : IStoryPiece
{
	public EscortStoryPiece()
    {}
    
	public override string ToString()
    {
		return "ESCORT";
	}
}
