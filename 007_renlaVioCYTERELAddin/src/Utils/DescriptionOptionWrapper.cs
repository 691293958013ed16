/*
 * Pairs a DescriptionOption value with its display text from Resources and its integer value. All
 * three are computed once in the constructor, and the read-only properties only return the stored
 * fields.
 */
namespace renlaVio.CYTEREL.Addin.Utils {
    using Shared.Utils;

    /// <summary>
    /// Wrapper for <see cref="DescriptionOption"/>.
    /// </summary>
    public class DescriptionOptionWrapper {

        /// <summary>
        /// An instance of the <see cref="string"/>.
        /// </summary>
        private string itemText;

        /// <summary>
        /// An instance of the <see cref="DescriptionOption"/>.
        /// </summary>
        private DescriptionOption itemValue;

        /// <summary>
        /// An index of the item.
        /// </summary>
        private int itemIndex;

        public DescriptionOptionWrapper(DescriptionOption enumItem) {
            this.itemText = this.GetText(enumItem);
            this.itemValue = enumItem;
            // Index is the enum's underlying integer as DescriptionOption defines it, not a
            // position in any list.
            this.itemIndex = (int)enumItem;
        }

        public string Text {
            get {
                return this.itemText;
            }
        }

        public DescriptionOption Value {
            get {
                return this.itemValue;
            }
        }

        public int Index {
            get {
                return this.itemIndex;
            }
        }

        private string GetText(DescriptionOption enumItem) {
            switch (enumItem) {
                case DescriptionOption.NativeName:
                    return Resources.OptionNativeName;
                case DescriptionOption.ParentGrouName:
                    return Resources.OptionParentGrouName;
                case DescriptionOption.ParentGrouAndNativeName:
                    return Resources.OptionParentGrouAndNativeName;
                case DescriptionOption.CustomDescription:
                    return Resources.OptionCustomDescription;
                // Any other value, such as an integer cast to the enum, gets an empty Text instead
                // of an exception.
                default:
                    return string.Empty;
            }
        }
    }
}
