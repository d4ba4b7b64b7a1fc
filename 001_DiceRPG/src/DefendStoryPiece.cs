/*
 * Story piece for the defend verb; its text is always DEFEND.
 */
using DiceRPG.ServiceModel;

public class DefendStoryPiece : IStoryPiece
{
	public DefendStoryPiece()
    {}
    
	public override string ToString()
    {
		return "DEFEND";
	}
}
