/*
 * Looks up sprites by name through one lazily created AtlasManager instance that caches loaded
 * atlases. A JSON file in Resources maps each sprite name to its atlas name, and it is read once
 * in the static constructor. GetSprite resolves the atlas through that map, while
 * GetSpriteFromAtlas takes the atlas name directly. Both then use the instance's private
 * GetSprite, which loads an atlas only on its first request.
 */
using Soldalio.Framework;
using Soldalio.Framework.Json;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class AtlasManager : PFBehaviour
    {
        private static AtlasManager _atlasManager;
        /// <summary>
        /// Stays null if the map file is missing. In that case GetSprite cannot resolve any sprite
        /// and logs an error for each request.
        /// </summary>
        private static Dictionary<string, string> _spriteAtlasNameMap;

        /// <summary>
        /// Belongs to the instance, so the cache is lost when the object is destroyed and a new
        /// manager is created.
        /// </summary>
        private Dictionary<string, Atlas> _atlasMap;

        static AtlasManager()
        {
            TextAsset spriteAtlasMapFile = Resources.Load<TextAsset>("Atlases/SpriteAtlasMap");

            if (spriteAtlasMapFile != null)
            {
                _spriteAtlasNameMap = JsonConvert.DeserializeObject<Dictionary<string, string>>(spriteAtlasMapFile.text);
            }
        }

        #region MonoBehaviour Methods

        /// <summary>
        /// Clearing the static reference lets the next lookup create a fresh manager instead of
        /// using a destroyed one.
        /// </summary>
        private void OnDestroy()
        {
            _atlasManager = null;
        }

        #endregion

        private static void CreateAtlasManager()
        {
            if (_atlasManager == null)
            {
                var atlasManagerGameObject = new GameObject("AtlasManager");
                if (atlasManagerGameObject != null)
                {
                    _atlasManager = atlasManagerGameObject.AddComponent<AtlasManager>();
                    if (_atlasManager == null)
                    {
                        Soldalio.Framework.Logging.Logger.GetLogger().Error("Failed to add AtlasManager component to GameObject!");
                    }
                }
                else
                {
                    Soldalio.Framework.Logging.Logger.GetLogger().Error("Failed to create GameObject for AtlasManager!");
                }
            }
        }

        /// <summary>
        /// Retrieves a sprite from the atlas it belongs to.
        /// </summary>
        /// <param name="spriteName">The name of the sprite to retrieve.</param>
        /// <returns>The sprite matching the provided name.</returns>
        public static Sprite GetSprite(string spriteName)
        {
            Sprite sprite = null;

            if (!string.IsNullOrEmpty(spriteName))
            {
                if (_atlasManager == null)
                {
                    CreateAtlasManager();
                }

                if (_atlasManager != null)
                {
                    string atlasName = string.Empty;

                    if (_spriteAtlasNameMap != null)
                    {
                        // On a miss, TryGetValue sets atlasName to null, and the IsNullOrEmpty
                        // check below then takes the error branch.
                        _spriteAtlasNameMap.TryGetValue(spriteName, out atlasName);
                    }

                    if (!string.IsNullOrEmpty(atlasName))
                    {
                        sprite = _atlasManager.GetSprite(atlasName, spriteName);
                    }
                    else
                    {
                        Soldalio.Framework.Logging.Logger.GetLogger().Error("No atlas mapping found for requested sprite! Sprite: {0}", spriteName);
                    }
                }
            }
            else
            {
                Soldalio.Framework.Logging.Logger.GetLogger().Error("No sprite name provided for sprite retrieval!");
            }

            return sprite;
        }

        /// <summary>
        /// Skips the sprite-to-atlas map, so it can fetch sprites that have no entry in the map
        /// file.
        /// </summary>
        public static Sprite GetSpriteFromAtlas(string atlasName, string spriteName)
        {
            Sprite sprite = null;

            if (!string.IsNullOrEmpty(spriteName))
            {
                if (_atlasManager == null)
                {
                    CreateAtlasManager();
                }

                if (_atlasManager != null)
                {
                    if (!string.IsNullOrEmpty(atlasName))
                    {
                        sprite = _atlasManager.GetSprite(atlasName, spriteName);
                    }
                    else
                    {
                        Soldalio.Framework.Logging.Logger.GetLogger().Error("No atlas mapping found for requested sprite! Sprite: {0}", spriteName);
                    }
                }
            }
            else
            {
                Soldalio.Framework.Logging.Logger.GetLogger().Error("No sprite or atlas name provided for sprite retrieval!");
            }

            return sprite;
        }

        private Sprite GetSprite(string atlasName, string spriteName)
        {
            Atlas atlas = null;
            Sprite sprite = null;

            if (!string.IsNullOrEmpty(atlasName))
            {
                if (_atlasMap != null)
                {
                    _atlasMap.TryGetValue(atlasName, out atlas);
                }

                // A failed load is not cached, so each later request for that atlas calls
                // Resources.Load again.
                if (atlas == null)
                {
                    atlas = Atlas.Load(atlasName);
                    if (atlas != null)
                    {
                        if (_atlasMap == null)
                        {
                            _atlasMap = new Dictionary<string, Atlas>();
                        }

                        _atlasMap[atlasName] = atlas;
                    }
                    else
                    {
                        LogError("Atlas not found! Atlas: {0}", atlasName);
                    }
                }

                if (atlas != null)
                {
                    sprite = atlas.GetSprite(spriteName);
                }
            }
            else
            {
                LogError("No atlas name provided for sprite retrieval!");
            }

            return sprite;
        }
    }
}
