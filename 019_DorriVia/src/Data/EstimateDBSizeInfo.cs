using System;
using System.Globalization;

namespace DorriVia.Data
{
    /// <summary>
    /// Represents information about an Estimating database's size.
    /// </summary>
    internal sealed class EstimateDBSizeInfo
    {
        #region Fields (1) 

        private string serverEdition;

        #endregion Fields 

        #region Constructors (1) 

        /// <summary>
        /// Initializes a new instance of the <see cref="EstimateDBSizeInfo"/> class.
        /// </summary>
        internal EstimateDBSizeInfo()
        {
            // The property setter is used, not the field, so the same null-to-empty rule holds
            // from construction onward.
            ServerEdition = string.Empty;
            // other fields default to 0 and null
        }

        #endregion Constructors 

        #region Properties (16) 

        /// <summary>
        /// Gets the default average size, in bytes, of an Estimate.
        /// </summary>
        /// <value>The default average size, in bytes, of an Estimate.</value>
        /// <remarks>This value is 20 Mb.</remarks>
        public static ulong DefaultAverageSizePerEstimate
        {
            // Decimal megabytes are used, not 1,048,576-byte ones, to match the decimal byte
            // limits returned by GetMaxDatabaseSize.
            get { return 20 * 1000000; }
        }

        /// <summary>
        /// Gets the default size factor for which to check when looking up
        /// the amount of available database space for Estimating databases.
        /// </summary>
        /// <value>The default size factor for which to check when looking up
        /// the amount of available database space for Estimating databases.</value>
        public static ulong DefaultEstimateDBSpaceAvailableFactor
        {
            // This is the reserve kept free beyond the space needed for the next estimate. It is
            // also used as the warning threshold.
            get { return 100 * 1000000; }
        }

        /// <summary>
        /// Gets the size per Estimate for this database size info instance.
        /// </summary>
        /// <value>The default size per Estimate.</value>
        public static ulong SizePerEstimate
        {
            // A static pass-through, so every instance shares the default. Changing this value
            // changes the room check for all databases with no estimates.
            get { return DefaultAverageSizePerEstimate; }
        }

        /// <summary>
        /// Gets the database space available factor for this database size info instance.
        /// </summary>
        /// <value>The default database space available factor.</value>
        public static ulong DBSpaceAvailableFactor
        {
            get { return DefaultEstimateDBSpaceAvailableFactor; }
        }

        /// <summary>
        /// Gets the database available space warning size for this database size info instance.
        /// </summary>
        /// <value>The database available space warning size.</value>
        public static ulong DBAvailableSpaceWarningSize
        {
            // This deliberately shares the reserve factor's value. Changing one without the other
            // shifts when the warning appears relative to when space runs out.
            get { return DefaultEstimateDBSpaceAvailableFactor; }
        }

        /// <summary>
        /// Gets the <see cref="EstimateDBConnectionInfo"/> for this <see cref="EstimateDBSizeInfo"/>.
        /// </summary>
        /// <value>The <see cref="EstimateDBConnectionInfo"/> for this <see cref="EstimateDBSizeInfo"/>.</value>
        public EstimateDBConnectionInfo ConnectionInfo { get; internal set; }

        /// <summary>
        /// Gets the total number of Estimates in the Estimating database.
        /// </summary>
        /// <value>The total number of Estimates in the Estimating database.</value>
        public uint TotalEstimates { get; internal set; }

        /// <summary>
        /// Gets the average size, in bytes, of the Estimate(s) in the Estimating database.
        /// </summary>
        /// <value>The average size, in bytes, of the Estimate(s) in the Estimating database.
        /// If <see cref="TotalEstimates"/> <= 0, 0 is returned.</value>
        public uint AverageSizePerEstimate
        {
            get
            {
                // Guards the division below. A database with no estimates reports an average of 0
                // rather than dividing by zero.
                if (TotalEstimates <= 0)
                    return 0;

                // Integer division truncates, so 1,000,000,001 bytes over 2 estimates gives
                // 500,000,000.
                return Convert.ToUInt32(Math.Min(CurrentDBSpaceUsed / TotalEstimates, uint.MaxValue));
            }
        }

        /// <summary>
        /// Gets the SQL Server edition of the Estimating database.
        /// </summary>
        /// <value>The SQL Server edition of the Estimating database.</value>
        public string ServerEdition
        {
            get { return serverEdition; }
            // A null edition is stored as an empty string, so readers such as ToString never need
            // a null check on this property.
            internal set { serverEdition = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets the version of SQL Server for the Estimating database.
        /// </summary>
        /// <value>The version of SQL Server for the Estimating database.</value>
        public Version ServerVersion { get; internal set; }

        /// <summary>
        /// Gets the size of the Estimating database, in bytes.
        /// </summary>
        /// <value>The size of the database, in bytes.</value>
        public ulong CurrentDBSize { get; internal set; }

        /// <summary>
        /// Gets the amount of space, in bytes, that is currently being used in the Estimating database.
        /// </summary>
        /// <value>The amount of database space, in bytes, currently being used in the Estimating database.</value>
        public ulong CurrentDBSpaceUsed { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether the Estimating database is using SQL Server Express Edition.
        /// </summary>
        /// <value><b>true</b> if the Estimating database is using SQL Server Express Edition;
        /// otherwise <b>false</b>.</value>
        public bool IsSqlExpress { get; internal set; }

        /// <summary>
        /// Gets the maximum database size, in bytes, allowed by the SQL server version.
        /// </summary>
        /// <value>The maximum size, in bytes, allowed by the SQL server version.</value>
        public ulong MaxDatabaseSize
        {
            get { return GetMaxDatabaseSize(ServerVersion); }
        }

        /// <summary>
        /// Gets a value indicating whether if there is any space available for the Estimating database.
        /// </summary>
        /// <value><b>true</b> if there is space available for the Estimating database;
        /// otherwise <b>false</b>.</value>
        public bool HasAvailableDBSpace
        {
            get
            {
                // Only the size-limited Express edition is checked. Any other edition always
                // reports room, whatever its size.
                if (IsSqlExpress)
                {
                    // Once estimates exist, their measured average replaces the fixed
                    // 20,000,000-byte default. For example, 2,000,000,000 bytes used by 50
                    // estimates needs more than 40,000,000 free bytes beyond the reserve.
                    if (TotalEstimates > 0)
                        return CalculateHasAvailableDBSpace(CurrentDBSize, MaxDatabaseSize, DBSpaceAvailableFactor, CurrentDBSpaceUsed / TotalEstimates);
                    // With no estimates there is no average to use, so the defaults are used for
                    // both the reserve and the per-estimate size.
                    return CalculateHasAvailableDBSpace(CurrentDBSize, MaxDatabaseSize);
                }
                return true;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a warning should be displayed if the Estimating database is close to
        /// reaching its maximum size.
        /// </summary>
        /// <value><b>true</b> if the database size user should be warned; otherwise <b>false</b>.</value>
        public bool IsDBAvailableSpaceWarning
        {
            get
            {
                return CheckDBAvailableSpaceWarning(this);
            }
        }

        #endregion Properties 

        #region Methods (8) 

        // Public Static Methods (7) 

        /// <summary>
        /// Determines whether if a warning should be displayed if the Estimating database is close to
        /// reaching its maximum size.
        /// </summary>
        /// <param name="sizeInfo">An <see cref="EstimateDBSizeInfo"/> instance to retrieve database size
        /// information from.</param>
        /// <returns><b>true</b> if the passed <paramref name="sizeInfo"/> indicates the database size
        /// user should be warned; otherwise <b>false</b>.</returns>
        public static bool CheckDBAvailableSpaceWarning(EstimateDBSizeInfo sizeInfo)
        {
            if (sizeInfo == null)
                throw new ArgumentNullException("sizeInfo");

            // The warning uses the same reserve-adjusted free space as the room check. With the
            // 100,000,000 threshold, it turns on once less than 100,000,000 bytes remain above the
            // reserve, which means less than 200,000,000 raw bytes below the maximum. A
            // non-Express edition never warns.
            return sizeInfo.IsSqlExpress && CalculateAvailableDBSpace(sizeInfo.CurrentDBSize, sizeInfo.MaxDatabaseSize) < DBAvailableSpaceWarningSize;
        }

        /// <summary>
        /// Gets the maximum database size, in bytes, for the specified <paramref name="serverVersion"/>.
        /// </summary>
        /// <param name="serverVersion">The SQL Server version.</param>
        /// <returns>The maximum database size, in bytes, allowed.</returns>
        public static ulong GetMaxDatabaseSize(Version serverVersion)
        {
            // MaxDatabaseSize, and through it the Express branches of HasAvailableDBSpace and the
            // warning check, need ServerVersion to be set before they are read.
            if (serverVersion == null)
                throw new ArgumentNullException("serverVersion");

            // Version comparison goes component by component, so a version string with fewer
            // parts, such as "10.50", sorts below 10.50.1600.1 and gets the smaller limit.
            if (serverVersion < new Version("10.50.1600.1"))
                return 4295000000UL;  // SQL Server 2005 Express - 4 GB database size

            return 10737000000UL; // SQL Server 2008 R2 Express - 10 GB database size
        }

        /// <summary>
        /// Calculates the amount of DB space, in bytes, that is available to allocate in the specified Estimating database
        /// using the current <see cref="DBSpaceAvailableFactor"/> value.
        /// </summary>
        /// <param name="currentDBSize">The size of the Estimating database, in bytes, to check.</param>
        /// <param name="maxDBSize">The maximum size allowed for the Estimating database, in bytes.</param>
        /// <returns>The amount of space, in bytes, that is available in the Estimating database. If the
        /// database is full, 0 is returned.</returns>
        /// <remarks>This method calls <see cref="CalculateAvailableDBSpace(ulong,ulong,ulong)"/> with the
        /// <see cref="DBSpaceAvailableFactor"/> for the specified <paramref name="availableSpaceFactor"/>.</remarks>
        public static ulong CalculateAvailableDBSpace(ulong currentDBSize, ulong maxDBSize)
        {
            return CalculateAvailableDBSpace(currentDBSize, maxDBSize, DBSpaceAvailableFactor);
        }

        /// <summary>
        /// Calculates the amount of DB space, in bytes, that is available to allocate in the specified Estimating database
        /// using the specified <paramref name="availableSpaceFactor"/>.
        /// </summary>
        /// <param name="currentDBSize">The size of the Estimating database, in bytes, to check.</param>
        /// <param name="maxDBSize">The maximum size allowed for the Estimating database, in bytes.</param>
        /// <param name="availableSpaceFactor">The factor for which to check the database size
        /// to make sure that space is available.</param>
        /// <returns>The amount of space, in bytes, that is available in the Estimating database. If the
        /// database is full, 0 is returned.</returns>
        public static ulong CalculateAvailableDBSpace(ulong currentDBSize, ulong maxDBSize, ulong availableSpaceFactor)
        {
            // Each guard returns 0 instead of letting the unsigned subtraction below wrap around.
            // A zero maximum, a database already past its maximum, or one whose headroom is
            // smaller than the reserve factor all report no space. For example, with a maximum of
            // 10,737,000,000 and a current size of 10,600,000,000, the headroom is 137,000,000.
            // After the 100,000,000 reserve, 37,000,000 bytes are reported available.
            if (maxDBSize == 0 || currentDBSize > maxDBSize || availableSpaceFactor > (maxDBSize - currentDBSize))
                return 0;

            // The guard above makes this never negative, so the result always fits in a ulong.
            return maxDBSize - currentDBSize - availableSpaceFactor;
        }

        /// <summary>
        /// Calculates whether if space is available for the Estimating database with the maximum database size
        /// specified using the current <see cref="DBSpaceAvailableFactor"/> and <see cref="SizePerEstimate"/> values.
        /// </summary>
        /// <param name="currentDBSize">The size of the Estimating database, in bytes, to check.</param>
        /// <param name="maxDBSize">The maximum size allowed for the Estimating database, in bytes.</param>
        /// <returns><b>true</b> if space is available in the Estimating database; otherwise <b>false</b>.
        /// Keep in mind that this value may be affected by the size needed for another Estimate!</returns>
        /// <remarks>This method calls <see cref="CalculateHasAvailableDBSpace(ulong,ulong,ulong)"/> with the
        /// <see cref="DBSpaceAvailableFactor"/> for the specified <paramref name="availableSpaceFactor" />,
        /// and <see cref="SizePerEstimate"/> for the specified <paramref name="sizePerEstimate"/>.</remarks>
        public static bool CalculateHasAvailableDBSpace(ulong currentDBSize, ulong maxDBSize)
        {
            return CalculateHasAvailableDBSpace(currentDBSize, maxDBSize, DBSpaceAvailableFactor);
        }

        /// <summary>
        /// Calculates whether if space is available for the Estimating database with the maximum database size
        /// specified using the current <see cref="SizePerEstimate"/> value.
        /// </summary>
        /// <param name="currentDBSize">The size of the Estimating database, in bytes, to check.</param>
        /// <param name="maxDBSize">The maximum size allowed for the Estimating database, in bytes.</param>
        /// <param name="availableSpaceFactor">The factor for which to check the database size
        /// to make sure that space is available.</param>
        /// <returns><b>true</b> if space is available in the Estimating database; otherwise <b>false</b>.
        /// Keep in mind that this value may be affected by the size needed for another Estimate!</returns>
        /// <remarks>This method calls <see cref="CalculateHasAvailableDBSpace(ulong,ulong,ulong,ulong)"/> with the
        /// specified <paramref name="availableSpaceFactor" />, and <see cref="SizePerEstimate"/> for
        /// the specified <paramref name="sizePerEstimate"/>.</remarks>
        public static bool CalculateHasAvailableDBSpace(ulong currentDBSize, ulong maxDBSize, ulong availableSpaceFactor)
        {
            return CalculateHasAvailableDBSpace(currentDBSize, maxDBSize, availableSpaceFactor, SizePerEstimate);
        }

        /// <summary>
        /// Calculates whether if space is available for the Estimating database with the maximum database size
        /// specified.
        /// </summary>
        /// <param name="currentDBSize">The size of the Estimating database, in bytes, to check.</param>
        /// <param name="maxDBSize">The maximum size allowed for the Estimating database, in bytes.</param>
        /// <param name="availableSpaceFactor">The factor for which to check the database size
        /// to make sure that space is available.</param>
        /// <param name="sizePerEstimate">The size needed for each Estimate.</param>
        /// <returns><b>true</b> if space is available in the Estimating database; otherwise <b>false</b>.
        /// Keep in mind that this value may be affected by the size needed for another Estimate!</returns>
        public static bool CalculateHasAvailableDBSpace(ulong currentDBSize, ulong maxDBSize, ulong availableSpaceFactor, ulong sizePerEstimate)
        {
            // The comparison is strict. Available space exactly equal to the per-estimate size
            // counts as no room. In the example above, 37,000,000 > 20,000,000 gives true, while a
            // headroom of 120,000,000 would leave exactly 20,000,000 and give false.
            return CalculateAvailableDBSpace(currentDBSize, maxDBSize, availableSpaceFactor) > sizePerEstimate;
        }

        // Public Methods (1) 

        /// <summary>
        /// Gets a <see cref="String"/> that represents the current <see cref="Object"/>.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the current <see cref="Object"/>.</returns>
        public override string ToString()
        {
            // convert server name and edition, if applicable, to a string
            string serverNameAndEdition = string.Empty;
            // Without a connection, no server name is added, and the string starts with the
            // edition or the version instead.
            if (ConnectionInfo != null)
            {
                var instanceConnectionInfo = ConnectionInfoNavigator.GetInstanceConnectionInfo(ConnectionInfo);
                serverNameAndEdition += instanceConnectionInfo.Name;
            }

            if (!string.IsNullOrEmpty(ServerEdition))
            {
                // The separator is added only when something precedes it, so no leading " - "
                // appears when earlier parts are empty.
                if (!string.IsNullOrEmpty(serverNameAndEdition))
                    serverNameAndEdition += " - ";
                serverNameAndEdition += ServerEdition;
            }

            if (ServerVersion != null)
            {
                if (!string.IsNullOrEmpty(serverNameAndEdition))
                    serverNameAndEdition += " - ";
                serverNameAndEdition += ServerVersion.ToString();
            }

            // HasAvailableDBSpace is evaluated here, so formatting an Express instance needs
            // ServerVersion set, just as the property does.
            return string.Format(CultureInfo.CurrentCulture,
                "<EstimateDBSizeInfo>: Server='{0}', TotalEstimates='{1}', CurrentDatabaseSize='{2}', HasAvailableSpace='{3}'",
                serverNameAndEdition, TotalEstimates, CurrentDBSize, HasAvailableDBSpace);
        }

        #endregion Methods 
    }
}
