using System;

namespace DiceRPG.ServiceModel.Types
{
    /// <summary>
    /// A reward before it is built: the definition id and the key of its instance (a GUID for dice,
    /// the generator seed for items and minions).
    /// </summary>
    public class InstanceData
    {
        public InstanceData(string definitionId, Guid guid)
        {
            DefinitionId = definitionId;
            Guid = guid;
        }

        [JsonConstructor]
        public InstanceData(string definitionId, uint seed)
        {
            DefinitionId = definitionId;
            Seed = seed;
        }

        [JsonProperty] public string DefinitionId { get; private set; }

        [JsonProperty] public Guid Guid { get; private set; }

        [JsonProperty] public uint Seed { get; private set; }
    }
}
