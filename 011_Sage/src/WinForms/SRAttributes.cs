using System;
using System.ComponentModel;

namespace Sage.WinForms
{
    /// <summary>
    /// Designer category given by a resource name of the WinForms category strings, e.g.
    /// "CatBehavior" shows as "Behavior".
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRCategoryAttribute : CategoryAttribute
    {
        public SRCategoryAttribute(string category)
            : base(category)
        {
        }

        protected override string GetLocalizedString(string value)
        {
            return value.StartsWith("Cat", StringComparison.Ordinal) ? value.Substring(3) : value;
        }
    }

    /// <summary>
    /// Designer description given by the name of a WinForms description string; the name itself is
    /// shown, as the strings are not part of this library.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    internal sealed class SRDescriptionAttribute : DescriptionAttribute
    {
        public SRDescriptionAttribute(string description)
            : base(description)
        {
        }
    }
}
