using System.Collections.Generic;
using UnityEngine;

namespace valvador.assets
{
    /// <summary>
    /// Sprites loaded from Resources once and kept by path.
    /// </summary>
    public static class NAsset
    {
        static Dictionary<string, Sprite> _sprites;

        public static void Init()
        {
            _sprites = new Dictionary<string, Sprite>();
        }

        /// <summary>
        /// Takes the backslash paths the game builds; null when there is no such sprite.
        /// </summary>
        public static Sprite GetSpriteFromPath(string path)
        {
            Sprite sprite;
            if (!_sprites.TryGetValue(path, out sprite))
            {
                sprite = Resources.Load<Sprite>(path.Replace('\\', '/'));
                _sprites[path] = sprite;
            }

            return sprite;
        }
    }
}
