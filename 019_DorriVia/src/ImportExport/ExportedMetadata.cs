using System;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Licensing.Internal;

namespace DorriVia.ImportExport
{
  /// <summary>
  /// Represents information of the exported metadata.
  /// </summary>
  public class ExportedMetadata
  {
    /// <summary>
    /// The instance name.
    /// </summary>
    private string instanceName = string.Empty;

    /// <summary>
    /// The database name.
    /// </summary>
    private string databaseName = string.Empty;

    /// <summary>
    /// The machine name that exports the data.
    /// </summary>
    private string exportedFromMachine = string.Empty;

    /// <summary>
    /// The user name that exports the data.
    /// </summary>
    private string exportedByUserName = string.Empty;

    /// <summary>
    /// The description for the exported estimates.
    /// </summary>
    private string description = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExportedMetadata"/> class.
    /// </summary>
    internal ExportedMetadata()
    {
    }

    /// <summary>
    /// Gets the SQL Server instance name.
    /// </summary>
    public string InstanceName
    {
      get
      {
        return this.instanceName;
      }

      internal set
      {
        // Each string setter turns null into an empty string, so these getters never return null.
        this.instanceName = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets the schema version of the database model.
    /// </summary>
    public DBVersion DBSchemaVersion { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether the database schema is supported.
    /// </summary>
    public bool IsSchemaSupported { get; internal set; }

    /// <summary>
    /// Gets a value indicating whether the database exported
    /// needs to be upgraded to access the metadata.
    /// </summary>
    public bool RequiresUpgrade { get; internal set; }

    /// <summary>
    /// Gets the database name.
    /// </summary>
    /// <value>
    /// The database name (available after a successful import).
    /// </value>
    public string DBName
    {
      get
      {
        return this.databaseName;
      }

      internal set
      {
        this.databaseName = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets the machine name that exported the data.
    /// </summary>
    public string ExportedFromMachine
    {
      get
      {
        return this.exportedFromMachine;
      }

      internal set
      {
        this.exportedFromMachine = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets the UTC date and time when the exported the data.
    /// </summary>
    public DateTime ExportedOn { get; internal set; }

    /// <summary>
    /// Gets the user name that exported the data.
    /// </summary>
    public string ExportedByUserName
    {
      get
      {
        return this.exportedByUserName;
      }

      internal set
      {
        this.exportedByUserName = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets the description for the exported estimates.
    /// </summary>
    public string Description
    {
      get
      {
        return this.description;
      }

      internal set
      {
        this.description = value ?? string.Empty;
      }
    }

    /// <summary>
    /// Gets the export data kind.
    /// </summary>
    public ExportDataKind ExportDataKind { get; internal set; }
  }
}
