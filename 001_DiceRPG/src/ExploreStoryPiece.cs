/*
 * Story piece for the explore verb; its text is always EXPLORE.
 */
using DiceRPG.ServiceModel;

public class ExploreStoryPiece : IStoryPiece
{
	public ExploreStoryPiece()
    {}
    
	public override string ToString()
    {
		return "EXPLORE";
	}
}
