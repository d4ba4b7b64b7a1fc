using System.Collections.Generic;

namespace DiceRPG.ServiceModel.Types.Definition
{
    /// <summary>
    /// A combo fires when the rolled faces hold all QualifyingFaceTypes; lower ResolutionPriority
    /// resolves first.
    /// </summary>
    public class ComboDefinition
    {
        public string ID { get; set; }
        public List<string> QualifyingFaceTypes { get; set; }
        public List<DRPG_Action> ComboActions { get; set; }
        public int ResolutionPriority { get; set; }
    }

    /// <summary>
    /// One action of a combo: ActionType names an ActionManager handler, Args are its arguments.
    /// </summary>
    public class DRPG_Action
    {
        public string ActionType { get; set; }
        public List<string> Args { get; set; }
        public bool CollectOnEnd { get; set; }
    }
}
