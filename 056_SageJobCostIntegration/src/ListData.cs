using System;
using System.Globalization;
using System.Linq;

namespace Sage.JobCostIntegration
{
    /// <summary>
    /// Represents a generic data type suitable for lists.
    /// </summary>
    public class ListData
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ListData()
        {
            // The default instance has empty strings, while the two-argument constructor stores
            // what it is given, null included.
            Id = string.Empty;
            Description = string.Empty;
        }
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="id">The ID of the list item.</param>
        /// <param name="description">The description.</param>
        public ListData(string id, string description)
        {
            Id = id;
            Description = description;
        }

        /// <summary>
        /// The ID of the list item.
        /// </summary>
        public string Id
        { get; set; }
        /// <summary>
        /// The description of the list item.
        /// </summary>
        public string Description
        { get; set; }
        /// <summary>
        /// A custom value that can be attached to this class.
        /// </summary>
        public object Tag
        { get; set; }

        /// <summary>
        /// Formats data contents into a single string.
        /// </summary>
        /// <param name="id">The ID of the list item.</param>
        /// <param name="description">The description of the list item.</param>
        /// <returns></returns>
        public static string Format(string id, string description)
        {
            // Gives "id - description", so Format("01", "Labor") returns "01 - Labor". Parse
            // splits on the first " - ".
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", id, description);
        }

        /// <summary>
        /// Literally formats a specified ListData instance into a single string.
        /// </summary>
        /// <param name="listData">A ListData instance.</param>
        /// <returns>A formatted string.</returns>
        public static string Format(ListData listData)
        {
            if (listData != null)
            {
                return Format(listData.Id, listData.Description);
            }
            // A null instance formats as an empty string.
            return string.Empty;
        }

        /// <summary>
        /// Parses a formatted string into a new instance.
        /// </summary>
        /// <param name="formattedListData"></param>
        /// <returns></returns>
        public static ListData Parse(string formattedListData)
        {
            ListData result = new ListData();
            if (!string.IsNullOrEmpty(formattedListData))
            {
                // A count of 2 splits only at the first " - ", so "01 - A - B" gives Id "01" and
                // Description "A - B". An Id that contains " - " does not survive a round trip.
                string[] splitOnDash = formattedListData.Split(new string[] { " - " }, 2, StringSplitOptions.None);
                if (splitOnDash != null)
                {
                    if (splitOnDash.Length > 0)
                    {
                        // Empty parts keep the empty defaults. Text without " - " fills only Id.
                        if (!string.IsNullOrEmpty(splitOnDash[0]))
                        {
                            result.Id = splitOnDash[0].Trim();
                        }
                    }
                    if (splitOnDash.Length > 1)
                    {
                        if (!string.IsNullOrEmpty(splitOnDash[1]))
                        {
                            result.Description = splitOnDash[1].Trim();
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a formatted string of this instance.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return ListData.Format(Id, Description);
        }

        /// <summary>
        /// Determines whether the specified object is equal to this instance.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }
            // An object that is not a ListData becomes null here and compares unequal.
            return Equals(obj as ListData);
        }

        /// <summary>
        /// Determines whether the ID properties of two ListData objects are equal.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool Equals(ListData row)
        {
            if (row == null)
            {
                return false;
            }
            if (object.ReferenceEquals(this, row))
            {
                return true;
            }
            // Only Id takes part, compared case-insensitively in the current culture. Description,
            // Tag and the subclass type are ignored, so a CostCodeListData and a CategoryListData
            // with the same Id are equal. Two null Ids are equal.
            return string.Compare(Id, row.Id, true, CultureInfo.CurrentCulture) == 0;
        }

        /// <summary>
        /// Overridden.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Uses the same culture and case rules as Equals, so equal items give equal hashes. A
            // null Id hashes to 0.
            return this.Id == null ? 0 : StringComparer.CurrentCultureIgnoreCase.GetHashCode(this.Id);
        }

    }
    /// <summary>
    /// Represents a special ListData for JobCost cost codes.
    /// </summary>
    public class CostCodeListData : ListData
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public CostCodeListData() { }
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="id">The cost code.</param>
        /// <param name="description">The description.</param>
        /// <param name="unitDescription">The unit description.</param>
        public CostCodeListData(string id, string description, string unitDescription)
            : base(id, description)
        {
            // UnitDescription takes no part in equality or formatting.
            this.UnitDescription = unitDescription;
        }

        /// <summary>
        /// The unit description.
        /// </summary>
        public string UnitDescription
        { get; set; }

    }
    /// <summary>
    /// Represents a special ListData for JobCost categories.
    /// </summary>
    public class CategoryListData : ListData
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public CategoryListData() { }
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="id">The category.</param>
        /// <param name="description">The description.</param>
        public CategoryListData(string id, string description)
            : base(id, description) { }
    }
    /// <summary>
    /// Represents a special ListData for JobCost jobs.
    /// </summary>
    public class JobListData : ListData
    {
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public JobListData() { }
        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <param name="id">The job.</param>
        /// <param name="description">The description.</param>
        public JobListData(string id, string description)
            : base(id, description) { }

    }
}
