/*
 * Serializable skin entries edited inside a category: id, bot name, two sprites, a rotation flag
 * and three colors whose Default starts white.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Store.Items
{
    [System.Serializable]
    public class SkinItemConfig
    {
        public string Id;
        public string BotName;
        public Sprite SkinSprite;
        public Sprite DecoratorSprite;
        public bool IsRotating;
        public SkinColorConfig BodyColor;
        public SkinColorConfig GlowColor;
        public SkinColorConfig SkinColor;
    }

    [System.Serializable]
    public class SkinColorConfig
    {
        public Color Default = Color.white;
    }
}
