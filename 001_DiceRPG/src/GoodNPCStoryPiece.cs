/*
 * Picks one of twelve friendly NPC names from a seed: a new XORShiftRNG gets the seed, and one
 * Random draw bounded by the member count indexes the enum's values. ToString prints the chosen
 * name.
 */
using System;
using DiceRPG.ServiceModel;

public class GoodNPCStoryPiece : IStoryPiece
{
    private StoryGoodNPC _storyGoodNPC;

	/// <summary>
	/// Adding, removing or reordering members changes which name a given seed maps to, because the
	/// index is drawn against the member count and applied in declaration order.
	/// </summary>
	private enum StoryGoodNPC {
        ImmortalGuy,
        DiscipleGuy,
        ZealotGuy,
        MonkGuy,
        MageGuy,
        RoyalGuy,
        NobleGuy,
        PeasantGuy,
        SoldierGuy,
        DruidGuy,
        BardGuy,
        Animal,
    }

	public GoodNPCStoryPiece(uint seed){
		XORShiftRNG fillRNG = new XORShiftRNG();
		fillRNG.Seed = seed;
		Array enumValues = Enum.GetValues (typeof(StoryGoodNPC));
		_storyGoodNPC= (StoryGoodNPC)enumValues.GetValue (fillRNG.Random (enumValues.Length));
	}
    
	public override string ToString()
    {
		return this._storyGoodNPC.ToString();
	}
}
