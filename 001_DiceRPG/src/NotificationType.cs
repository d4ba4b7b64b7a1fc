/// <summary>
/// Kinds of notifications; stored by name, so the names must not change.
/// </summary>
public enum NotificationType
{
    Information = 0,
    Campaign = 1,
    Events = 2,
    GuardianDefeat = 3,
    GuardianVictory = 4,
    NewDieFace = 5,
    Facebook = 6
}
