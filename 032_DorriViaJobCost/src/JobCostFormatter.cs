using System;
using System.Collections.Generic;
using System.Globalization;
using Sage;

namespace DorriVia.JobCost
{
    /// <summary>
    /// Job Cost formatter is used to format a job, category, or cost code.
    /// It will format strings into "entered" format, and return any
    /// error associated with the validation.
    /// </summary>
    public sealed class JobCostFormatter
    {
        private readonly JobCostSectionDefinitions formatData;

        public JobCostFormatter(JobCostSectionDefinitions data)
        {
            formatData = data;
        }

        /// <summary>
        /// Returns a ValidationInfo with State InvalidFormat and the original code whenever a check fails.
        /// On success it returns the code with separators in the layout's positions, and in upper
        /// case when capitals are required for a code that is not all digits. A null or empty code
        /// throws instead.
        /// </summary>
        public ValidationInfo FormatCode(string code, JobCostFormatFieldType fieldType)
        {
            if (string.IsNullOrEmpty(code))
            {
                throw new ArgumentNullException("code");
            }

            ValidationInfo info = new ValidationInfo
            {
                FormattedCode = code,
                State = ValidationState.InvalidFormat,
                Message = Resources.Strings.ErrorInvalidSection,
            };

            FormatLimits format = new FormatLimits();
            ParseInfo parse = new ParseInfo();
            IList<JobCostSectionData> list;
            bool capital;
            if (fieldType == JobCostFormatFieldType.Job)
            {
                list = formatData.JobSections;
                capital = formatData.JobCapitals;
            }
            else if (fieldType == JobCostFormatFieldType.CostCode)
            {
                list = formatData.CostCodeSections;
                capital = formatData.CostCodeCapitals;
            }
            else
            {
                list = formatData.CategorySections;
                capital = formatData.CategoryCapitals;
            }

            // The length checks below count the trimmed text, not the raw input.
            string result = code.Trim();
            parse.Length = result.Length;
            if (parse.Length == 0)
            {
                return info; // empty
            }

            if (!GetFormatLimits(fieldType, format))
            {
                return info; // Corrupt or invalid GOLD BO
            }

            // This also fills parse with per-section lengths, the separator count and the
            // zero-padding shortfalls. Note that it counts down format.Sections.
            if (!ParseGoldInput(result, fieldType, parse, format))
            {
                return info; // invalid section
            }

            int compensate;
            if (parse.HasSeparators == 0)
            {
                // No separator symbols were typed
                if (parse.IsAllNumeric && parse.HasEmbeddedSpace)
                {
                    // All numerics but some have embedded spaces. Remove the spaces 
                    // before processing the no separator symbols code
                    // Work out how much smaller the code is
                    int length = result.Length;
                    result = StringHelper.Replace(result, " ", string.Empty);
                    // Removes only the width of the deleted spaces, so parse.Length matches result
                    // again.
                    parse.Length -= (length - result.Length);
                }

                if (parse.Length > format.MaximumLength)
                {
                    return info;
                }

                if (parse.Length < format.MinimumLength)
                {
                    return info;
                }

                // Insert separator symbols from right to left
                compensate = 0;
                // Works right to left, so positions further left are not shifted by an earlier
                // insertion. The separator after section i is stored on list[i]. Example with
                // layout lengths [2,3,2] and input 1234567: the first insert goes at 7-2=5, giving
                // 12345-67, and the second at 7-(3+2)=2, giving 12-345-67.
                for (int index = format.Separators; index > 0; index--)
                {
                    result = result.Insert((parse.Length - (list[index].Length + compensate)), list[index - 1].Separator.ToString());
                    compensate += list[index].Length;
                }
            }
            else
            {
                // At least one separator 
                if (parse.SectionLength[0] == 0)
                {
                    return info; // invalid code
                }

                if (parse.HasSeparators != format.Separators)
                {
                    return info; // invalid code
                }

                // work out how many zeroes need to be added
                // must add zeroes before replacing the separators
                if (parse.ShiftSeparators ||
                    (parse.IsAllNumeric && parse.HasEmbeddedSpace))
                {
                    // Zeroes must go in before the separators are removed, because AddZeroes finds
                    // sections by their separators.
                    if (parse.m_IsAllNumeric)
                    {
                        // All numeric only and all separators - add zeroes to sections
                        // too small
                        if (!AddZeroes(ref result, fieldType, parse, format))
                        {
                            return info; // invalid code
                        }
                    }

                    // Move all separators to to far right, then back to left using 
                    // the format specification if some sections are too small
                    // Work out how much smaller the code is
                    int length = result.Length;
                    // After every separator is removed, the code is rebuilt from the layout by the
                    // insert loop below.
                    foreach (JobCostSectionData data in list)
                    {
                        result = StringHelper.Replace(result, data.Separator.ToString(), string.Empty);
                    }

                    parse.Length -= (length - result.Length);

                    if (parse.IsAllNumeric)
                    {
                        // All numeric, contains separators, and some have embedded spaces. 
                        // Remove the spaces before processing the code
                        // Work out how much smaller the code is
                        length = result.Length;
                        result = StringHelper.Replace(result, " ", string.Empty);
                        parse.Length -= (length - result.Length);
                    }

                    if (parse.Length > format.MaximumLength)
                    {
                        return info;
                    }

                    if (parse.Length < format.MinimumLength)
                    {
                        return info;
                    }

                    // Insert separator symbols from right to left per format
                    compensate = 0;
                    for (int index = format.Separators; index > 0; index--)
                    {
                        result = result.Insert((parse.Length - (list[index].Length + compensate)), list[index - 1].Separator.ToString());
                        compensate += list[index].Length;
                    }
                }
                else
                {
                    // Must ensure each section is not larger than the spec
                    for (int index = 0; index < list.Count; index++)
                    {
                        if (parse.SectionLength[index] > list[index].Length)
                        {
                            return info; // invalid code
                        }
                    }
                }
            }

            if (capital)
            {
                // Capital only support 
                if (!(parse.IsAllNumeric))
                {
                    result = result.ToUpper(CultureInfo.CurrentCulture);
                }
            }

            info.FormattedCode = result;
            info.State = ValidationState.ValidCode;
            info.Message = string.Empty;
            return info;
        }

        private bool AddZeroes(ref string formattedCode, JobCostFormatFieldType field, ParseInfo parse, FormatLimits format)
        {
            IList<JobCostSectionData> list;
            if (field == JobCostFormatFieldType.Job)
            {
                list = formatData.JobSections;
            }
            else if (field == JobCostFormatFieldType.CostCode)
            {
                list = formatData.CostCodeSections;
            }
            else
            {
                list = formatData.CategorySections;
            }

            int offset = 0;
            // Pads the section to the right of each separator by putting zeroes straight after
            // that separator. Example with layout [2,3,2]: 12-3-67 becomes 12-003-67.
            for (int index = 0; index < format.Separators; index++)
            {
                if (parse.AddZeroes[index] != 0)
                {
                    // Find the separator & make sure it's ALL numerics
                    int section = formattedCode.IndexOf(list[index].Separator, offset);
                    // Fails when the separator is not found, or when it is found at position 0,
                    // which would leave the first section empty.
                    if (section > 0)
                    {
                        offset = section + 1;
                        for (int zeroCount = 0; zeroCount < parse.AddZeroes[index]; zeroCount++)
                        {
                            formattedCode = formattedCode.Insert((section + 1), "0");
                            parse.Length += 1;
                        }
                    }
                    else
                    {
                        return false; // invalid code
                    }
                }
                else
                {
                    offset = formattedCode.IndexOf(list[index].Separator, offset) + 1;
                }
            }

            return true;
        }

        /// <summary>
        /// Fills format from the section list. Example with lengths [2,3,2]: MinimumLength is
        /// 1+3+2=6, MaximumLength is 7, Sections is 3 and Separators is 2. An empty list returns
        /// false.
        /// </summary>
        private bool GetFormatLimits(JobCostFormatFieldType field, FormatLimits format)
        {
            IList<JobCostSectionData> list;
            if (field == JobCostFormatFieldType.Job)
            {
                list = formatData.JobSections;
            }
            else if (field == JobCostFormatFieldType.CostCode)
            {
                list = formatData.CostCodeSections;
            }
            else
            {
                list = formatData.CategorySections;
            }

            // MinimumLength is one character for the first section plus the
            // full length of every following section
            format.MinimumLength = 1;
            for (int index = 0; index < list.Count; index++)
            {
                if (index > 0)
                {
                    format.MinimumLength += list[index].Length;
                }

                format.Sections++;
                format.MaximumLength += list[index].Length;
            }

            if (format.Sections == 0)
            {
                return false; // corrupt or invalid GOLD BO
            }

            format.Separators = format.Sections - 1;
            return true;
        }

        /// <summary>
        /// Scans right to left. format.Sections is decremented at each separator and serves as the
        /// index of the section being counted, so format.Sections is no longer the section total
        /// after this call. Any punctuation character counts as a separator.
        /// </summary>
        private bool ParseGoldInput(string input, JobCostFormatFieldType field, ParseInfo parse, FormatLimits format)
        {
            IList<JobCostSectionData> list;
            if (field == JobCostFormatFieldType.Job)
            {
                list = formatData.JobSections;
            }
            else if (field == JobCostFormatFieldType.CostCode)
            {
                list = formatData.CostCodeSections;
            }
            else
            {
                list = formatData.CategorySections;
            }

            // Parse the input from Right to Left
            parse.IsAllNumeric = true;
            int index = parse.Length - 1;
            int separator = (format.Separators - 1);
            while (index >= 0)
            {
                char currentChar = input[index];
                if (char.IsPunctuation(currentChar))
                {
                    if (--format.Sections > 0)
                    {
                        // Work out the section following the separator
                        // should have length == spec length
                        if (list[format.Sections - 1].Separator == currentChar)
                        {
                            // separator symbol entered matches spec
                            if (parse.SectionLength[format.Sections] > list[format.Sections].Length)
                            {
                                // invalid code
                                return false;
                            }

                            if (parse.SectionLength[format.Sections] < list[format.Sections].Length)
                            {
                                parse.ShiftSeparators = true;
                            }

                            // Save how many zeroes must be added before this
                            // symbol to fill to spec size
                            parse.AddZeroes[separator--] = (list[format.Sections].Length - parse.SectionLength[format.Sections]);

                            // Got a good section
                            parse.HasSeparators++;
                        }
                        else
                        {
                            // the symbol they entered doesn't match the spec
                            return false;
                        }
                    }
                    else
                    {
                        // Typed more separators than expected
                        return false;
                    }
                }
                else
                {
                    // Keep track of embedded spaces
                    if (currentChar == ' ')
                    {
                        parse.HasEmbeddedSpace = true;
                    }

                    if (parse.IsAllNumeric)
                    {
                        if (!char.IsDigit(currentChar) && (currentChar != ' ') && (!char.IsPunctuation(currentChar)))
                        {
                            // Make sure the input is not a mixture
                            parse.IsAllNumeric = false;
                        }
                    }

                    // Counts the character, spaces included, toward the current section.
                    parse.SectionLength[format.Sections - 1]++;
                }

                index--;
            }

            return true;
        }
    }
}
