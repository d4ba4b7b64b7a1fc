/*
 * Story piece for the capture verb; its text is always CAPTURE.
 */
using DiceRPG.ServiceModel;

public class CaptureStoryPiece : IStoryPiece
{
	public CaptureStoryPiece()
    {}
    
	public override string ToString()
    {
		return "CAPTURE";
	}
}
