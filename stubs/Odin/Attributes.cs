// Stand-in for Odin Inspector (Sirenix.OdinInspector): the editor attributes the scripts carry, inert outside the editor.
using System;

namespace Sirenix.OdinInspector
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class ShowInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ButtonAttribute : Attribute
    {
        /// <summary>
        /// The name is dropped here; in Odin it labels the button.
        /// </summary>
        public ButtonAttribute(string name)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class MinValueAttribute : Attribute
    {
        public MinValueAttribute(double minValue)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class AssetListAttribute : Attribute
    {
        public string Path { get; set; }
    }
}
