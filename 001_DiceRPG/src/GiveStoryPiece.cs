/*
 * Story piece for the give verb; its text is always GIVE.
 */
using DiceRPG.ServiceModel;

public class GiveStoryPiece : IStoryPiece
{
	public GiveStoryPiece()
    {}
    
	public override string ToString()
    {
		return "GIVE";
	}
}
