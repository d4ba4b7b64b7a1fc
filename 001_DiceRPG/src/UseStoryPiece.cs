/*
 * Story piece for the use verb; its text is always USE.
 */
using DiceRPG.ServiceModel;

public class UseStoryPiece : IStoryPiece
{
	public UseStoryPiece()
    {}
    
	public override string ToString()
    {
		return "USE";
	}
}
