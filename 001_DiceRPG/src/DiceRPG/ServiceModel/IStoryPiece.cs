namespace DiceRPG.ServiceModel
{
    /// <summary>
    /// One part of a quest story; a story joins the ToString of its pieces.
    /// </summary>
    public interface IStoryPiece
    {
    }
}
