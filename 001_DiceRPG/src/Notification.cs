/*
 * Maps an in-game notification onto the Parse class named Notification and exposes its stored
 * fields as typed properties. Each simple property reads and writes through GetProperty and
 * SetProperty, and ParseFieldName gives the name of its stored column. Type, Rewards and DieGuid
 * are computed views over the string fields TypeString, RewardString and DieGuidString, so only
 * those strings are stored. Sprite uses IconName and Type to choose an icon for display.
 */
using System;
using Soldalio.Framework.Json;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

using DiceRPG.ServiceModel.Types;
using DiceRPG.ServiceModel.Types.Definition;
using Parse;

[ParseClassName("Notification")]
public class Notification : ParseObject
{
    /// <summary>
    /// Returns a new, unfiltered query for this class on every access.
    /// </summary>
    public static ParseQuery<Notification> Query
    {
        get { return new ParseQuery<Notification>(); }
    }

    /// <summary>
    /// Enum.Parse throws when TypeString is null or is not a NotificationType member name, so a
    /// record without a valid type string fails here and also inside Sprite.
    /// </summary>
    public NotificationType Type
    {
        get { return (NotificationType)Enum.Parse(typeof(NotificationType), TypeString); }
        set { TypeString = value.ToString(); }
    }
    [ParseFieldName("typeString")]
    public string TypeString
    {
        get { return GetProperty<string>("TypeString"); }
        set { SetProperty<string>(value, "TypeString"); }
    }


    [ParseFieldName("primaryTitle")]
    public string PrimaryTitle
    {
        get { return GetProperty<string>("PrimaryTitle"); }
        set { SetProperty<string>(value, "PrimaryTitle"); }
    }

    [ParseFieldName("secondaryTitle")]
    public string SecondaryTitle
    {
        get { return GetProperty<string>("SecondaryTitle"); }
        set { SetProperty<string>(value, "SecondaryTitle"); }
    }

    [ParseFieldName("iconName")]
    public string IconName
    {
        get { return GetProperty<string>("IconName"); }
        set { SetProperty<string>(value, "IconName"); }
    }

    [ParseFieldName("ownerId")]
    public string OwnerId
    {
        get { return GetProperty<string>("OwnerId"); }
        set { SetProperty<string>(value, "OwnerId"); }
    }

    [ParseFieldName("otherId")]
    public string OtherId
    {
        get { return GetProperty<string>("OtherId"); }
        set { SetProperty<string>(value, "OtherId"); }
    }

    /// <summary>
    /// Loads the icon on every read. A non-empty IconName takes priority. For NewDieFace it is an
    /// atlas key, so a value such as Faces/skull.png becomes skull; for other types it is a
    /// Resources path. Without IconName the type chooses a built-in icon, and types not listed
    /// return null.
    /// </summary>
    public UnityEngine.Sprite Sprite
    {
        get
        {
            if (!String.IsNullOrEmpty(IconName))
            {
                if (Type == NotificationType.NewDieFace)
                {
                    return AtlasManager.GetSprite(Path.GetFileNameWithoutExtension(IconName));
                }
                else
                {
                    return Resources.Load<Sprite>(IconName);
                }
            }
            else
            {
                switch (Type)
                {
                    case NotificationType.Campaign:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconInfo");
                    case NotificationType.Events:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconEvent");
                    case NotificationType.GuardianDefeat:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconSkull");
                    case NotificationType.GuardianVictory:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconTrophy");
                    // Campaign, Information and NewDieFace all share the same info icon.
                    case NotificationType.Information:
                    case NotificationType.NewDieFace:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconInfo");
                    case NotificationType.Facebook:
                        return Resources.Load<Sprite>("NotificationSprites/UI_NotificationIconFB");
                    default:
                        return null;
                }
            }
        }
    }

    [ParseFieldName("body")]
    public string Body
    {
        get { return GetProperty<string>("Body"); }
        set { SetProperty<string>(value, "Body"); }
    }

    [ParseFieldName("location")]
    public string Location
    {
        get { return GetProperty<string>("Location"); }
        set { SetProperty<string>(value, "Location"); }
    }

    [ParseFieldName("rewardString")]
    public string RewardString
    {
        get { return GetProperty<string>("RewardString"); }
        set { SetProperty<string>(value, "RewardString"); }
    }

    public LootDefinition Rewards
    {
        get
        {
            // Parses the JSON again on every read, so edits to the returned LootDefinition are not
            // stored until it is assigned back.
            return (RewardString != null) ? JsonConvert.DeserializeObject<LootDefinition>(RewardString) : null;
        }
        set
        {
            // Assigning null clears the stored string, and the getter then returns null.
            RewardString = (value != null) ? JsonConvert.SerializeObject(value) : null;
        }
    }

    [ParseFieldName("dieGuidString")]
    public string DieGuidString
    {
        get { return GetProperty<string>("DieGuidString"); }
        set { SetProperty<string>(value, "DieGuidString"); }
    }

    public Guid? DieGuid
    {
        get
        {
            // new Guid throws FormatException when the stored string is not in a GUID format.
            return (DieGuidString != null) ? new Guid(DieGuidString) : (Guid?)null;
        }
        set
        {
            DieGuidString = (value != null) ? value.ToString() : null;
        }
    }

    [ParseFieldName("expires")]
    public DateTime Expires
    {
        get { return GetProperty<DateTime>("Expires"); }
        set { SetProperty<DateTime>(value, "Expires"); }
    }

    [ParseFieldName("read")]
    public bool Read
    {
        get { return GetProperty<bool>("Read"); }
        set { SetProperty<bool>(value, "Read"); }
    }

    [ParseFieldName("sticky")]
    public bool Sticky
    {
        get { return GetProperty<bool>("Sticky"); }
        set { SetProperty<bool>(value, "Sticky"); }
    }
}
