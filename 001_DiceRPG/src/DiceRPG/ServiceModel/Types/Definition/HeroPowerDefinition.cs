/*
 * A hero power as read from the HeroPowers data file, looked up by ID.
 */
namespace DiceRPG.ServiceModel.Types.Definition
{
    public class HeroPowerDefinition
    {
        public string ID { get; set; }
        public string DisplayName { get; set; }
        public string Description { get; set; }
        public int ManaCost { get; set; }
        public string Sprite { get; set; }
    }
}
