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
        Name = definition.DisplayName;
        Damage = definition.Damage;
        SpritePath = definition.Sprite;
        MaxHealth = definition.Health;
        SetCurrentHealth(MaxHealth);
    }
}
