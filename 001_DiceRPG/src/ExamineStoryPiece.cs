/*
 * Story piece for the examine verb; its text is always EXAMINE.
 */
using DiceRPG.ServiceModel;

public class ExamineStoryPiece : IStoryPiece
{
	public ExamineStoryPiece()
    {}
    
	public override string ToString()
    {
		return "EXAMINE";
	}
}
