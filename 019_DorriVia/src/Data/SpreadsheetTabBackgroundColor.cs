using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Windows.Media;

namespace DorriVia.Data
{

    /// <summary>
    /// Represents a SpreadsheetTabBackgroundColor.
    /// </summary>
    /// <remarks>
    /// This type is immutable, and acts like an enum. You can add static
    /// properties to this type to add new SpreadsheetTabBackgroundColor. Each instance
    /// must represent a unique SpreadsheetTabBackgroundColor.
    /// </remarks>
    public sealed class SpreadsheetTabBackgroundColor : IComparable, IComparable<SpreadsheetTabBackgroundColor>, IEquatable<SpreadsheetTabBackgroundColor>
    {

        /// <summary>
        /// Both maps are filled once in the static constructor and only read afterwards; lookups
        /// that miss fall back to Default rather than failing.
        /// </summary>
        private static readonly IDictionary<RgbColor, SpreadsheetTabBackgroundColor> FromRgbMap;
        private static readonly IDictionary<string, SpreadsheetTabBackgroundColor> FromNameMap;

        /// <summary>
        /// Every palette instance must exist before All is built, and All must be complete before
        /// the maps are filled, so the order of these steps matters.
        /// </summary>
        static SpreadsheetTabBackgroundColor()
        {

            // The third argument is the display order used by CompareTo and GetHashCode; each
            // value from 0 to 15 must stay unique and match the position in All.
            Black = new SpreadsheetTabBackgroundColor("Black", RgbColor.FromRgb(0, 0, 0), 0);
            Maroon = new SpreadsheetTabBackgroundColor("Maroon", RgbColor.FromRgb(128, 0, 0), 1);
            Green = new SpreadsheetTabBackgroundColor("Green", RgbColor.FromRgb(0, 128, 0), 2);
            Olive = new SpreadsheetTabBackgroundColor("Olive", RgbColor.FromRgb(128, 128, 0), 3);
            Navy = new SpreadsheetTabBackgroundColor("Navy", RgbColor.FromRgb(0, 0, 128), 4);
            Purple = new SpreadsheetTabBackgroundColor("Purple", RgbColor.FromRgb(128, 0, 128), 5);
            Teal = new SpreadsheetTabBackgroundColor("Teal", RgbColor.FromRgb(0, 128, 128), 6);
            Gray = new SpreadsheetTabBackgroundColor("Gray", RgbColor.FromRgb(128, 128, 128), 7);
            // Silver is 240,240,240 rather than 192,192,192, so an RGB lookup for the usual silver
            // value misses and falls back to Default, which happens to be Silver as well.
            Silver = new SpreadsheetTabBackgroundColor("Silver", RgbColor.FromRgb(240, 240, 240), 8);
            Red = new SpreadsheetTabBackgroundColor("Red", RgbColor.FromRgb(255, 0, 0), 9);
            Lime = new SpreadsheetTabBackgroundColor("Lime", RgbColor.FromRgb(0, 255, 0), 10);
            Yellow = new SpreadsheetTabBackgroundColor("Yellow", RgbColor.FromRgb(255, 255, 0), 11);
            Blue = new SpreadsheetTabBackgroundColor("Blue", RgbColor.FromRgb(0, 0, 255), 12);
            Fuchsia = new SpreadsheetTabBackgroundColor("Fuchsia", RgbColor.FromRgb(255, 0, 255), 13);
            Aqua = new SpreadsheetTabBackgroundColor("Aqua", RgbColor.FromRgb(0, 255, 255), 14);
            White = new SpreadsheetTabBackgroundColor("White", RgbColor.FromRgb(255, 255, 255), 15);

            // Default is the fallback for every failed lookup by name or colour, so changing it
            // changes what unknown input resolves to.
            Default = Silver;

            // The initializer calls Add while the collection is still writable; the read-only flag
            // is set only after all sixteen entries are in.
            All = new SpreadsheetTabBackgroundColorCollection
            {
                Black, Maroon, Green, Olive, Navy, Purple, Teal, Gray,
                Silver, Red, Lime, Yellow, Blue, Fuchsia, Aqua, White
            };

            // From here on any Add, Remove or Clear on All throws NotSupportedException, because
            // OnCollectionChanged refuses every change while the flag is set.
            All.IsReadOnlyInternal = true;

            // Dictionary.Add throws on duplicate keys, so two palette entries with the same RGB
            // value or the same name differing only in case would make the type initializer fail.
            Dictionary<RgbColor, SpreadsheetTabBackgroundColor> rgbMap = new(All.Count);
            // Names match without regard to case, so "navy", "NAVY" and "Navy" all resolve to
            // Navy.
            Dictionary<string, SpreadsheetTabBackgroundColor> nameMap = new(All.Count, StringComparer.OrdinalIgnoreCase);

            foreach (SpreadsheetTabBackgroundColor item in All)
            {
                rgbMap.Add(item.RgbColor, item);
                nameMap.Add(item.Name, item);
            }

            FromRgbMap = rgbMap;
            FromNameMap = nameMap;
        }

        /// <summary>
        /// The constructor is private, so the sixteen static instances are the only values that can
        /// exist.
        /// </summary>
        private SpreadsheetTabBackgroundColor(string name, RgbColor rgbColor, int order)
        {
            Name = name;
            RgbColor = rgbColor;
            Order = order;
        }

        /// <summary>
        /// Gets a collection of all the <see cref="SpreadsheetTabBackgroundColor"/> values.
        /// </summary>
        public static SpreadsheetTabBackgroundColorCollection All { get; }

        /// <summary>
        /// Gets the default SpreadsheetTabBackgroundColor, which is <see cref="Silver"/>.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Default { get; }

        /// <summary>
        /// Gets the "Black" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Black { get; }

        /// <summary>
        /// Gets the "Maroon" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Maroon { get; }

        /// <summary>
        /// Gets the "Green" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Green { get; }

        /// <summary>
        /// Gets the "Olive" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Olive { get; }

        /// <summary>
        /// Gets the "Navy" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Navy { get; }

        /// <summary>
        /// Gets the "Purple" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Purple { get; }

        /// <summary>
        /// Gets the "Teal" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Teal { get; }

        /// <summary>
        /// Gets the "Gray" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Gray { get; }

        /// <summary>
        /// Gets the "Silver" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Silver { get; }

        /// <summary>
        /// Gets the "Red" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Red { get; }

        /// <summary>
        /// Gets the "Lime" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Lime { get; }

        /// <summary>
        /// Gets the "Yellow" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Yellow { get; }

        /// <summary>
        /// Gets the "Blue" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Blue { get; }

        /// <summary>
        /// Gets the "Fuchsia" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Fuchsia { get; }

        /// <summary>
        /// Gets the "Aqua" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor Aqua { get; }
        /// <summary>
        /// Gets the "White" SpreadsheetTabBackgroundColor.
        /// </summary>
        public static SpreadsheetTabBackgroundColor White { get; }

        /// <summary>
        /// Gets the name of the SpreadsheetTabBackgroundColor.
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// Gets the RgbColor of the SpreadsheetTabBackgroundColor.
        /// </summary>
        public RgbColor RgbColor { get; }

        /// <summary>
        /// Gets the display order of the SpreadsheetTabBackgroundColor.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "Defined with the express desire that it replace int.")]
        public int Order { get; }

        /// <summary>
        /// Compares 2 Elements for equality.
        /// </summary>
        /// <param name="element1">The Element to compare with the second Element.</param>
        /// <param name="element2">The Element to compare with the first Element.</param>
        /// <returns>true if the Elements are equal, false otherwise.</returns>
        public static bool operator ==(SpreadsheetTabBackgroundColor? element1, SpreadsheetTabBackgroundColor? element2)
        {
            //  Check for null on left side.
            if (element1 is null)
            {
                // Check for null on right side
                return element2 is null;
            }

            // element1 is known not to be null here, so Equals handles the case where element2 is
            // null.
            return element1.Equals(element2);
        }

        /// <summary>
        /// Compares 2 Elements for inequality.
        /// </summary>
        /// <param name="element1">The Element to compare with the second Element.</param>
        /// <param name="element2">The Element to compare with the first Element.</param>
        /// <returns>true if the Elements are unequal, false otherwise.</returns>
        public static bool operator !=(SpreadsheetTabBackgroundColor? element1, SpreadsheetTabBackgroundColor? element2)
        {
            // Defined through == so the two operators can never disagree, including when either
            // side is null.
            return (element1 == element2) == false;
        }

        /// <summary>
        /// Determines if an Element is greater than another.
        /// </summary>
        /// <param name="element1">The Element that might be greater than the other.</param>
        /// <param name="element2">The Element that might be less than the other.</param>
        /// <returns>true if the first Element is greater than the second, false otherwise.</returns>
        public static bool operator >(SpreadsheetTabBackgroundColor element1, SpreadsheetTabBackgroundColor element2)
        {
            // Swapping the operands means a null right-hand side reaches the null check in the
            // less-than operator and throws.
            return element2 < element1; // Uses less than operator for element1.
        }

        /// <summary>
        /// Determines if an Element is less than another.
        /// </summary>
        /// <param name="element1">The Element that might be less than the other.</param>
        /// <param name="element2">The Element that might be greater than the other.</param>
        /// <returns>true if the first Element is less than the second, false otherwise.</returns>
        public static bool operator <(SpreadsheetTabBackgroundColor? element1, SpreadsheetTabBackgroundColor? element2)
        {
            // A null left operand throws, while a null right operand does not: CompareTo returns
            // -1 for it, so x < null is true.
            if (element1 is null)
            {
                // Cannot ask if an Element is Less Than null...
                throw new ArgumentNullException(nameof(element1));
            }

            // Compares by Order, not by RGB value, so Black (0) < Maroon (1) although Maroon is
            // the brighter colour.
            return 0 > element1.CompareTo(element2);
        }

        /// <summary>
        /// Determines if an Element is greater than or equal to another.
        /// </summary>
        /// <param name="element1">The Element that might be greater than or equal to the other.</param>
        /// <param name="element2">The Element that might be less than or equal to the other.</param>
        /// <returns>true if the first Element is greater than or equal to the second, false otherwise.</returns>
        public static bool operator >=(SpreadsheetTabBackgroundColor element1, SpreadsheetTabBackgroundColor element2)
        {
            // Swapping the operands means a null right-hand side reaches the null check in the
            // less-than-or-equal operator and throws.
            return element2 <= element1; // Uses less than or equal operator for element1.
        }

        /// <summary>
        /// Determines if an Element is less than or equal to another.
        /// </summary>
        /// <param name="element1">The Element that might be less than or equal to the other.</param>
        /// <param name="element2">The Element that might be greater than or equal to the other.</param>
        /// <returns>true if the first Element is less than or equal to the second, false otherwise.</returns>
        public static bool operator <=(SpreadsheetTabBackgroundColor? element1, SpreadsheetTabBackgroundColor? element2)
        {
            // A null left operand throws; a null right operand makes CompareTo return -1, so x <=
            // null is true.
            if (element1 is null)
            {
                // Cannot ask if an Element is Less Than or Equal To null...
                throw new ArgumentNullException(nameof(element1));
            }

            // Equal Order gives 0, so an element is always less than or equal to itself.
            return 0 >= element1.CompareTo(element2);
        }

        /// <summary>
        /// Determines whether the specified object is referentially or structurally equal to this SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <param name="obj">The object to check for equality.</param>
        /// <returns>true if the specified object is equal to this SpreadsheetTabBackgroundColor, false otherwise.</returns>
        public override bool Equals(object? obj) => Equals(obj as SpreadsheetTabBackgroundColor);

        /// <summary>
        /// Determines whether the specified SpreadsheetTabBackgroundColor is referentially or structurally equal to this SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <param name="other">The SpreadsheetTabBackgroundColor to check for equality.</param>
        /// <returns>true if the specified SpreadsheetTabBackgroundColor is equal to this SpreadsheetTabBackgroundColor, false otherwise.</returns>
        public bool Equals(SpreadsheetTabBackgroundColor? other)
        {
            // A non-null instance never equals null, and this also covers Equals(object) with a
            // non-matching type, since the as cast yields null.
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Equality is decided by RgbColor alone while hashing and ordering use Order; this
            // stays consistent only while each palette colour has a unique RGB value and order.
            return RgbColor == other.RgbColor;
        }

        /// <summary>
        /// Compares the order of the current SpreadsheetTabBackgroundColor with another SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <param name="obj">The object to be compared.</param>
        /// <returns><see cref="Order"/> to compare to the other's <see cref="Order"/>.</returns>
        public int CompareTo(object? obj)
        {
            // Ensure the object is a SpreadsheetTabBackgroundColor.
            if (obj is not SpreadsheetTabBackgroundColor element)
            {
                // Default to less than to nulls and other types.
                return -1;
            }

            // Calls the typed overload, which compares by Order.
            return CompareTo(element);
        }

        /// <summary>
        /// Compares the order of the current SpreadsheetTabBackgroundColor with another SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <param name="other">The SpreadsheetTabBackgroundColor to be compared.</param>
        /// <returns><see cref="Order"/> to compare to the other's <see cref="Order"/>.</returns>
        public int CompareTo(SpreadsheetTabBackgroundColor? other)
        {
            // A null argument sorts after every instance, so nulls end up last in an ascending
            // sort.
            if (other is null)
            {
                // Default to less than to nulls.
                return -1;
            }

            // Example: Red (9) compared to Blue (12) returns a negative number, so Red sorts
            // first.
            return Order.CompareTo(other.Order);
        }

        /// <summary>
        /// Gets the hash code for the SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <returns>An Int32 containing the hash code for this Element.</returns>
        public override int GetHashCode() => Order;

        /// <summary>
        /// Gets the string representation of the SpreadsheetTabBackgroundColor.
        /// </summary>
        /// <returns>The string representation of the SpreadsheetTabBackgroundColor.</returns>
        public override string ToString() => Name;

        /// <summary>
        /// An RGB value outside the palette returns Default (Silver) and never throws.
        /// </summary>
        internal static SpreadsheetTabBackgroundColor FromRgbColor(RgbColor color)
        {
            if (!FromRgbMap.TryGetValue(color, out SpreadsheetTabBackgroundColor? value))
            {
                value = Default;
            }

            return value;
        }

        internal static SpreadsheetTabBackgroundColor FromName(string colorName)
        {
            // A null name is treated like an empty one, and surrounding spaces are removed, so "
            // Red " resolves to Red.
            colorName = (colorName ?? string.Empty).Trim();

            // A name not in the palette returns Default; use IsValidName to tell a real match
            // apart from that fallback.
            if (!FromNameMap.TryGetValue(colorName, out SpreadsheetTabBackgroundColor? value))
            {
                value = Default;
            }

            return value;
        }

        /// <summary>
        /// Uses the same trimming and case-insensitive matching as FromName, so any name that
        /// passes here resolves to its own colour there.
        /// </summary>
        internal static bool IsValidName(string colorName)
        {
            colorName = (colorName ?? string.Empty).Trim();

            return FromNameMap.ContainsKey(colorName);
        }
    }
}
