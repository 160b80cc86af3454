// Stand-in for the skinned-controls library: marks whether a property is offered to skin editing.
using System;

namespace IPDev.Skins
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SkinPropertyAttribute : Attribute
    {
        public SkinPropertyAttribute(bool visible)
        {
        }
    }
}
