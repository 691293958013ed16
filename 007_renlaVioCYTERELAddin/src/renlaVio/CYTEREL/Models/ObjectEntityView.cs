/*
 * Tracks one model item's description state: a shared list of description views and the one
 * currently selected, which is found by matching its code. The selection changes either by option,
 * through the code built from it, or by display text. The displayed description combines the
 * selected view with AppendedDescription. Every lookup uses Single, so a code or text that matches
 * no entry, or more than one, throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using renlaVio.Shared.Utils;
using renlaVio.CYTEREL.Addin.Models;
using renlaVio.CYTEREL.Addin.Mapper;

namespace renlaVio.CYTEREL.Models
{
    public class ObjectEntityView
    {
        public ObjectEntityView(Guid guid,
                                IList<DescriptionEntityView> descriptionViewSource,
                                string descriptionCode)
        {
            this.ModelItemId = guid;
            this.descriptionViewSource = descriptionViewSource;
            // Throws if descriptionCode matches no entry or several, so construction either
            // selects exactly one view or fails.
            this.descriptionView = this.descriptionViewSource
                .Single(x => x.DescriptionCode == descriptionCode);
        }

        public Guid ModelItemId { get; private set; }
        
        public long QuantityId { get; set; }

        public long ParentId { get; set; }

        public string ParentGroupName { get; set; }

        private IList<DescriptionEntityView> descriptionViewSource;
        private DescriptionEntityView descriptionView;

        public string AppendedDescription { get; set; }

        /// <summary>
        /// Write-only: converts the option to its code and reselects the matching view, throwing if
        /// none matches.
        /// </summary>
        public DescriptionOption DescriptionOption { set {
                string setupCode = DescriptionEntityView.CreateDescriptionCode(value);
                this.descriptionView = this.descriptionViewSource
                    .Single(x => x.DescriptionCode == setupCode);
           } }

        public string CustomDescriptionValue {
            get {
                if (this.descriptionView == null) return null;
                // Returns the value of the first custom-user portion of the selected view, or null
                // when there is none.
                var customPortion = this.descriptionView.DescriptionPortions
                    .FirstOrDefault(x => x.PortionType == DescriptionPortionType.CustomUserDescription);
                if (customPortion == null) return null;
                return customPortion.Value;
            }
        } 

        public string DisplayDescription
        {
            get
            {
                return DescriptionEntityView.CreateDisplayDescription(this.descriptionView, this.AppendedDescription);
            }
            set
            {
                // Text that matches no existing Description is stored as the custom portion of the
                // custom-description entry before the lookup below selects by that text. The entry
                // belongs to the shared list, so anything holding the same list sees the change.
                if (!this.descriptionViewSource.Select(x => x.Description).Contains(value))
                {
                    var code = DescriptionEntityView.CreateDescriptionCode(DescriptionOption.CustomDescription);
                    var customDescription = 
                        this.descriptionViewSource.Single(x => x.DescriptionCode == code).DescriptionPortions.Single(x => x.PortionType == DescriptionPortionType.CustomUserDescription);
                    customDescription.Value = value;
                }
                this.descriptionView = this.descriptionViewSource.Single(x => x.Description == value);
            }
        }

        public string DescriptionCode
        {
            get
            {
                return this.descriptionView.DescriptionCode;
            }
        }
    }
}
