/*
 * Builds and parses description codes, where a code lists portion types as integers joined by
 * PointDelimiter. The constructor parses a code into PortionEntityView items ordered by Position.
 * Description then joins those portions' values with ": " in the same order. The preset layouts in
 * SettedDescriptionOptions become codes through CreateDescriptionCode(option), and
 * CreateDisplayDescription can add a suffix after " - ".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using renlaVio.CYTEREL.Addin.Mapper;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.Models
{
    /// <summary>
    /// Holds one description code and its parsed portions; both are set only in the constructor.
    /// </summary>
    public class DescriptionEntityView
    {
        /// <summary>
        /// Preset portion layouts for each option. ParentGrouAndNativeName puts the parent group name before the
        /// native name.
        /// </summary>
        public static readonly Dictionary<DescriptionOption, IList<PortionEntityView>> SettedDescriptionOptions =
            new Dictionary
                <DescriptionOption, IList
                    <PortionEntityView>>
            {
                {
                    DescriptionOption.NativeName,
                    new List<PortionEntityView>
                    {
                        new PortionEntityView
                        {
                            PortionType = DescriptionPortionType.NativeObjectName,
                            Position = 0
                        }
                    }
                },
                {
                    DescriptionOption.ParentGrouName,
                    new List<PortionEntityView>
                    {
                        new PortionEntityView
                        {
                            PortionType = DescriptionPortionType.FirstTreeLevel,
                            Position = 0
                        }
                    }
                },
                {
                    DescriptionOption.ParentGrouAndNativeName,
                    new List<PortionEntityView>
                    {
                        new PortionEntityView
                        {
                            // These positions decide the order both in the generated code and in
                            // the joined text, so this layout reads parent group first, as "Group:
                            // Name".
                            PortionType = DescriptionPortionType.FirstTreeLevel,
                            Position = 0
                        },
                        new PortionEntityView
                        {
                            PortionType = DescriptionPortionType.NativeObjectName,
                            Position = 1
                        }
                    }
                },
                {
                    DescriptionOption.CustomDescription,
                    new List<PortionEntityView>
                    {
                        new PortionEntityView
                        {
                            PortionType = DescriptionPortionType.CustomUserDescription,
                            Position = 0
                        }
                    }
                }
            };

        /// <summary>
        /// CreatePortions runs before DescriptionCode is stored, so a null or unparsable code
        /// throws out of the constructor and no view is built.
        /// </summary>
        public DescriptionEntityView(string descriptionCode)
        {
            DescriptionPortions = CreatePortions(descriptionCode);
            DescriptionCode = descriptionCode;
        }

        public string DescriptionCode { get; private set; }
        public IList<PortionEntityView> DescriptionPortions { get; private set; }

        public string Description
        {
            get
            {
                // Recomputed on every read from the current portions. CreatePortions sets only
                // PortionType and Position, so the text depends on each portion's Value being
                // filled in afterwards.
                return CreateDescription(DescriptionPortions);
            }
        }

        /// <summary>
        /// Example: a Description of "Group: Wall" with appendedStr "A" gives "Group: Wall - A". A
        /// null or empty appendedStr returns Description unchanged.
        /// </summary>
        public static string CreateDisplayDescription(DescriptionEntityView descriptionEntity, string appendedStr)
        {
            var displayDescription = descriptionEntity.Description;
            if (!string.IsNullOrEmpty(appendedStr))
            {
                displayDescription = string.Format("{0} - {1}", displayDescription, appendedStr);
            }
            return displayDescription;
        }

        public static string CreateDescriptionCode(IList<PortionEntityView> portions)
        {
            if (portions == null || !portions.Any()) return string.Empty;
            // The code is the portion types as integers, joined by PointDelimiter in Position
            // order. CreatePortions parses it back.
            return string.Join(AppConstants.PointDelimiter,
                portions.OrderBy(x => x.Position).Select(x => (int)x.PortionType));
        }

        /// <summary>
        /// Looks up the preset layout, which throws KeyNotFoundException for an option with no
        /// entry. ParentGrouAndNativeName yields the FirstTreeLevel number, the delimiter, then the
        /// NativeObjectName number.
        /// </summary>
        public static string CreateDescriptionCode(DescriptionOption option)
        {
            return CreateDescriptionCode(SettedDescriptionOptions[option]);
        }

        public static string CreateDescription(IList<PortionEntityView> portions)
        {
            // A null or empty list gives an empty string rather than throwing.
            if (portions == null || !portions.Any()) return string.Empty;
            return string.Join(": ", portions.OrderBy(x => x.Position).Select(x => x.Value));
        }

        public static IList<PortionEntityView> CreatePortions(string descriptionCode)
        {
            // Single() requires PointDelimiter to be exactly one character. An empty part or text
            // that is neither a number nor a member name makes Enum.Parse throw. A null code
            // throws.
            var portionTypeList =
                descriptionCode.Split(AppConstants.PointDelimiter.Single())
                    .Select(x => (DescriptionPortionType)Enum.Parse(typeof(DescriptionPortionType), x))
                    .ToList();
            // Position comes from IndexOf, which finds the first match, so a type listed twice
            // shares its first position: types A, B, A get positions 0, 1, 0.
            return portionTypeList.Select(x => new PortionEntityView
            {
                PortionType = x,
                Position = portionTypeList.IndexOf(x)
            }).ToList();
        }
    }
}
