using Sage;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Sage.Linq;

namespace DorriVia.Data
{
    #region Structures

    /// <summary>
    /// Represents an element of a standard database item sequence. Each element can appear
    /// either by itself or as the first element of a grouping. Elements are explicitly
    /// identified as groupings using their string/character representation. (A set of
    /// standard database item sequence elements are often represented by a single
    /// string/character instance, with parenthesis indicating groupings.)
    /// </summary>
    public sealed class StandardDBItemSequenceGroupingElement : IComparable, IComparable<StandardDBItemSequenceGroupingElement>, IEquatable<StandardDBItemSequenceGroupingElement>
    {
        #region Methods

        /// <summary>
        /// Determines whether two StandardDBItemSequenceGroupingElement objects are equal.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the elements are equal, <c>false</c> otherwise.</returns>
        public static bool operator ==(StandardDBItemSequenceGroupingElement? element1, StandardDBItemSequenceGroupingElement? element2)
        {
            // Two nulls are equal; a null and a non-null are not.
            if (element1 is null)
            {
                return element2 is null;
            }

            return element1.Equals(element2);
        }

        /// <summary>
        /// Determines whether two StandardDBItemSequenceGroupingElement objects are not equal.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the elements are not equal, <c>false</c> otherwise.</returns>
        public static bool operator !=(StandardDBItemSequenceGroupingElement? element1, StandardDBItemSequenceGroupingElement? element2)
        {
            return !(element1 == element2);
        }

        /// <summary>
        /// Determines whether one StandardDBItemSequenceGroupingElement object is greater
        /// than another.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the first element is greater than the second element, <c>false</c> otherwise.</returns>
        public static bool operator >(StandardDBItemSequenceGroupingElement element1, StandardDBItemSequenceGroupingElement element2)
        {
            // Operands are swapped, so this throws when element2 is null rather than element1.
            return element2 < element1;
        }

        /// <summary>
        /// Determines whether one StandardDBItemSequenceGroupingElement object is less than
        /// another.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the first element is less than the second element, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if <paramref name="element1" /> is null.</exception>
        public static bool operator <(StandardDBItemSequenceGroupingElement element1, StandardDBItemSequenceGroupingElement element2)
        {
            if (element1 is null)
            {
                throw new ArgumentNullException(nameof(element1));
            }

            return element1.CompareTo(element2) < 0;
        }

        /// <summary>
        /// Determines whether one StandardDBItemSequenceGroupingElement object is greater
        /// than or equal to another.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the first element is greater than or equal to the second element, <c>false</c> otherwise.</returns>
        public static bool operator >=(StandardDBItemSequenceGroupingElement element1, StandardDBItemSequenceGroupingElement element2)
        {
            // Operands are swapped, so this throws when element2 is null rather than element1.
            return element2 <= element1;
        }

        /// <summary>
        /// Determines whether one StandardDBItemSequenceGroupingElement object is less than
        /// or equal to another.
        /// </summary>
        /// <param name="element1">The first element.</param>
        /// <param name="element2">The second element to compare to the first element.</param>
        /// <returns><c>true</c> if the first element is less than or equal to the second element, <c>false</c> otherwise.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if <paramref name="element1" /> is null.</exception>
        public static bool operator <=(StandardDBItemSequenceGroupingElement element1, StandardDBItemSequenceGroupingElement element2)
        {
            if (element1 is null)
            {
                throw new ArgumentNullException(nameof(element1));
            }

            return element1.CompareTo(element2) <= 0;
        }

        /// <summary>
        /// Gets a StandardDBItemSequenceGroupingElement for a WBS element with a particular
        /// index.
        /// </summary>
        /// <param name="wbsIndex">The index of a WBS element between 0 and 39, inclusive.</param>
        /// <returns>A StandardDBItemSequenceGroupingElement for a WBS element with the index <paramref name="wbsIndex" />.</returns>
        public static StandardDBItemSequenceGroupingElement GetWbsElement(int wbsIndex)
        {
            const int MaximumIndex = 39;

            // The upper bound matches the 40 entries of the WBS map.
            if (wbsIndex is < 0 or > MaximumIndex)
            {
                string message = string.Format(CultureInfo.CurrentCulture, Resources.Strings.ArgumentOutOfRangeErrorMsg, nameof(wbsIndex), 0, MaximumIndex);
                throw new ArgumentOutOfRangeException(nameof(wbsIndex), wbsIndex, message);
            }

            // Position i of WbsElements is tier i only because the loop in the static constructor
            // adds entries in map order and the map is filled in index order with no removals;
            // reordering the map initializer breaks this lookup.
            return WbsElements[wbsIndex];
        }

        /// <summary>
        /// Returns a new standard database item sequence grouping element collection from a
        /// provided standard database item element sequence grouping element collection, only
        /// including the elements that are available for display in the user interface.
        /// </summary>
        /// <param name="elements">A collection of standard database item sequence grouping elements.</param>
        /// <param name="wbsDefinitions">
        /// A collection of WBS tier definitions. The WBS tier definitions may come from either
        /// the Material WBS or the Labor WBS (which are the same right now, but will not be in
        /// the future) or, if Schema contains a DocumentType column for the WBS tiers
        /// themselves, the Labor&#160;&amp;&#160;Material WBS (which is currently used for
        /// both Labor and Material WBS items).
        /// </param>
        /// <returns>
        /// A new standard database item sequence grouping element collection from the
        /// provided standard database item element sequence grouping element collection
        /// <paramref name="elements" /> only including the elements that are available for
        /// display in the user interface.
        /// </returns>
        public static StandardDBItemSequenceGroupingElementCollection RemoveNonDisplayElements(IEnumerable<StandardDBItemSequenceGroupingElement> elements, IEnumerable<WbsDefinitionEntity> wbsDefinitions)
        {
            // The job cost system is always treated as not configured here, so JobCostPhase is
            // always removed.
            return RemoveNonDisplayElementsInternal(elements, wbsDefinitions, false);
        }

        /// <summary>
        /// Converts a standard database item sequence grouping element collection to a human-readable string.
        /// </summary>
        /// <param name="elements">A collection of standard database item sequence grouping elements.</param>
        /// <param name="wbsDefinitions">
        /// A collection of WBS tier definitions. The WBS tier definitions may come from either
        /// the Material WBS or the Labor WBS (which are the same right now, but will not be in
        /// the future) or, if Schema contains a DocumentType column for the WBS tiers
        /// themselves, the Labor&#160;&amp;&#160;Material WBS (which is currently used for
        /// both Labor and Material WBS items).
        /// </param>
        /// <returns>A human-readable string representing the standard database item sequence grouping element collection <paramref name="elements" />.</returns>
        public static string GetElementsDisplayName(IEnumerable<StandardDBItemSequenceGroupingElement>? elements, IEnumerable<WbsDefinitionEntity>? wbsDefinitions)
        {
            if (elements is null)
            {
                return string.Empty;
            }

            IDictionary<int, WbsDefinitionEntity> definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);
            // Only the first MaximumLevels elements are shown. For example five elements give four
            // names, such as "Group phase/Phase/Material class/Price code".
            List<string> displayNames = elements.Take(MaximumLevels).Select((e) => e.GetDisplayName(definitionsByIndex)).ToList();
            return string.Join("/", displayNames);
        }

        /// <summary>
        /// Validates a standard database item element sequence grouping element list and
        /// returns a collection of any errors in the list.
        /// </summary>
        /// <param name="elements">A list of standard database item sequence grouping elements.</param>
        /// <param name="wbsDefinitions">
        /// A collection of WBS tier definitions. The WBS tier definitions may come from either
        /// the Material WBS or the Labor WBS (which are the same right now, but will not be in
        /// the future) or, if Schema contains a DocumentType column for the WBS tiers
        /// themselves, the Labor&#160;&amp;&#160;Material WBS (which is currently used for
        /// both Labor and Material WBS items).
        /// </param>
        /// <returns>
        /// A collection of descriptions of any errors in <paramref name="elements" />, or an empty collection if the list is not in error.
        /// </returns>
        public static Collection<string> GetElementsValidationErrors(IList<StandardDBItemSequenceGroupingElement>? elements, ICollection<WbsDefinitionEntity>? wbsDefinitions)
        {
            Collection<string> validationErrors = new();
            // A null or empty list returns immediately with this single error.
            if (elements is null || elements.Count == 0)
            {
                validationErrors.Add(Resources.Strings.InvalidStandardDBItemSequenceTooFewElementsErrorMsg);
                return validationErrors;
            }

            // Too many elements does not stop validation; the remaining checks still run and may
            // add further errors.
            if (elements.Count > MaximumLevels)
            {
                string error = string.Format(CultureInfo.CurrentCulture, Resources.Strings.InvalidStandardDBItemSequenceTooManyElementsErrorMsg, MaximumLevels);
                validationErrors.Add(error);
            }

            IDictionary<int, WbsDefinitionEntity> definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);
            bool itemDescription = false;
            bool phaseUsed = false;
            HashSet<StandardDBItemSequenceGroupingElement> uniqueElements = new();
            foreach (StandardDBItemSequenceGroupingElement element in elements)
            {
                uniqueElements.Add(element);

                if (element == ItemDescription)
                {
                    itemDescription = true;
                }
                else if (element == Phase)
                {
                    phaseUsed = true;
                }
                else if (phaseUsed && element == GroupPhase)
                {
                    validationErrors.Add(Resources.Strings.InvalidStandardDBItemSequencePhaseBeforeGroupPhaseErrorMsg);
                }

                WbsDefinitionEntity? wbsDefinition = null;
                // With no definitions supplied, WBS elements are not checked against tiers at all,
                // neither for being defined nor for being takeoff tiers.
                if (wbsDefinitions is not null && definitionsByIndex is not null)
                {
                    if (element.WbsIndex.HasValue)
                    {
                        if (!definitionsByIndex.TryGetValue(element.WbsIndex.Value, out wbsDefinition) || string.IsNullOrEmpty(wbsDefinition.Description))
                        {
                            string error = string.Format(CultureInfo.CurrentCulture, Resources.Strings.InvalidStandardDBItemSequenceWbsIndexNotDefinedErrorMsg, element.WbsIndex.Value);
                            validationErrors.Add(error);
                        }
                    }
                }

                // wbsDefinition is only set when the tier lookup above succeeded, so this check
                // never fires for non-WBS elements or when definitions were not supplied.
                if (wbsDefinition is not null && wbsDefinition.WbsType == WbsType.Takeoff)
                {
                    string error = string.Format(CultureInfo.CurrentCulture, Resources.Strings.InvalidStandardDBItemSequenceWbsTakeoffTypeErrorMsg, element.WbsIndex);
                    validationErrors.Add(error);
                }
            }

            // Duplicates are found by comparing the set size to the list size, so one error is
            // reported no matter how many repeats there are.
            if (uniqueElements.Count != elements.Count)
            {
                validationErrors.Add(Resources.Strings.InvalidStandardDBItemSequenceDuplicateElementsErrorMsg);
            }

            // ItemDescription must be the only distinct element; repeats of ItemDescription alone
            // trigger the duplicate error instead.
            if (itemDescription && (uniqueElements.Count > 1))
            {
                validationErrors.Add(Resources.Strings.InvalidStandardDBItemSequenceItemDescriptionNotAloneErrorMsg);
            }

            return validationErrors;
        }

        /// <summary>
        /// Gets the display name for this instance.
        /// </summary>
        /// <param name="wbsDefinitions">
        /// A collection of WBS tier definitions. The WBS tier definitions may come from either
        /// the Material WBS or the Labor WBS (which are the same right now, but will not be in
        /// the future) or, if Schema contains a DocumentType column for the WBS tiers
        /// themselves, the Labor&#160;&amp;&#160;Material WBS (which is currently used for
        /// both Labor and Material WBS items).
        /// </param>
        /// <returns>The display name for this instance.</returns>
        public string GetDisplayName(IDictionary<int, WbsDefinitionEntity>? wbsDefinitions)
        {
            string? displayName = null;
            // A described tier shows its description; every other case, including non-WBS elements
            // and missing definitions, falls back to the default name.
            if (WbsIndex.HasValue && (wbsDefinitions is not null) && wbsDefinitions.TryGetValue(WbsIndex.Value, out WbsDefinitionEntity? wbsDefinition) && !string.IsNullOrEmpty(wbsDefinition.Description))
            {
                displayName = wbsDefinition.Description;
            }

            if (string.IsNullOrEmpty(displayName))
            {
                displayName = DefaultName;
            }

            return displayName;
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with this instance.</param>
        /// <returns><c>true</c> if the specified object is equal to this instance; otherwise, <c>false</c>.</returns>
        public override bool Equals(object? obj)
        {
            return (obj is StandardDBItemSequenceGroupingElement other) && this.Equals(other);
        }

        /// <summary>
        /// Determines whether this instance is equal to another StandardDBItemSequenceGroupingElement object.
        /// </summary>
        /// <param name="other">A StandardDBItemSequenceGroupingElement object to compare to this instance.</param>
        /// <returns><c>true</c> if this instance is equal to another StandardDBItemSequenceGroupingElement object; otherwise, <c>false</c>.</returns>
        public bool Equals(StandardDBItemSequenceGroupingElement? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return this.Value == other.Value;
        }

        /// <summary>
        /// Returns an integer value whose sign indicates the relational order of this instance to an object.
        /// </summary>
        /// <param name="obj">The other object.</param>
        /// <returns>Less than 0, if this instance precedes <paramref name="obj" /> in the sort order; 0, if this instance is in the same position in the sort order as <paramref name="obj" />; or greater than 0, if this instance follows <paramref name="obj" />.</returns>
        public int CompareTo(object? obj)
        {
            if (obj is not StandardDBItemSequenceGroupingElement other)
            {
                // Any object that is not an element, including null, sorts after this instance.
                return -1;
            }

            return CompareTo(other);
        }

        /// <summary>
        /// Returns an integer value whose sign indicates the relational order of this instance to another StandardDBItemSequenceGroupingElement object.
        /// </summary>
        /// <param name="other">The other object.</param>
        /// <returns>Less than 0, if this instance precedes <paramref name="other" /> in the sort order; 0, if this instance is in the same position in the sort order as <paramref name="other" />; or greater than 0, if this instance follows <paramref name="other" />.</returns>
        public int CompareTo(StandardDBItemSequenceGroupingElement? other)
        {
            // A null other sorts after this instance.
            if (other is null)
            {
                return -1;
            }

            // Ordering is by raw character code, not by tier index or name. For example '1' (tier
            // 27) sorts before 'B' (material class), which sorts before 'a' (tier 0).
            return this.Value.CompareTo(other.Value);
        }

        /// <summary>
        /// Returns the hash code for this instance.
        /// </summary>
        /// <returns>The 32-bit signed integer hash code for this instance.</returns>
        public override int GetHashCode()
        {
            // Hash is the character code, consistent with Equals comparing Value only.
            return this.Value;
        }

        /// <summary>
        /// Returns a string representation of this instance.
        /// </summary>
        /// <returns>A string representation of this instance.</returns>
        public override string ToString()
        {
            return this.DefaultName;
        }
        #endregion

        #region Internal Methods
        internal static StandardDBItemSequenceGroupingElementCollection RemoveNonDisplayElementsInternal(IEnumerable<StandardDBItemSequenceGroupingElement>? elements, IEnumerable<WbsDefinitionEntity>? wbsDefinitions, bool jobCostSystemConfigured)
        {
            if (elements is null)
            {
                return new StandardDBItemSequenceGroupingElementCollection();
            }

            // Converting to a set collapses duplicate elements to one.
            HashSet<StandardDBItemSequenceGroupingElement> displayElements = elements.ToHashSet();
            if (!jobCostSystemConfigured)
            {
                displayElements.Remove(JobCostPhase);
            }

            // With no definitions supplied, WBS elements are all kept; with definitions, a tier is
            // dropped unless it has a non-empty description and is not a takeoff tier.
            if (wbsDefinitions is not null)
            {
                IDictionary<int, WbsDefinitionEntity> definitionsByIndex = GetWbsDefinitionsByIndex(wbsDefinitions);
                foreach (StandardDBItemSequenceGroupingElement wbsElement in WbsElements)
                {
                    // Every entry of WbsElements has an index, so GetValueOrDefault never falls
                    // back to 0 here.
                    if (!definitionsByIndex.TryGetValue(wbsElement.WbsIndex.GetValueOrDefault(), out WbsDefinitionEntity? wbsDefinition) || string.IsNullOrEmpty(wbsDefinition.Description) || (wbsDefinition.WbsType == WbsType.Takeoff))
                    {
                        displayElements.Remove(wbsElement);
                    }
                }
            }

            StandardDBItemSequenceGroupingElementCollection collection = new();
            collection.AddRange(displayElements);
            return collection;
        }

        internal static bool IsWbs(char sequence)
        {
            return WbsMap.ContainsKey(sequence);
        }
        #endregion

        #region Private Methods
        static StandardDBItemSequenceGroupingElement()
        {
            // The named elements must be assigned before All and the defaults are built, or those
            // collections would hold nulls.
            GroupPhase = new StandardDBItemSequenceGroupingElement('G', "[GroupPhase]", "Group phase");
            ItemDescription = new StandardDBItemSequenceGroupingElement('E', "[Description]", "Item description");
            JobCostPhase = new StandardDBItemSequenceGroupingElement('J', "[CombinedJcCostCode]", "Job cost phase");
            MaterialClass = new StandardDBItemSequenceGroupingElement('B', "[BomClass]", "Material class");
            Phase = new StandardDBItemSequenceGroupingElement('P', "[PhaseCode]", "Phase");
            PriceCode = new StandardDBItemSequenceGroupingElement('U', "[PriceUpdateCode]", "Price code");

            // Keys must stay distinct from the six uppercase letters above; comparison is
            // case-sensitive, so 'e' here and 'E' for ItemDescription are different elements. The
            // keys are not a contiguous character run, so a tier index cannot be computed from the
            // character arithmetically; this map is the only source.
            WbsMap = new Dictionary<char, int>()
            {
                { 'a', 0 }, { 'b', 1 }, { 'c', 2 }, { 'd', 3 }, { 'e', 4 },
                { 'f', 5 }, { 'g', 6 }, { 'h', 7 }, { 'i', 8 }, { 'j', 9 },
                { 'k', 10 }, { 'l', 11 }, { 'm', 12 }, { 'n', 13 }, { 'o', 14 },
                { 'p', 15 }, { 'r', 16 }, { 's', 17 }, { 'u', 18 }, { 'v', 19 },
                { 'w', 20 }, { 'x', 21 }, { 'y', 22 }, { '{', 23 }, { '|', 24 },
                { '}', 25 }, { '~', 26 }, { '1', 27 }, { '2', 28 }, { '3', 29 },
                { '4', 30 }, { '5', 31 }, { '6', 32 }, { '7', 33 }, { '8', 34 },
                { '9', 35 }, { ':', 36 }, { ';', 37 }, { '<', 38 }, { '=', 39 }
            };

            All = new StandardDBItemSequenceGroupingElementCollection()
            {
                GroupPhase,
                ItemDescription,
                JobCostPhase,
                MaterialClass,
                Phase,
                PriceCode
            };
            WbsElements = new StandardDBItemSequenceGroupingElementCollection();

            // Each WBS element is appended to All after the six named elements, so All holds 46
            // entries and WbsElements 40, in map order.
            foreach (KeyValuePair<char, int> wbsEntry in WbsMap)
            {
                string displayName = WbsDefinitionEntity.GetDisplayName(wbsEntry.Value);
                string columnName = WbsDefinitionEntity.GetQuotedColumnName(wbsEntry.Value);
                StandardDBItemSequenceGroupingElement wbsElement = new(wbsEntry.Key, columnName, displayName);
                WbsElements.Add(wbsElement);
                All.Add(wbsElement);
            }

            // Both collections are locked only after every element is added; setting this earlier
            // would make the adds above fail or be refused.
            WbsElements.IsReadOnlyInternal = true;
            All.IsReadOnlyInternal = true;

            // Each default sequence is locked so shared callers cannot alter it; the outer list is
            // wrapped read-only as well.
            List<StandardDBItemSequenceGroupingElementCollection> defaults = new()
            {
                new StandardDBItemSequenceGroupingElementCollection() { GroupPhase, Phase },
                new StandardDBItemSequenceGroupingElementCollection() { ItemDescription }
            };
            foreach (StandardDBItemSequenceGroupingElementCollection sequence in defaults)
            {
                sequence.IsReadOnlyInternal = true;
            }

            Defaults = new ReadOnlyCollection<StandardDBItemSequenceGroupingElementCollection>(defaults);
        }

        /// <summary>
        /// Private and called only from the static constructor, so each character value has exactly
        /// one instance and reference equality matches value equality.
        /// </summary>
        private StandardDBItemSequenceGroupingElement(char value, string columnName, string defaultName)
        {
            this.Value = value;
            this.ColumnName = columnName;
            this.DefaultName = defaultName;
        }
        #endregion

        #region Internal Utility

        /// <summary>
        /// Parses the compact one-character-per-element form. Unknown characters are skipped
        /// without error, and order and duplicates are kept, so "GP" gives GroupPhase then Phase.
        /// </summary>
        internal static StandardDBItemSequenceGroupingElementCollection GetElements(string? values)
        {
            if (string.IsNullOrEmpty(values))
            {
                return new StandardDBItemSequenceGroupingElementCollection();
            }

            StandardDBItemSequenceGroupingElementCollection elements = new();

            Dictionary<char, StandardDBItemSequenceGroupingElement> elementsByValue = All.ToDictionarySetCapacity((e) => e.Value);
            foreach (char value in values!)
            {
                if (elementsByValue.TryGetValue(value, out StandardDBItemSequenceGroupingElement? element))
                {
                    elements.Add(element);
                }
            }

            return elements;
        }

        internal static IDictionary<int, WbsDefinitionEntity> GetWbsDefinitionsByIndex(IEnumerable<WbsDefinitionEntity>? wbsDefinitions)
        {
            if (wbsDefinitions is null)
            {
                return new Dictionary<int, WbsDefinitionEntity>();
            }

            // Definitions with an empty description are left out, so lookups by callers treat an
            // undescribed tier the same as a missing one.
            return wbsDefinitions.Where((w) => !string.IsNullOrEmpty(w.Description)).ToDictionarySetCapacity((w) => w.WbsIndex);
        }

        /// <summary>
        /// Parses names joined by "/". Matching ignores case and all spaces, so "group phase" and
        /// "GroupPhase" both give GroupPhase. Only default names are matched; tier descriptions are
        /// not consulted here. Unmatched names are returned as given, spaces included.
        /// </summary>
        internal static void GetElementsFromDisplayNames(string? displayNames, out StandardDBItemSequenceGroupingElementCollection elements, out IList<string> unknownElementNames)
        {
            // A null or empty input splits to one empty name, which matches nothing and is
            // reported as unknown.
            string[] elementNames = (displayNames ?? string.Empty).Split('/');

            elements = new StandardDBItemSequenceGroupingElementCollection()
            {
                Capacity = elementNames.Length
            };
            unknownElementNames = new List<string>();

            if (elementNames.Length == 0)
            {
                return;
            }

            // Default names must stay unique after spaces are removed and case is ignored, or Add
            // throws while the table is built.
            Dictionary<string, StandardDBItemSequenceGroupingElement> elementsByDefaultName = new(All.Count, StringComparer.OrdinalIgnoreCase);
            foreach (StandardDBItemSequenceGroupingElement element in All)
            {
                string defaultName = StringHelper.Replace(element.DefaultName, " ", string.Empty);
                elementsByDefaultName.Add(defaultName, element);
            }

            foreach (string elementName in elementNames)
            {
                string trimmedElementName = StringHelper.Replace(elementName, " ", string.Empty);
                if (elementsByDefaultName.TryGetValue(trimmedElementName, out StandardDBItemSequenceGroupingElement? element))
                {
                    elements.Add(element);
                }
                else
                {
                    unknownElementNames.Add(elementName);
                }
            }
        }

        #endregion

        #region Properties

        internal char Value
        {
            get;
        }

        internal string ColumnName
        {
            get;
        }

        private static IReadOnlyDictionary<char, int> WbsMap
        {
            get;
        }

        public static StandardDBItemSequenceGroupingElementCollection All
        {
            get;
        }

        public static IList<StandardDBItemSequenceGroupingElementCollection> Defaults
        {
            get;
        }

        /// <summary>Gets a StandardDBItemSequenceGroupingElement object for the group phase grouping/inclusion element.</summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the group phase grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement GroupPhase
        {
            get;
        }

        /// <summary>
        /// Gets a StandardDBItemSequenceGroupingElement object for the item description
        /// grouping/inclusion element.
        /// </summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the item description grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement ItemDescription
        {
            get;
        }

        /// <summary>
        /// Gets a StandardDBItemSequenceGroupingElement object for the job cost phase
        /// grouping/inclusion element. Job cost phase information is not available if the
        /// system is not configured to be used with Sage 300 Construction and Real
        /// Estate&#160;-&#160;Job Cost.
        /// </summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the job cost phase grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement JobCostPhase
        {
            get;
        }

        /// <summary>Gets a StandardDBItemSequenceGroupingElement object for the material class grouping/inclusion element.</summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the material class grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement MaterialClass
        {
            get;
        }

        /// <summary>Gets a StandardDBItemSequenceGroupingElement object for the phase grouping/inclusion element.</summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the phase grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement Phase
        {
            get;
        }

        /// <summary>Gets a StandardDBItemSequenceGroupingElement object for the price code grouping/inclusion element.</summary>
        /// <value>A StandardDBItemSequenceGroupingElement object for the price code grouping/inclusion element.</value>
        public static StandardDBItemSequenceGroupingElement PriceCode
        {
            get;
        }

        public static StandardDBItemSequenceGroupingElementCollection WbsElements
        {
            get;
        }

        /// <summary>Gets the default name for this instance.</summary>
        /// <value>The default name for this instance.</value>
        public string DefaultName
        {
            get;
        }

        /// <summary>
        /// Null for the six named elements; 0 to 39 for WBS elements.
        /// </summary>
        public int? WbsIndex
        {
            get
            {
                if (WbsMap.TryGetValue(Value, out int wbsIndex))
                {
                    return wbsIndex;
                }

                return null;
            }
        }

        /// <summary>
        /// Defines the maximum number of levels of standard database item sequence elements.
        /// </summary>
        public const int MaximumLevels = 4;

        #endregion
    }
    #endregion
}
