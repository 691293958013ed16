namespace DorriVia.Data
{
	#region Using Directives

	using System;

	using DorriVia.Data;

	#endregion Using Directives

	/// <summary>
	/// Service for performing read/write operations on Standard Databases.
	/// </summary>
	/// <remarks>
	/// <para>
	/// This class is the entry point into the SDK for reading and writing Standard Databases.
	/// </para>
	/// </remarks>
	/// <example>
	/// <c>StandardDBService</c> can be used to write and then read a Standard Database.  For example:
	/// <code language="c#">
	/// using System;
	/// using System.Collections.Generic;
	/// 
	/// using DorriVia.Data;
	/// #if WPF
	///		using Sage.Connections;
	///		using Sage.Extensions.WPF.ProgressPanel;
	/// #endif //WPF
	/// 
	/// namespace DorriVia.Data.SdkSamples
	/// {
	/// 	/// <summary>
	/// 	/// Demonstrates <see cref="StandardDBService"/> methods to read and write Standard Database entities.
	/// 	/// </summary>
	/// 	/// <remarks>
	/// 	/// <para>
	/// 	/// The <see cref="StandardDBService"/> is the entry point into the SDK for reading and writing Standard
	/// 	/// Databases.
	/// 	/// </para>
	/// 	/// </remarks>
	/// 	public sealed class StandardDBServiceSamples
	/// 	{
	/// 		/// <summary>
	/// 		/// Writes and then reads a Standard Database.
	/// 		/// </summary>
	/// 		/// <param name="connectionInfo">The connection information for the target Standard Database.</param>
	/// 		/// <exception cref="System.Data.SqlClient.SqlException">
	/// 		/// A database error occurs while reading from the target Standard Database.
	/// 		/// </exception>
	/// 		public static void WriteReadStandardDB_Demo(StandardDBConnectionInfo connectionInfo)
	/// 		{
	/// 			Console.WriteLine("Writing Standard DB...");
	/// 			Console.WriteLine("Reading Standard DB...");
	/// 
	/// 			MyPrivateLogger logger = new MyPrivateLogger();
	///
	/// 			// account for filtering since entity collection counts will not be the same...
	///
	/// 			EntityReadOptions readOptions = new EntityReadOptions();
	/// 
	/// 			readOptions.ModelOptions.IncludedObjects = ModelObjects.ModelInfo;
	/// 			readOptions.ModelOptions.AttachmentObjects = ModelAttachmentObjects.AttachmentName;
	/// 
	/// 			// manually create a cache for demonstration purposes only.  normally it is much easier to
	/// 			// use ConnectionInfo.CreateReadCache...
	/// 
	/// 			EntityReadCacheSet readCache = new EntityReadCacheSet(
	/// 				readOptions: readOptions
	/// 			);
	/// 
	/// 			// note again that for normal scenarios it's best to use CreateReadCache since it auto-includes
	/// 			// the reference data...
	/// 
	/// #if WPF
	/// 			StandardDBHeaderEntities writeHeaderEntities = Progress.Run((progress) =>
	/// 				connectionInfo.ReadEntities(
	/// 					readCache,
	/// 					new ProgressTracker("Reading Standard DB...", progress)
	/// 				)
	/// 			);
	/// 
	/// 			StandardDBEntities writeEntities = Progress.Run((progress) =>
	/// 				connectionInfo.ReadEntities(
	/// 					readCache,
	/// 					new ProgressTracker("Reading Standard DB...", progress)
	/// 				)
	/// 			);
	/// 
	/// 			Progress.Run((progress) =>
	/// 				connectionInfo.WriteEntities(
	/// 					writeHeaderEntities,
	/// 					new ProgressTracker("Writing Standard DB...", progress),
	/// 					logger
	/// 				)
	/// 			);
	/// 
	/// 			Progress.Run((progress) =>
	/// 				connectionInfo.WriteEntities(
	/// 					writeEntities,
	/// 					new ProgressTracker("Writing Standard DB...", progress),
	/// 					logger
	/// 				)
	/// 			);
	/// 
	/// 			StandardDBHeaderEntities readHeaderEntities = Progress.Run((progress) =>
	/// 				connectionInfo.ReadEntities(
	/// 					readOptions,
	/// 					new ProgressTracker("Reading Standard DB...", progress),
	/// 					logger
	/// 				)
	/// 			);
	/// 
	/// 			StandardDBEntities readEntities = Progress.Run((progress) =>
	/// 				connectionInfo.ReadEntities(
	/// 					readOptions,
	/// 					new ProgressTracker("Reading Standard DB...", progress),
	/// 					logger
	/// 				)
	/// 			);
	/// #else // !WPF
	/// 			StandardDBHeaderEntities writeHeaderEntities = connectionInfo.ReadEntities(readCache);
	/// 			StandardDBEntities writeEntities = connectionInfo.ReadEntities(readCache);
	/// 
	/// 			connectionInfo.WriteEntities(writeHeaderEntities, logger);
	/// 			connectionInfo.WriteEntities(writeEntities, logger);
	///
	/// 			StandardDBHeaderEntities readHeaderEntities = connectionInfo.ReadEntities(readOptions, logger);
	/// 			StandardDBEntities readEntities = connectionInfo.ReadEntities(readOptions, logger);
	/// #endif //WPF
	///
	/// 			Console.WriteLine(
	/// 				$"  Build Info Version: {writeHeaderEntities.BuildInfo.Version.ToString()}");
	/// 			Console.WriteLine(
	/// 				$"  Crew Info Section Count: {writeHeaderEntities.CrewInfo.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Item Spreadsheet Format Singles Count: {writeHeaderEntities.ItemSpreadsheetFormat.Singles.Count}");
	/// 			Console.WriteLine(
	/// 				$"  General Settings Q24: {writeEntities.GeneralSettingsInfo.Q24}");
	/// 			Console.WriteLine(
	/// 				$"  User Field USER1 Name: {writeEntities.UserFieldNames.User1}");
	/// 			Console.WriteLine(
	/// 				$"  Standard DB Item Sequences: {writeEntities.StandardDBItemSequences.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Default Estimate Spreadsheet Sequences: {writeEntities.EstimateSpreadsheetSequences.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Totals Page Templates: {writeEntities.TotalsPageTemplates.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Models: {writeEntities.Models.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Model Attachments: {writeHeaderEntities.ModelAttachments.Count}");
	/// 
	/// 			Console.WriteLine("Reading Header Entities");
	/// 
	/// 			Console.WriteLine(
	/// 				$"  Build Info Version: {readHeaderEntities.BuildInfo.Version.ToString()}");
	/// 			Console.WriteLine(
	/// 				$"  Crew Info Section Count: {readHeaderEntities.CrewInfo.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Item Spreadsheet Format Singles Count: {readHeaderEntities.ItemSpreadsheetFormat.Singles.Count}");
	/// 			Console.WriteLine(
	/// 				$"  General Settings Q24: {readEntities.GeneralSettingsInfo.Q24}");
	/// 			Console.WriteLine(
	/// 				$"  User Field USER1 Name: {readEntities.UserFieldNames.User1}");
	///  			Console.WriteLine(
	///  				$"  Standard DB Item Sequences: {readEntities.StandardDBItemSequences.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Default Estimate Spreadsheet Sequences: {readEntities.EstimateSpreadsheetSequences.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Totals Page Templates: {readEntities.TotalsPageTemplates.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Models: {readEntities.Models.Count}");
	/// 			Console.WriteLine(
	/// 				$"  Model Attachments: {readEntities.ModelAttachments.Count}");
	/// 		}
	/// 	}
	/// }
	/// </code>
	/// </example>
	/// <seealso cref="StandardDBAssemblyService"/>
	/// <seealso cref="StandardDBModelService"/>
	/// <seealso cref="StandardDBAssemblyEntity"/>
	/// <seealso cref="StandardDBModelEntity"/>
	public sealed class StandardDBService : EntityService
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <c>StandardDBService</c> class with the specified
		/// <see cref="StandardDBConnectionInfo"/> object.
		/// </summary>
		/// <param name="connectionInfo">
		/// A <see cref="StandardDBConnectionInfo"/> object containing connection information for the target
		/// Standard Database.
		/// </param>
		/// <exception cref="InvalidConnectionInfoException">
		/// <paramref name="connectionInfo"/> has an invalid value unique to a particular implementation.
		/// </exception>
		public StandardDBService(StandardDBConnectionInfo connectionInfo)
			: base(connectionInfo)
		{
		}

		#endregion Constructors

		#region Private/Internal Properties

		/// <summary>
		/// Hides the base property with a cast to the Standard Database type. The only public
		/// constructor accepts a StandardDBConnectionInfo, so this cast holds for instances built
		/// through it.
		/// </summary>
		internal new StandardDBConnectionInfo ConnectionInfo
		{
			get
			{
				// A direct cast, so it throws InvalidCastException rather than returning null if
				// the base ever held another type.
				return (StandardDBConnectionInfo) base.ConnectionInfo;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Gets the Build Info Section.
		/// </summary>
		/// <returns>
		/// <para>The Build Info section, or <c>null</c> if the database does not contain a Build Info Section.</para>
		/// <para>
		/// This can occur in a Standard Database from before versions 30.3 and earlier when the Build Info was only
		/// stored in the Estimate Info Build Info section.
		/// </para>
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public BuildInfoEntity ReadBuildInfo()
		{
			// May return null for older databases that lack a Build Info section, as the
			// documentation above notes. Callers must check the result.
			return UseStrategy((strategy) => strategy.ReadBuildInfo());
		}

		/// <summary>
		/// Gets the crew info section.
		/// </summary>
		/// <returns>
		/// The crew info section.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public CrewInfoEntity ReadCrewInfo()
		{
			return UseStrategy((strategy) => strategy.ReadCrewInfo());
		}

		/// <summary>
		/// Gets the general settings info section.
		/// </summary>
		/// <returns>
		/// The general settings info section.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public GeneralSettingsInfoEntity ReadGeneralSettingsInfo()
		{
			return UseStrategy((strategy) => strategy.ReadGeneralSettingsInfo());
		}

		/// <summary>
		/// Gets the user field names.
		/// </summary>
		/// <returns>
		/// The user field names.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public UserFieldNamesEntity ReadUserFieldNames()
		{
			return UseStrategy((strategy) => strategy.ReadUserFieldNames());
		}

		/// <summary>
		/// Gets the Standard DB Item sequence records.
		/// </summary>
		/// <returns>
		/// The Standard DB Item sequence records.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBItemSequenceEntityCollection ReadStandardDBItemSequences()
		{
			return UseStrategy((strategy) => strategy.ReadStandardDBItemSequences());
		}

		/// <summary>
		/// Gets the default Estimate spreadsheet sequences.
		/// </summary>
		/// <returns>
		/// The default Estimate spreadsheet sequences.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public SpreadsheetSequenceEntityCollection ReadDefaultEstimateSpreadsheetSequences()
		{
			// The public name says "default Estimate" sequences, but it calls the strategy's
			// ReadSpreadsheetSequences.
			return UseStrategy((strategy) => strategy.ReadSpreadsheetSequences());
		}

		/// <summary>
		/// Gets the totals page templates.
		/// </summary>
		/// <returns>
		/// The totals page templates.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public TotalsPageTemplateEntityCollection ReadTotalsPageTemplates()
		{
			return UseStrategy((strategy) => strategy.ReadTotalsPageTemplates());
		}

		/// <summary>
		/// Gets all <see cref="StandardDBModelEntity"/>.
		/// </summary>
		/// <returns>
		/// Loaded Standard DB Models.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBModelEntityCollection ReadModels()
		{
			// Model reads go through UseModelStrategy, which uses a model strategy instead of the
			// Standard Database strategy, while sharing the same read cache and options.
			return UseModelStrategy((strategy) => strategy.ReadStandardDBModels());
		}

		/// <summary>
		/// Gets the Standard DB Model with the specified name, or <c>null</c> if it does not exist.
		/// </summary>
		/// <param name="modelName">Name of the model to find.</param>
		/// <returns>
		/// The Standard DB Model with the specified name, or <c>null</c> if it does not exist.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBModelEntity ReadModel(string modelName)
		{
			return UseModelStrategy((strategy) => strategy.ReadStandardDBModel(modelName));
		}

		/// <summary>
		/// Gets all <see cref="ModelAttachmentEntity"/>.
		/// </summary>
		/// <returns>
		/// Loaded Model SubModel attachments.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public ModelAttachmentEntityCollection ReadModelAttachments()
		{
			// Served by the model strategy, like ReadModels.
			return UseModelStrategy((strategy) => strategy.ReadModelAttachments());
		}

		/// <summary>
		/// Gets a count of the number of rows in the ModelAttachment table.
		/// </summary>
		/// <returns>
		/// A count of the number of rows in the ModelAttachment table.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public int ReadModelAttachmentCount()
		{
			return UseModelStrategy((strategy) => strategy.ReadModelAttachmentCount());
		}

		/// <summary>
		/// Gets the Standard Database checkout info section.
		/// </summary>
		/// <returns>
		/// The Standard Database checkout info section.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBCheckoutInfo ReadCheckoutInfo()
		{
			return UseStrategy((strategy) => strategy.ReadCheckoutInfo());
		}

		/// <summary>
		/// Gets the Standard Database checked out user edit info section.
		/// </summary>
		/// <returns>
		/// The Standard Database checked out user edit info section.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBCheckedOutUserEditInfo ReadCheckedOutUserEditInfo()
		{
			return UseStrategy((strategy) => strategy.ReadCheckedOutUserEditInfo());
		}

		/// <summary>
		/// Gets the Standard Database header entities.
		/// </summary>
		/// <returns>
		/// The Standard Database header entities.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBHeaderEntities ReadHeaderEntities()
		{
			// Header and content sections are separate containers. The matching write overloads
			// take each one on its own.
			return UseStrategy((strategy) => strategy.ReadHeaderEntities());
		}

		/// <summary>
		/// Gets the Standard Database entities.
		/// </summary>
		/// <returns>
		/// The Standard Database entities.
		/// </returns>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		public StandardDBEntities ReadEntities()
		{
			// Returns the content section only. The header section must be read with
			// ReadHeaderEntities.
			return UseStrategy((strategy) => strategy.ReadEntities());
		}

		/// <summary>
		/// Writes Standard Database header entities to the database.
		/// </summary>
		/// <param name="headerEntities">Standard Database header entities to write.</param>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="headerEntities" /> is <c>null</c>.</exception>
		public void WriteEntities(StandardDBHeaderEntities headerEntities)
		{
			// The null check runs before anything is written, so a null argument touches no
			// database state.
			if(headerEntities == null)
			{
				throw new ArgumentNullException("headerEntities");
			}

			// The write itself is delegated to the base WriteEntityContainer.
			WriteEntityContainer(headerEntities);
		}

		/// <summary>
		/// Writes Standard Database entities to the database.
		/// </summary>
		/// <param name="entities">Standard Database entities to write.</param>
		/// <exception cref="System.Data.SqlClient.SqlException">
		/// A database error occurs while reading from the target Standard Database.
		/// </exception>
		/// <exception cref="ArgumentNullException"><paramref name="entities" /> is <c>null</c>.</exception>
		public void WriteEntities(StandardDBEntities entities)
		{
			// Same guard as the header overload. Each overload reports its own parameter name in
			// the exception.
			if(entities == null)
			{
				throw new ArgumentNullException("entities");
			}

			// Header and content are written in separate calls. Nothing here ties the two writes
			// into one operation.
			WriteEntityContainer(entities);
		}

		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// Internal write of the checkout section. It reuses the read plumbing, so the strategy is
		/// built with the current read cache.
		/// </summary>
		internal void WriteCheckoutInfo(StandardDBCheckoutInfo info)
		{
			// UseStrategy needs a result type, so this void operation returns a dummy 0 that is
			// discarded.
			UseStrategy((strategy) =>
			{
				strategy.WriteCheckoutInfo(info);

				return 0;
			});
		}

		internal StandardDBDataImportLogEntityCollection ReadDataImportLogs()
		{
		  return
		    UseStrategy((strategy) => strategy.ReadDataImportLogs());
		}

		internal StandardDBAddonEntityCollection ReadAddons()
		{
			return UseStrategy((strategy) => strategy.ReadAddons());
		}

		internal StandardDBAddonBasisEntityCollection ReadAddonBases()
		{
		  return
		    UseStrategy((strategy) => strategy.ReadAddonBases());
		}

		internal FormattedFieldEntityCollection ReadFormattedFields()
		{
			return UseStrategy((strategy) => strategy.ReadFormattedFields());
		}

		internal ItemTableEntity ReadItemTable(string itemTableName)
		{
			return UseStrategy((strategy) => strategy.ReadItemTable(itemTableName));
		}

		internal ItemTableEntityCollection ReadItemTables()
		{
			return UseStrategy((strategy) => strategy.ReadItemTables());
		}

		internal StandardDBModelEntity ReadModelById(int modelId)
		{
			// The model strategy returns the general model type. The cast assumes that ids in a
			// Standard Database always yield StandardDBModelEntity, and it throws
			// InvalidCastException otherwise.
			return UseModelStrategy((strategy) => (StandardDBModelEntity) strategy.ReadModelById(modelId));
		}

		internal ConstructInfoEntity ReadConstructInfo()
		{
		  return
		    UseStrategy((strategy) => strategy.ReadConstructInfo());
		}

		internal SpreadsheetSequenceEntity ReadSpreadsheetSequence(int spreadsheetSequenceId)
		{
			// The strategy method is named ReadSpreadsheetSequenceId, yet it returns the whole
			// sequence entity for that id.
			return UseStrategy((strategy) => strategy.ReadSpreadsheetSequenceId(spreadsheetSequenceId));
		}

		internal TotalsPageTemplateEntity ReadTotalsPageTemplateByName(string name)
		{
			return UseStrategy((strategy) => strategy.ReadTotalsPageTemplateByName(name));
		}

		/// <summary>
		/// A state-changing call routed through UseStrategy. The 0 only satisfies the generic
		/// result type.
		/// </summary>
		internal void SetCrewPriceMethod(CrewPricingMethod pricingMethod)
		{
		  UseStrategy((strategy) =>
		  {
		    strategy.SetCrewPriceMethod(pricingMethod);
		    return 0;
		  });
		}

	  internal StandardDBAddonEntity ReadAddonByNumber(int number)
	  {
      return UseStrategy((strategy) => strategy.ReadAddonByNumber(number));
	  }
    #endregion Internal Methods

    #region Private Methods

    /// <summary>
    /// Every non-model operation, including the writes, gets a fresh factory that is disposed when
    /// func completes.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<IStandardDBServiceStrategy, TResult> func)
		{
			EntityReadCacheSet cacheSet = GetNonNullReadCache();

			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				// The ConnectionInfo used here is the cast Standard Database property defined
				// above.
				IStandardDBServiceStrategy strategy = strategyFactory.CreateStandardDBServiceStrategy(ConnectionInfo,
					ReadOptions, cacheSet);
				return func(strategy);
			}
		}

		/// <summary>
		/// The cache here is fetched inside the using block, after the factory is created, which is
		/// the reverse of UseStrategy. Both still draw on the same GetNonNullReadCache.
		/// </summary>
		private TResult UseModelStrategy<TResult>(Func<IModelServiceStrategy, TResult> func)
		{
			using(IServiceStrategyFactory strategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
			{
				EntityReadCacheSet cacheSet = GetNonNullReadCache();
				IModelServiceStrategy strategy = strategyFactory.CreateModelServiceStrategy(
					ConnectionInfo, ReadOptions, cacheSet);
				return func(strategy);
			}
		}

		#endregion Private Methods
	}
}
