/*
 * Story piece whose text is always the two words EXPERIMENT WITH.
 */
using DiceRPG.ServiceModel;

public class ExperimentWithStoryPiece : IStoryPiece
{
	public ExperimentWithStoryPiece()
    {}
    
	public override string ToString()
    {
		return "EXPERIMENT WITH";
	}
}
