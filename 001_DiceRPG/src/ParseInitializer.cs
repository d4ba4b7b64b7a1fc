using Parse;
using UnityEngine;

/// <summary>
/// Loading-scene component that registers the game's backend classes before anything queries them.
/// </summary>
public class ParseInitializer : MonoBehaviour
{
    public static bool IsInitialized { get; private set; }

    private void Awake()
    {
        ParseObject.RegisterSubclass<DataFileInfo>();
        ParseObject.RegisterSubclass<Notification>();
        ParseObject.RegisterSubclass<PlayerSave>();
        IsInitialized = true;
    }
}
