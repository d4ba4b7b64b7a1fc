/*
 * Story piece whose text is always the two words GATHER MULTIPLE.
 */
using DiceRPG.ServiceModel;

public class GatherMultipleStoryPiece : IStoryPiece
{
	public GatherMultipleStoryPiece()
    {}
    
	public override string ToString()
    {
		return "GATHER MULTIPLE";
	}
}
