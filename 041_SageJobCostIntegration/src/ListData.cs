/*
 * Id-and-description pair for list entries, with an "Id - Description" text form that Format
 * writes and Parse reads back. Equality and hashing both ignore case under the current culture, so
 * entries whose Ids differ only in casing count as the same.
 */
using System;
using System.Globalization;

namespace Sage.JobCostIntegration
{
    public class ListData
    {
        public ListData()
        {
            this.Id = string.Empty;
            this.Description = string.Empty;
        }

        public ListData(string id, string description)
        {
            this.Id = id;
            this.Description = description;
        }

        public string Id { get; set; }

        public string Description { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// Produces, for example, "100 - Labor". Null parts format as empty text.
        /// </summary>
        public static string Format(string id, string description)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0} - {1}", id, description);
        }

        public static string Format(ListData listData)
        {
            if (listData ==  null)
            {
                return string.Empty;
            }

            return Format(listData.Id, listData.Description);
        }

        /// <summary>
        /// Splits at the first " - " only and trims both parts, so "100 - Labor - Day" gives Id
        /// "100" and Description "Labor - Day". Missing parts stay empty, and null or empty input
        /// gives an empty entry.
        /// </summary>
        public static ListData Parse(string formattedListData)
        {
            ListData listData = new ListData();

            if (string.IsNullOrEmpty(formattedListData) == false)
            {
                string[] parts = formattedListData.Split(new[] { " - " }, 2, StringSplitOptions.None);
                if (parts.Length > 0 && string.IsNullOrEmpty(parts[0]) == false)
                {
                    listData.Id = parts[0].Trim();
                }

                if (parts.Length > 1 && string.IsNullOrEmpty(parts[1]) == false)
                {
                    listData.Description = parts[1].Trim();
                }
            }

            return listData;
        }

        public override string ToString()
        {
            return Format(this.Id, this.Description);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            ListData row = obj as ListData;
            if (row == null) return false;
            return Equals(row);
        }

        public bool Equals(ListData row)
        {
            if (row == null) return false;
            if (ReferenceEquals(this, row)) return true;
            // Compares Ids case-insensitively in the current culture and ignores Description. Two
            // null Ids count as equal.
            return (String.Compare(this.Id, row.Id, true, CultureInfo.CurrentCulture) == 0);
        }

        public override int GetHashCode()
        {            
            // Matches Equals by hashing the Id with the same case-insensitive current-culture
            // comparer, treating null as empty, so equal entries hash alike.
            return StringComparer.CurrentCultureIgnoreCase.GetHashCode(Id ?? string.Empty);
        }
    }
}
