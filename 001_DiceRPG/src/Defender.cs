/*
 * Adds attack-related values to a combatant. Damage is the stored base plus each status effect's
 * DamageModifier, summed on every read. For example, base 3 with effects of +2 and -1 reads 4. The
 * setter stores only the base.
 */
using System.Linq;
using Soldalio.Framework.Json;
using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;

public abstract class Defender : Combatant, IDefender
{
    [JsonIgnore]
    private int _damage;

    public Defender(string instanceId)
        : base(instanceId) { }

    public int Damage
    { 
        get 
        {
            var damage = _damage;
            damage += StatusEffects.Aggregate(0, (total, effect) => total + effect.DamageModifier()); 
            return damage;
        }
        set { _damage = value; }
    }
    [JsonIgnore]
    public int AttackBlockCount { get; set; }
	[JsonIgnore]
    public int DamageBlockCount { get; set; }
    [JsonIgnore]
    public string SpritePath { get; protected set; }
    [JsonIgnore]
    public string SFX_AnnouncePath { get; protected set; }
}
