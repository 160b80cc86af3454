// Stand-in for the skinned-controls library: marks whether a property is offered to skin editing.
using System;

namespace IPDev.Skins
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SkinPropertyAttribute : Attribute
    {
        private readonly bool m_Visible;

        public SkinPropertyAttribute(bool visible)
        {
            m_Visible = visible;
        }
    }
}
