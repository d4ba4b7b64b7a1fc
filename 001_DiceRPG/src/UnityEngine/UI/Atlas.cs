/*
 * Atlas assets are loaded by name from Resources and keep two parallel lists, where a sprite's
 * name and the sprite share the same index. Both lookups upper-case the requested name before
 * matching.
 */
using System.Collections.Generic;
using Soldalio.Framework.Logging;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Atlas : ScriptableObject
    {
        [SerializeField]
        private string _atlasName;
        [SerializeField]
        private List<string> _spriteNames;
        [SerializeField]
        private List<Sprite> _sprites;

        public Atlas()
        {
        }

        public static Atlas Load(string atlasName)
        {
            return Resources.Load<Atlas>("Atlases/" + atlasName);
        }

        public bool ContainsSprite(string spriteName)
        {
            bool containsSprite = false;

            if (_spriteNames != null && _sprites != null)
            {
                // IndexOf matches exactly, so stored names must be upper-case to be found, and a
                // null spriteName throws here.
                int index = _spriteNames.IndexOf(spriteName.ToUpper());

                // Guards against _sprites being shorter than _spriteNames. For example, with 3
                // names and 2 sprites, a match at index 2 yields no sprite.
                if (index > -1 && index < _sprites.Count)
                {
                    containsSprite = _sprites[index] != null;
                }
            }

            return containsSprite;
        }
        /// <summary>
        /// Retrieves a sprite from this atlas.
        /// </summary>
        /// <param name="spriteName">The name of the sprite to retrieve.</param>
        /// <returns>The sprite that matches the provided name or null if no sprite was found.</returns>
        public Sprite GetSprite(string spriteName)
        {
            Sprite sprite = null;

            if (_spriteNames != null && _sprites != null)
            {
                int index = _spriteNames.IndexOf(spriteName.ToUpper());

                if (index > -1 && index < _sprites.Count)
                {
                    sprite = _sprites[index];
                }
            }

            if (sprite == null)
            {
                // Both a missing name and a null entry at the matched index reach this log.
                Soldalio.Framework.Logging.Logger.GetLogger().Error("Sprite not found in Atlas! Atlas: {0}; Sprite: {1}", _atlasName, spriteName);
            }

            return sprite;
        }
    }
}
