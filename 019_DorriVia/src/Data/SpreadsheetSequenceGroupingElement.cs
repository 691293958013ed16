#region Imports

using Sage;
using DorriVia.Resources;
using Sage.Linq;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Globalization;

#endregion

namespace DorriVia.Data
{
    /// <summary>
    /// Represents a grouping element for a spreadsheet sequence grouping.
    /// </summary>
    public sealed class SpreadsheetSequenceGroupingElement : IComparable, IComparable<SpreadsheetSequenceGroupingElement>, IEquatable<SpreadsheetSequenceGroupingElement>
    {
        #region Constants

        /// <summary>
        /// The maximum number of levels allowed in a spreadsheet sequence grouping.
        /// </summary>
        public const int MaximumLevels = 10;

        #endregion

        #region Static Constructor

        /// <summary>
        /// Initializes the <see cref="SpreadsheetSequenceGroupingElement" /> class.
        /// </summary>
        static SpreadsheetSequenceGroupingElement()
        {
            Alternate = new SpreadsheetSequenceGroupingElement('+', "Alternate");
            Assembly = new SpreadsheetSequenceGroupingElement('Z', "Assembly");
            CombinedAssembly = new SpreadsheetSequenceGroupingElement('$', "Combined assembly");
            GroupPhase = new SpreadsheetSequenceGroupingElement('G', "Group phase");
            JobCostPhase = new SpreadsheetSequenceGroupingElement('J', "Job cost phase");
            Location = new SpreadsheetSequenceGroupingElement('L', "Location");
            MaterialClass = new SpreadsheetSequenceGroupingElement('B', "Material class");
            Model = new SpreadsheetSequenceGroupingElement('M', "Model");
            Phase = new SpreadsheetSequenceGroupingElement('P', "Phase");
            PriceCode = new SpreadsheetSequenceGroupingElement('U', "Price code");
            Subcontractor = new SpreadsheetSequenceGroupingElement('S', "Subcontractor");
            Vendor = new SpreadsheetSequenceGroupingElement('\\', "Vendor");
            AlternateStatus = new SpreadsheetSequenceGroupingElement('*', "Alternate status");
            // Maps each WBS element's key character to its index, 0 to 39. No key may repeat one
            // of the fixed element characters above, because equality, hashing and the lookups in
            // GetElements all go by that character.
            WbsMap = new Dictionary<char, int>
            {
                { 'a', 0 }, { 'b', 1 }, { 'c', 2 }, { 'd', 3 }, { 'e', 4 }, { 'f', 5 }, { 'g', 6 }, { 'h', 7 }, { 'i', 8 }, { 'j', 9 },
                { 'k', 10 }, { 'l', 11 }, { 'm', 12 }, { 'n', 13 }, { 'o', 14 }, { 'p', 15 }, { 'r', 16 }, { 's', 17 }, { 'u', 18 }, { 'v', 19 },
                { 'w', 20 }, { 'x', 21 }, { 'y', 22 }, { '{', 23 }, { '|', 24 }, { '}', 25 }, { '~', 26 }, { '1', 27 }, { '2', 28 }, { '3', 29 },
                { '4', 30 }, { '5', 31 }, { '6', 32 }, { '7', 33 }, { '8', 34 }, { '9', 35 }, { ':', 36 }, { ';', 37 }, { '<', 38 }, { '=', 39 }
            };

            // AlternateStatus is kept out of All. This means GetElements and
            // GetElementsFromDisplayNames never return it, but it can still be passed into
            // GetElementsValidationErrors.
            All = new SpreadsheetSequenceGroupingElementCollection
            {
                Alternate,
                Assembly,
                CombinedAssembly,
                GroupPhase,
                JobCostPhase,
                Location,
                MaterialClass,
                Model,
                Phase,
                PriceCode,
                Subcontractor,
                Vendor
            };

            // GetWbsElement reads this collection by position, so position i must hold the element
            // for WBS index i. The map above lists indices 0 to 39 in that order.
            WbsElements = new SpreadsheetSequenceGroupingElementCollection();
            foreach (var wbsItem in WbsMap)
            {
                // This name is used whenever no WBS definition supplies a description.
                string displayName = WbsDefinitionEntity.GetDisplayName(wbsItem.Value);
                var element = new SpreadsheetSequenceGroupingElement(wbsItem.Key, displayName);
                WbsElements.Add(element);
                All.Add(element);
            }
            // The loop above adds to both collections, so they are marked read-only only once it
            // has finished.
            WbsElements.IsReadOnlyInternal = true;
            All.IsReadOnlyInternal = true;

            var bidCostGroupingsToFieldCost = new List<SpreadsheetSequenceGroupingElementCollection>
            {
                new SpreadsheetSequenceGroupingElementCollection { GroupPhase, Phase },
                new SpreadsheetSequenceGroupingElementCollection(),
                new SpreadsheetSequenceGroupingElementCollection { Assembly },
                new SpreadsheetSequenceGroupingElementCollection { Location, Phase },
            };
            // Each default sequence is marked read-only and the list is wrapped, so callers can
            // neither edit a shared default nor add or replace entries.
            foreach (var defaultSelection in bidCostGroupingsToFieldCost)
            {
                defaultSelection.IsReadOnlyInternal = true;
            }
            Defaults = new ReadOnlyCollection<SpreadsheetSequenceGroupingElementCollection>(bidCostGroupingsToFieldCost);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SpreadsheetSequenceGroupingElement"/> class.
        /// </summary>
        /// <param name="value">The value of the grouping element.</param>
        /// <param name="defaultName">The element's default name.</param>
        private SpreadsheetSequenceGroupingElement(char value, string defaultName)
        {
            this.Value = value;
            // A null name is stored as empty, so ToString and GetDisplayName never return null.
            this.DefaultName = defaultName ?? string.Empty;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the collection of all grouping elements in existence.
        /// </summary>
        public static SpreadsheetSequenceGroupingElementCollection All { get; private set; }

        /// <summary>
        /// Gets the collection of default spreadsheet sequences when defining
        /// default grouping for bid costs and field costs.
        /// </summary>
        public static IList<SpreadsheetSequenceGroupingElementCollection> Defaults { get; private set; }

        /// <summary>
        /// Gets the grouping element for alternates.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Alternate { get; private set; }

        /// <summary>
        /// Gets the grouping element for alternate statuses.
        /// </summary>
        internal static SpreadsheetSequenceGroupingElement AlternateStatus { get; private set; }

        /// <summary>
        /// Gets the grouping element for assemblies.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Assembly { get; private set; }

        /// <summary>
        /// Gets the grouping element for combined assemblies.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement CombinedAssembly { get; private set; }

        /// <summary>
        /// Gets the grouping element for group phases.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement GroupPhase { get; private set; }

        /// <summary>
        /// Gets the grouping element for job cost phases.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement JobCostPhase { get; private set; }

        /// <summary>
        /// Gets the grouping element for locations.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Location { get; private set; }

        /// <summary>
        /// Gets the grouping element for material classes.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement MaterialClass { get; private set; }

        /// <summary>
        /// Gets the grouping element for models.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Model { get; private set; }

        /// <summary>
        /// Gets the grouping element for phases.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Phase { get; private set; }

        /// <summary>
        /// Gets the grouping element for price codes.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement PriceCode { get; private set; }

        /// <summary>
        /// Gets the grouping element for subcontractors.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Subcontractor { get; private set; }

        /// <summary>
        /// Gets the grouping element for vendors.
        /// </summary>
        public static SpreadsheetSequenceGroupingElement Vendor { get; private set; }

        /// <summary>
        /// Gets the default WBS grouping elements.
        /// </summary>
        /// <remarks>
        /// These are elements for the default ids and cannot be dropped or renamed. They should not be
        /// confused with elements created for WBS indices (regardless of their descriptions). WBS grouping
        /// elements can be created for indices with no descriptions.
        /// </remarks>
        public static SpreadsheetSequenceGroupingElementCollection WbsElements { get; private set; }

        /// <summary>
        /// Gets the grouping element name.
        /// </summary>
        public string DefaultName { get; private set; }

        /// <summary>
        /// Gets the grouping element's WBS index.
        /// </summary>
        public int? WbsIndex
        {
            get
            {
                int wbsIndex;
                // The fixed elements have no WBS index and return null. WBS elements return 0 to
                // 39.
                if (WbsMap.TryGetValue(Value, out wbsIndex))
                {
                    return wbsIndex;
                }
                return null;
            }
        }

        /// <summary>
        /// Gets the grouping element's value.
        /// </summary>
        internal char Value { get; private set; }

        /// <summary>
        /// Gets a mapping of grouping element values to their WBS indices.
        /// </summary>
        private static IReadOnlyDictionary<char, int> WbsMap { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a value indicating whether two <see cref="SpreadsheetSequenceGroupingElement" /> instances are equal.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> value to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> value to compare.</param>
        /// <returns>
        ///   <c>true</c> if the values of <paramref name="element1" /> and <paramref name="element2" /> are equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator ==(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            // The is-null test avoids calling this operator again. Two nulls are equal, and null
            // never equals an element.
            if (element1 is null)
            {
                return element2 is null;
            }
            return element1.Equals(element2);
        }

        /// <summary>
        /// Returns a value indicating whether two <see cref="SpreadsheetSequenceGroupingElement" /> instances are not equal.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> value to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> value to compare.</param>
        /// <returns>
        ///   <c>true</c> if the values of <paramref name="element1" /> and <paramref name="element2" /> are not equal; otherwise, <c>false</c>.
        /// </returns>
        public static bool operator !=(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            return !(element1 == element2);
        }

        /// <summary>
        /// Returns a value indicating whether a specified <see cref="SpreadsheetSequenceGroupingElement" />
        /// is greater than another specified <see cref="SpreadsheetSequenceGroupingElement" />.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <returns><c>true</c> if the value of <paramref name="element1" /> is greater than the value of
        /// <paramref name="element2" />; otherwise, <c>false</c>.</returns>
        public static bool operator >(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            // This is defined through the less-than operator with the operands swapped, so a null
            // right operand throws ArgumentNullException naming element1.
            return element2 < element1;
        }

        /// <summary>
        /// Returns a value indicating whether a specified <see cref="SpreadsheetSequenceGroupingElement" />
        /// is less than another specified <see cref="SpreadsheetSequenceGroupingElement" />.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <returns><c>true</c> if the value of <paramref name="element1" /> is less than the value of
        /// <paramref name="element2" />; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="element1" /> is <c>null</c>.
        /// </exception>
        public static bool operator <(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            if (element1 is null)
            {
                throw new ArgumentNullException("element1");
            }
            // CompareTo returns -1 for a null right operand, so any element counts as less than
            // null.
            return element1.CompareTo(element2) < 0;
        }

        /// <summary>
        /// Returns a value indicating whether a specified <see cref="SpreadsheetSequenceGroupingElement" />
        /// is greater than or equal to another specified <see cref="SpreadsheetSequenceGroupingElement" />.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <returns><c>true</c> if the value of <paramref name="element1" /> is greater than or equal to the value of
        /// <paramref name="element2" />; otherwise, <c>false</c>.</returns>
        public static bool operator >=(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            // As with the greater-than operator, a null right operand throws an exception that
            // names element1.
            return element2 <= element1;
        }

        /// <summary>
        /// Returns a value indicating whether a specified <see cref="SpreadsheetSequenceGroupingElement" />
        /// is less than or equal to another specified <see cref="SpreadsheetSequenceGroupingElement" />.
        /// </summary>
        /// <param name="element1">The first <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <param name="element2">The second <see cref="SpreadsheetSequenceGroupingElement" /> to compare.</param>
        /// <returns><c>true</c> if the value of <paramref name="element1" /> is less than or equal to the value of
        /// <paramref name="element2" />; otherwise, <c>false</c>.</returns>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="element1" /> is <c>null</c>.
        /// </exception>
        public static bool operator <=(SpreadsheetSequenceGroupingElement element1, SpreadsheetSequenceGroupingElement element2)
        {
            if (element1 is null)
            {
                throw new ArgumentNullException("element1");
            }
            return element1.CompareTo(element2) <= 0;
        }

        /// <summary>
        /// Gets a WBS element for the specified WBS index.
        /// </summary>
        /// <param name="wbsIndex">The WBS index.</param>
        /// <returns>The WBS element defined for the WBS index.</returns>
        /// <exception cref="System.ArgumentOutOfRangeException">
        /// <paramref name="wbsIndex" /> is invalid.
        /// </exception>
        public static SpreadsheetSequenceGroupingElement GetWbsElement(int wbsIndex)
        {
            // The limits match the 40 entries of WbsMap, indices 0 to 39.
            if (wbsIndex < 0 || wbsIndex > 39)
            {
                string errorMessage = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ArgumentOutOfRangeErrorMsg, "wbsIndex", 0, 39);
                throw new ArgumentOutOfRangeException("wbsIndex", wbsIndex, errorMessage);
            }
            return WbsElements[wbsIndex];
        }

        /// <summary>
        /// Removes elements from the collection that should not be displayed to the user when editing spreadsheet sequences.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="wbsDefinitions">The WBS definitions.</param>
        /// <returns>The new collection of elements.</returns>
        public static SpreadsheetSequenceGroupingElementCollection RemoveNonDisplayElements(IEnumerable<SpreadsheetSequenceGroupingElement> elements, IEnumerable<WbsDefinitionEntity> wbsDefinitions)
        {
            return RemoveNonDisplayElementsInternal(elements, wbsDefinitions, false);
        }

        /// <summary>
        /// Gets the display name.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="wbsDefinitions">The WBS definitions.</param>
        /// <returns>The display name.</returns>
        public static string GetElementsDisplayName(IEnumerable<SpreadsheetSequenceGroupingElement> elements, IEnumerable<WbsDefinitionEntity> wbsDefinitions)
        {
            // A null sequence gives an empty string rather than an exception.
            if (elements == null)
            {
                return string.Empty;
            }
            var definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);
            // Only the first MaximumLevels names are joined; for example, 12 elements give 10
            // names. Each name may come from a WBS description, but GetElementsFromDisplayNames
            // matches default names only, so such a name is reported as unknown when parsed back.
            var names = elements.Take(MaximumLevels).Select(e => e.GetDisplayName(definitionsByIndex)).ToList();
            return string.Join("/", names);
        }

        /// <summary>
        /// Gets the validation errors.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="wbsDefinitions">The WBS definitions.</param>
        /// <returns>The validation errors.</returns>
        public static Collection<string> GetElementsValidationErrors(IList<SpreadsheetSequenceGroupingElement> elements, ICollection<WbsDefinitionEntity> wbsDefinitions)
        {
            var validationErrors = new Collection<string>();
            if (elements == null || elements.Count == 0)
            {
                return validationErrors;
            }

            // Going over the level limit adds an error but does not stop the checks below, so one
            // call can report every problem.
            if (elements.Count > MaximumLevels)
            {
                string errorMessage1 = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.InvalidSpreadsheetSequenceTooManyElementsErrorMsg, MaximumLevels);
                validationErrors.Add(errorMessage1);
            }

            var definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);

            bool alternateFound = false;
            bool assemblyFound = false;
            bool phaseFound = false;
            var uniqueSet = new HashSet<SpreadsheetSequenceGroupingElement>();
            foreach (var element in elements)
            {
                // Duplicates are detected after the loop by comparing counts, and they add a
                // single error however many repeats there are. For example, Phase, Location, Phase
                // gives a set of 2 against a count of 3, which is one error.
                uniqueSet.Add(element);

                // Each of these three pairs must keep its order: AlternateStatus may not follow
                // Alternate, CombinedAssembly may not follow Assembly, and GroupPhase may not
                // follow Phase. Every later occurrence adds its own error.
                if (element == Alternate)
                {
                    alternateFound = true;
                }
                else if (alternateFound && element == AlternateStatus)
                {
                    validationErrors.Add(Strings.InvalidSpreadsheetSequenceAlternateBeforeAlternateStatusErrorMsg);
                }

                if (element == Assembly)
                {
                    assemblyFound = true;
                }
                else if (assemblyFound && element == CombinedAssembly)
                {
                    validationErrors.Add(Strings.InvalidSpreadsheetSequenceAssemblyBeforeCombinedAssemblyErrorMsg);
                }

                if (element == Phase)
                {
                    phaseFound = true;
                }
                else if (phaseFound && element == GroupPhase)
                {
                    validationErrors.Add(Strings.InvalidSpreadsheetSequencePhaseBeforeGroupPhaseErrorMsg);
                }

                // When the definitions are null, the WBS check is skipped entirely. When they are
                // empty, every WBS element fails it, and a repeated WBS element reports its error
                // once per occurrence.
                if (wbsDefinitions != null && definitionsByIndex != null)
                {
                    WbsDefinitionEntity wbsDefinition;
                    if (element.WbsIndex.HasValue
                        && (!definitionsByIndex.TryGetValue(element.WbsIndex.Value, out wbsDefinition)
                        || string.IsNullOrEmpty(wbsDefinition.Description)))
                    {
                        string errorMessage2 = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.InvalidSpreadsheetSequenceWbsIndexNotDefinedErrorMsg, element.WbsIndex.Value);
                        validationErrors.Add(errorMessage2);
                    }
                }
            }

            if (uniqueSet.Count != elements.Count)
            {
                validationErrors.Add(Strings.InvalidSpreadsheetSequenceDuplicateElementsErrorMsg);
            }

            return validationErrors;
        }

        /// <summary>
        /// Gets the grouping element's display name.
        /// </summary>
        /// <param name="wbsDefinitions">All WBS definitions for this Estimating system.</param>
        /// <returns>The element's display name.</returns>
        public string GetDisplayName(IDictionary<int, WbsDefinitionEntity> wbsDefinitions)
        {
            WbsDefinitionEntity wbsDefinition = null;
            // Falls back to DefaultName for a non-WBS element, a null dictionary, a missing index
            // or a blank description.
            if (WbsIndex.HasValue && wbsDefinitions != null && wbsDefinitions.TryGetValue(WbsIndex.Value, out wbsDefinition) && !string.IsNullOrEmpty(wbsDefinition.Description))
            {
                return wbsDefinition.Description;
            }
            return DefaultName;
        }

        /// <summary>
        /// Determines whether the specified object is equal to the current object.
        /// </summary>
        /// <param name="obj">The object to compare.</param>
        /// <returns>A value indicating whether the specified object is equal to the current object.</returns>
        public override bool Equals(object obj)
        {
            SpreadsheetSequenceGroupingElement other = obj as SpreadsheetSequenceGroupingElement;
            return other != null && this.Equals(other);
        }

        /// <summary>
        /// Returns a value indicating whether the current object equals another object.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>A value indicating whether the current object equals another object.</returns>
        public bool Equals(SpreadsheetSequenceGroupingElement other)
        {
            if (other is null)
            {
                return false;
            }
            // The cast to object makes this a reference check that does not go through the
            // overloaded equality operator.
            if ((object)this == (object)other)
            {
                return true;
            }
            // Equality rests on Value alone, and the constructor is private, so every key
            // character needs its own element. Two elements sharing a character would compare
            // equal, hash alike and merge in the sets and maps below.
            return this.Value == other.Value;
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that
        /// indicates whether the current instance precedes, follows, or occurs in the same position in the sort
        /// order as the other object.
        /// </summary>
        /// <param name="obj">An object to compare with this instance.</param>
        /// <returns>A signed number indicating the relative values of this instance and the value parameter.
        /// </returns>
        public int CompareTo(object obj)
        {
            SpreadsheetSequenceGroupingElement other = obj as SpreadsheetSequenceGroupingElement;
            if (other == null)
            {
                // Null, or an object of any other type, is treated as sorting after this instance.
                return -1;
            }
            return (this.CompareTo(other));
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that
        /// indicates whether the current instance precedes, follows, or occurs in the same position in the sort
        /// order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>A signed number indicating the relative values of this instance and the value parameter.
        /// </returns>
        public int CompareTo(SpreadsheetSequenceGroupingElement other)
        {
            if (other is null)
            {
                // A non-null element always sorts before null.
                return -1;
            }
            // Elements sort by the code of their character, not by declaration order or WBS index.
            // For example, '$' (36) comes before 'Z' (90), which comes before '\\' (92) and 'a'
            // (97). The digits used for WBS indices 27 to 35 ('1' is 49) sort before every
            // uppercase key, so WBS index 27 sorts ahead of Assembly and ahead of WBS index 0.
            return this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>A 32-bit signed integer that is the hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // The character code serves as the hash, which stays consistent with equality by
            // Value.
            return Value;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return DefaultName;
        }

        /// <summary>
        /// Removes elements from the collection that should not be displayed to the user when editing spreadsheet sequences.
        /// </summary>
        /// <param name="elements">The elements.</param>
        /// <param name="wbsDefinitions">The WBS definitions.</param>
        /// <param name="jobCostSystemConfigured">A value indicating whether the job cost system is configured.</param>
        /// <returns>The new collection of elements.</returns>
        internal static SpreadsheetSequenceGroupingElementCollection RemoveNonDisplayElementsInternal(IEnumerable<SpreadsheetSequenceGroupingElement> elements, IEnumerable<WbsDefinitionEntity> wbsDefinitions, bool jobCostSystemConfigured)
        {
            if (elements == null)
            {
                return new SpreadsheetSequenceGroupingElementCollection();
            }

            // The set drops duplicate elements. The result follows the set's enumeration order,
            // which is not guaranteed to match the input order.
            var filteredResults = new HashSet<SpreadsheetSequenceGroupingElement>(elements);
            if (!jobCostSystemConfigured)
            {
                // RemoveNonDisplayElements always passes false, so the public method always
                // removes JobCostPhase.
                filteredResults.Remove(JobCostPhase);
            }

            // When the definitions are null, all WBS elements stay. When they are empty, all 40
            // are removed, because only indices with a non-empty description are kept.
            if (wbsDefinitions != null)
            {
                var definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);

                foreach (var wbsElement in WbsElements)
                {
                    WbsDefinitionEntity wbsDefinition;
                    // Every member of WbsElements has an index, so GetValueOrDefault never falls
                    // back to 0 here.
                    if (!definitionsByIndex.TryGetValue(wbsElement.WbsIndex.GetValueOrDefault(), out wbsDefinition) ||
                        string.IsNullOrEmpty(wbsDefinition.Description))
                    {
                        filteredResults.Remove(wbsElement);
                    }
                }
            }

            var results = new SpreadsheetSequenceGroupingElementCollection();
            results.AddRange(filteredResults);
            return results;
        }

        /// <summary>
        /// Converts a string where each character is a valid grouping element value into a read-only collection of
        /// grouping elements.
        /// </summary>
        /// <param name="values">The string-representation of values.</param>
        /// <returns>A collection of grouping elements represented by <paramref name="values"/>.</returns>
        internal static SpreadsheetSequenceGroupingElementCollection GetElements(string values)
        {
            if (string.IsNullOrEmpty(values))
            {
                return new SpreadsheetSequenceGroupingElementCollection();
            }

            var results = new SpreadsheetSequenceGroupingElementCollection();
            // Characters that match no element in All are skipped without error. Repeated
            // characters are kept, in input order. For example, "PZ?" gives Phase then Assembly,
            // and '*' is always skipped.
            var elementMap = All.ToDictionarySetCapacity(e => e.Value);
            foreach (var value in values)
            {
                SpreadsheetSequenceGroupingElement element;
                if (elementMap.TryGetValue(value, out element))
                {
                    results.Add(element);
                }
            }
            return results;
        }

        /// <summary>
        /// Gets a dictionary of WBS definitions by their WBS indices.
        /// </summary>
        /// <param name="wbsDefinitions">The WBS definitions.</param>
        /// <returns>A dictionary of <paramref name="wbsDefinitions"/> by their WBS indices.</returns>
        internal static IDictionary<int, WbsDefinitionEntity> GetWbsDefinitionsByIndex(IEnumerable<WbsDefinitionEntity> wbsDefinitions)
        {
            if (wbsDefinitions == null)
            {
                return new Dictionary<int, WbsDefinitionEntity>();
            }
            // Definitions with an empty description are dropped before keying. This is why a
            // missing entry and a blank description are treated alike by the callers.
            return wbsDefinitions.Where(w => !string.IsNullOrEmpty(w.Description)).ToDictionarySetCapacity(w => w.WbsIndex);
        }

        /// <summary>
        /// Gets a collection of grouping elements that correspond to the specified element names.
        /// </summary>
        /// <param name="displayNames">
        /// A string of element names separated by forward slashes.
        /// </param>
        /// <param name="elements">
        /// A collection of grouping elements that correspond to the elements specified in
        /// <paramref name="displayNames" />.
        /// </param>
        /// <param name="unknownElementNames">
        /// An enumerable collection of element names that were unrecognized.
        /// </param>
        internal static void GetElementsFromDisplayNames(string displayNames, out SpreadsheetSequenceGroupingElementCollection elements, out IList<string> unknownElementNames)
        {
            // A null or empty string yields one empty name, which is looked up like any other
            // name.
            var elementNames = (displayNames ?? string.Empty).Split('/');
            
            // The capacity is preset to the number of names, since each name adds at most one
            // element.
            elements = new SpreadsheetSequenceGroupingElementCollection
            {
                Capacity = elementNames.Length
            };
            unknownElementNames = new List<string>();
            if (elementNames.Length == 0)
            {
                return;
            }

            // Matching ignores case and spaces. For example, "job cost phase", "JobCostPhase" and
            // "JOBCOST PHASE" all find JobCostPhase.
            var groupingElementsByName = new Dictionary<string, SpreadsheetSequenceGroupingElement>(SpreadsheetSequenceGroupingElement.All.Count, StringComparer.OrdinalIgnoreCase);
            foreach (var item in SpreadsheetSequenceGroupingElement.All)
            {
                var name = StringHelper.Replace(item.DefaultName, " ", string.Empty);
                // Add throws if two default names reduce to the same key once spaces are removed
                // and case is ignored.
                groupingElementsByName.Add(name, item);
            }

            foreach (var elementName in elementNames)
            {
                // Only the space character is removed. Tabs and other whitespace stay part of the
                // name.
                var name = StringHelper.Replace(elementName, " ", string.Empty);

                SpreadsheetSequenceGroupingElement element;
                if (groupingElementsByName.TryGetValue(name, out element))
                {
                    elements.Add(element);
                }
                else
                {
                    // Unknown names are reported with their original spelling, spaces included.
                    unknownElementNames.Add(elementName);
                }
            }
        }

        #endregion
    }
}
