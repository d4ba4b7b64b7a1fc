using DiceRPG.ServiceModel;

/// <summary>
/// Fixed verb piece with no seed, so it always prints "RESCUE".
/// </summary>
public class RescueStoryPiece : IStoryPiece
{
	public RescueStoryPiece()
    {}
    
	public override string ToString()
    {
		return "RESCUE";
	}
}
