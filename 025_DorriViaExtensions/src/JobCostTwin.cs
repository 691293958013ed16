namespace DorriVia.Extensions
{
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Globalization;
  using System.Linq;
  using System.Reflection;
  using Sage.JobCostIntegration;

  /// <summary>
  /// Copies the old job cost SDK's classes (Sage.JobCostIntegration) to and from their DorriVia.JobCost twins,
  /// which 032's cache and formatter and the estimate proxy take.
  /// </summary>
  internal static class JobCostTwin
  {
    /// <summary>
    /// Copies every public readable property of the source onto the publicly writable property of the same name on the target.
    /// </summary>
    public static T Copy<T>(object source, T target)
    {
      foreach (PropertyInfo from in source.GetType().GetProperties().Where(property => property.GetIndexParameters().Length == 0))
      {
        PropertyInfo to = target.GetType().GetProperty(from.Name);
        if (to?.GetSetMethod() != null)
        {
          object value = from.GetValue(source);
          Type type = Nullable.GetUnderlyingType(to.PropertyType) ?? to.PropertyType;
          to.SetValue(target, value == null || type.IsInstanceOfType(value) ? value : type.IsEnum ? Enum.ToObject(type, value) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
        }
      }

      return target;
    }

    /// <summary>
    /// Copies a list item by item; null stays null.
    /// </summary>
    public static IList<T> List<T>(IEnumerable<object> source) where T : new()
    {
      return source?.Select(item => Copy(item, new T())).ToList();
    }

    /// <summary>
    /// Copies the section definitions with their job, cost code and category sections; null stays null.
    /// </summary>
    public static T Sections<T>(object source) where T : class, new()
    {
      if (source == null)
      {
        return null;
      }

      T target = Copy(source, new T());
      foreach (string part in new[] { "Job", "CostCode", "Category" })
      {
        foreach (object section in (IEnumerable)source.GetType().GetProperty(part + "Sections").GetValue(source))
        {
          target.GetType().GetMethod("Add" + part + "Section", new[] { typeof(int), typeof(char) }).Invoke(target, new[] { section.GetType().GetProperty("Length").GetValue(section), section.GetType().GetProperty("Separator").GetValue(section) });
        }
      }

      return target;
    }

    /// <summary>
    /// Formats the code with 032's formatter.
    /// </summary>
    public static ValidationInfo FormatCode(JobCostSectionDefinitions definitions, string code, DorriVia.JobCost.JobCostFormatFieldType fieldType)
    {
      var formatter = new DorriVia.JobCost.JobCostFormatter(Sections<DorriVia.JobCost.JobCostSectionDefinitions>(definitions));
      return Copy(formatter.FormatCode(code, fieldType), new ValidationInfo());
    }

    /// <summary>
    /// Lets the estimate fill the summary through its twin.
    /// </summary>
    public static void ExportJobCostSummary(IEstimateProxy estimate, JobCostExportSummary2 summary, bool recalculateTotals)
    {
      var options = Copy(summary.Options2, new DorriVia.JobCost.ExportOptions2());
      foreach (JobCostCategory category in Enum.GetValues(typeof(JobCostCategory)))
      {
        options.SetDefaultCategoryValue((DorriVia.JobCost.JobCostCategory)category, summary.Options2.GetDefaultCategoryValue(category));
      }

      var twin = Copy(summary, new DorriVia.JobCost.JobCostExportSummary2(options));
      estimate.ExportJobCostSummary(twin, recalculateTotals);
      Copy(twin, summary);
      foreach (var detail in List<JobCostExportEstimateDetails>(twin.EstimateDetails))
      {
        summary.EstimateDetails.Add(detail);
      }

      foreach (var detail in List<JobCostExportProductionUnitDetail>(twin.ProductionUnitDetails))
      {
        summary.ProductionUnitDetails.Add(detail);
      }

      twin.Warnings.ToList().ForEach(summary.Warnings.Add);
      twin.Errors.ToList().ForEach(summary.Errors.Add);
    }
  }
}
