/*
 * Story piece for the deliver verb; its text is always DELIVER.
 */
using DiceRPG.ServiceModel;

public class DeliverStoryPiece : IStoryPiece
{
	public DeliverStoryPiece()
    {}
    
	public override string ToString()
    {
		return "DELIVER";
	}
}
