using DiceRPG.ServiceModel.Types.Definition;

/// <summary>
/// A defender built from its enemy definition.
/// </summary>
public class Enemy : Defender
{
    public Enemy(string instanceId, EnemyDefinition definition, int level)
        : base(instanceId)
    {
        Definition = definition;
        Level = level;
        Damage = definition.Damage;
        MaxHealth = definition.Health;
        SetCurrentHealth(MaxHealth);
    }
}
