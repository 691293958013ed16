/*
 * On the first GetExtension call, scans the job cost extensions folder once with MEF and caches
 * every IEstJobCostInterface2 export, each wrapped with metadata read from its export dictionary.
 * Every call answers from that cached list, and the folder is never rescanned.
 */
namespace DorriVia.Extensions
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel.Composition.Hosting;
  using System.IO;
  using System.Linq;
  using DorriVia.JobCost;
  using Sage.JobCostIntegration;

  /// <summary>
  /// Finds the old-SDK job cost extensions (exports of <see cref="IEstJobCostInterface2"/>) in the job cost extensions folder.
  /// </summary>
  internal static class JobCostExtensionLoader
  {
    /// <summary>
    /// Null until the first lookup. After that it holds the scan result, which is empty when the
    /// folder is missing or has no exports.
    /// </summary>
    private static List<Lazy<IEstJobCostInterface2, JobCostIntegrationMetadata>> extensions;

    /// <summary>
    /// Gets the extension whose metadata id matches, or null when none is found.
    /// </summary>
    public static Lazy<IEstJobCostInterface2, JobCostIntegrationMetadata> GetExtension(Guid extensionId)
    {
      if (extensions == null)
      {
        extensions = new List<Lazy<IEstJobCostInterface2, JobCostIntegrationMetadata>>();
        // A missing folder leaves the list empty, so each lookup returns null.
        if (Directory.Exists(ExtensionEnvironment.JobCostExtensionsFolder))
        {
          var container = new CompositionContainer(new DirectoryCatalog(ExtensionEnvironment.JobCostExtensionsFolder));
          foreach (var export in container.GetExports<IEstJobCostInterface2, IDictionary<string, object>>())
          {
            var metadata = new JobCostIntegrationMetadata
            {
              StringId = Value(export.Metadata, nameof(JobCostIntegrationMetadata.StringId)),
              Name = Value(export.Metadata, nameof(JobCostIntegrationMetadata.Name)),
              Company = Value(export.Metadata, nameof(JobCostIntegrationMetadata.Company)),
              Copyright = Value(export.Metadata, nameof(JobCostIntegrationMetadata.Copyright)),
              Description = Value(export.Metadata, nameof(JobCostIntegrationMetadata.Description)),
              StringVersion = Value(export.Metadata, nameof(JobCostIntegrationMetadata.StringVersion)),
            };
            // Reading export.Value is deferred until the Lazy's Value is first read, so an
            // extension is created only when a caller uses it.
            extensions.Add(new Lazy<IEstJobCostInterface2, JobCostIntegrationMetadata>(() => export.Value, metadata));
          }
        }
      }

      return extensions.FirstOrDefault(extension => extension.Metadata.Id == extensionId);
    }

    private static string Value(IDictionary<string, object> metadata, string key)
    {
      // Yields null for a missing key or a non-string value.
      return metadata.TryGetValue(key, out object value) ? value as string : null;
    }
  }
}
