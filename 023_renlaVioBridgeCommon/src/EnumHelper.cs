using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace renlaVio.Bridge.Common
{
    public static class EnumHelper
    {
        /// <summary>
        /// Yields every declared value of T; Enum.GetValues throws at run time if T is not an enum.
        /// </summary>
        public static IEnumerable<T> EnumToList<T>() where T : struct
        {
            return Enum.GetValues(typeof(T)).Cast<T>();
        }
        /// <summary>
        /// Inverse of ToDbChar(AssignmentHistoryType); codes are case-sensitive, so 'n' throws.
        /// </summary>
        public static AssignmentHistoryType GetAssignmentHistoryTypeFromDbChar(this char input)
        {
            switch (input)
            {
                case 'N': return AssignmentHistoryType.OnetimeAssignment;
                case 'F': return AssignmentHistoryType.FullyAutomatic;
                case 'S': return AssignmentHistoryType.SemiAutomatic;
                case 'M': return AssignmentHistoryType.Manual;
                default: throw new ArgumentException(string.Format("The value does not exist for type {0}", input));
            }
        }

        /// <summary>
        /// Get the display value associated with enum.
        /// This can be used to display values to the user.
        /// </summary>
        /// <param name="value">Enum parameter for which the description value is required. </param>
        /// <returns></returns>
        public static string GetEnumDescription(this Enum value)
        {
            var fi = value.GetType().GetField(value.ToString());

            var attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }

        /// <summary>
        /// Inverse of ToDbChar(ResourceType) for 'I', 'A' and 'S'; any other character throws.
        /// </summary>
        public static ResourceType GetResourceTypeFromDbChar(this char input)
        {
            switch (input)
            {
                case 'I': return ResourceType.Item;
                case 'A': return ResourceType.Assembly;
                case 'S': return ResourceType.RaldaVoAssembly;
                default: throw new ArgumentException(string.Format("The value does not exist for type {0}", input));
            }
        }

        /// <summary>
        /// Get the type of the enum from the description.
        /// Throws ArgumentException if there is no matching Enum for the given description.
        /// </summary>
        /// <typeparam name="T">Type of Enum</typeparam>
        /// <param name="description">Display value</param>
        /// <returns>T: return the type which has the give description.</returns>
        /// <exception cref="ArgumentException">
        /// Throws ArgumentException if there is no matching Enum for the given description.
        /// </exception>
        public static T GetValueFromDescription<T>(this string description)
        {
            var type = typeof(T);
            // Checked here because T carries no enum constraint.
            if (!type.IsEnum) throw new InvalidOperationException();
            foreach (var field in type.GetFields())
            {
                // A field with a Description matches only on that exact, untrimmed text; a field
                // without one matches on its name, ignoring case and whitespace around the input.
                if (Attribute.GetCustomAttribute(field,
                    typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (string.Equals(field.Name, description.Trim(), StringComparison.InvariantCultureIgnoreCase))
                        return (T)field.GetValue(null);
                }
            }

            throw new ArgumentException(@"Not found.", nameof(description));
        }

        /// <summary>
        /// Every value other than Item and Assembly, including undefined ones, maps to 'S'.
        /// </summary>
        public static char ToDbChar(this ResourceType input)
        {
            switch (input)
            {
                case ResourceType.Item: return 'I';
                case ResourceType.Assembly: return 'A';
                default: return 'S';
            }
        }

        public static char ToDbChar(this AssignmentHistoryType input)
        {
            switch (input)
            {
                case AssignmentHistoryType.OnetimeAssignment: return 'N';
                case AssignmentHistoryType.FullyAutomatic: return 'F';
                case AssignmentHistoryType.SemiAutomatic: return 'S';
                case AssignmentHistoryType.Manual: return 'M';
                // Undefined values throw rather than getting a code.
                default: throw new ArgumentException();
            }
        }

        /// <summary>
        /// Casts the single character's UTF-16 code to T, so enum values must equal character
        /// codes, e.g. "A" gives the member with value 65; Enum.ToObject does not check that it is
        /// defined.
        /// </summary>
        public static T ToEnum<T>(this string @string)
        {
            if (string.IsNullOrEmpty(@string))
            {
                throw new ArgumentException("Argument null or empty");
            }

            if (@string.Length > 1)
            {
                throw new ArgumentException("Argument length greater than one");
            }

            return (T)Enum.ToObject(typeof(T), @string[0]);
        }
    }

}
