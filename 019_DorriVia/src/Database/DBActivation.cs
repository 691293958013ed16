/*
 * Records, checks and clears a license activation stamp kept in a database's construct info row.
 * Activate validates the registration name, serial number, publisher and activation code, builds a
 * DBActivationInfo from the build info, the login name and a fresh timestamp, and writes it as a
 * TripleDES-encrypted string (PrimaryData) plus a hash of its upper-cased text (SecondaryData).
 * Validate reads both back, decrypts the record, puts in the live build id, database name and
 * registration name, recomputes the code and hash, and compares them; Deactivate blanks both. Each
 * public operation first authenticates the client through a ServerAuthentication that the
 * constructor sets up and Dispose releases, and turns failures into DBActivationException. DBMutex
 * holds a named lock through a stored procedure inside an open SQL transaction for as long as the
 * object lives.
 */
using Sage;
using Sage.Platform.EventLogging;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using DorriVia.Data;
using DorriVia.Licensing;
using DorriVia.Licensing.Internal;
using DorriVia.Resources;
using DorriVia.Security;
using Sage.Security.Cryptography;

namespace DorriVia.Database
{
    #region DBActivation

    /// <summary>
    /// Provides database activation functionality.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DBActivation : IDisposable
    {
        #region Public

        /// <summary>
        /// Initialize a new instance of the DBActivation class.
        /// </summary>
        /// <exception cref="T:System.Security.SecurityException">
        /// The calling assembly lacks a required pemission.
        /// </exception>
        public DBActivation()
        {
            // Runs first so that Setup on the server authentication is reached only when the
            // calling assembly passes this check.
            AssemblySecurityUtility.ValidateCallingAssembly();

            // The field was already built by its initializer; Setup must run here because every
            // public method below calls AuthenticateClient on it.
            serverAuthentication.Setup();
        }

        /// <summary>
        /// Gets the user-defined serial number.
        /// </summary>
        /// <value>
        /// The user-defined serial number.
        /// </value>
        public static string UserDefinedSerialNumber
        {
            // Compared case-insensitively by IsUserDefinedSerialNumber, so "db-user" also counts.
            // Validation pairs this serial with an empty publisher, and every other serial with a
            // non-empty one.
            get { return "DB-USER"; }
        }

        #endregion

        #region Internal

        /// <summary>
        /// Gets the current registration name.
        /// </summary>
        /// <value>
        /// The current registration name.
        /// </value>
        /// <exception cref="T:DorriVia.Licensing.RegistrationException">
        /// Registration failed.
        /// </exception>
        internal static string CurrentRegistrationName
        {
            // May throw RegistrationException; Validate and TryTestExistingDBActivation read it to
            // recompute activation codes against the registration now in force.
            get { return CapabilityGatekeeper.RegistrationName; }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Release resources.
        /// </summary>
        public void Dispose()
        {
            // The flag and the nulled field make a second Dispose call do nothing.
            if (disposed == false)
            {
                if (serverAuthentication != null)
                {
                    serverAuthentication.Dispose();
                    serverAuthentication = null;
                }

                disposed = true;
            }
        }

        #endregion

        #region Activation

        /// <summary>
        /// Activate database.
        /// </summary>
        /// <param name="connectionInfo">
        /// The connection information of a database.
        /// </param>
        /// <param name="registrationName">
        /// The registration name.
        /// </param>
        /// <param name="serialNumber">
        /// The serial number.
        /// </param>
        /// <param name="activationCode">
        /// The activation code.
        /// </param>
        /// <param name="publisher">
        /// The publisher.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="connectionInfo"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="registrationName"/> is a null reference (Nothing in Visual Basic) or empty.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serialNumber"/> is a null reference (Nothing in Visual Basic) or empty.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="activationCode" /> equals zero.
        /// </exception>
        public void Activate(StandardDBConnectionInfo connectionInfo, string registrationName,
                             string serialNumber, uint activationCode, string publisher)
        {
            // The null check sits outside the try, so it surfaces as ArgumentNullException rather
            // than being wrapped.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            // Passing true makes a blank name, blank serial or zero code raise argument
            // exceptions, while a publisher mismatch or a wrong code still raises
            // DBActivationException. This call is outside the try, so none of these are rewrapped.
            Validate(registrationName, serialNumber, activationCode, publisher, true);

            try
            {
                // Inside the try so that a RegistrationException from authentication goes through
                // ThrowRegistrationException.
                serverAuthentication.AuthenticateClient();

                // The factory is disposed when this block ends, after the entity has been written.
                using (var operationsFactory = connectionInfo.CreateServiceStrategyFactory())
                {
                    var readOptions = new EntityReadOptions();
                    var readCacheSet = new EntityReadCacheSet(connectionInfo, readOptions);

                    var standardDBOperations = operationsFactory.CreateStandardDBServiceStrategy(connectionInfo, readOptions, readCacheSet);
                    var buildInfo = standardDBOperations.ReadBuildInfo();

                    // The build's data source id goes into the stored record and its hash, so an
                    // empty id is refused before anything is written.
                    if (buildInfo.GlobalDataSourceId == Guid.Empty)
                    {
                        string message = DBActivationStrings.InvalidGlobalDataSourceIdMsg;
                        throw new DBActivationException(DBActivationError.InvalidGlobalDataSourceId, message);
                    }

                    var constructInfo = standardDBOperations.ReadConstructInfo();

                    // The same moment is stored twice: in the construct row's LastModifiedAt and,
                    // as ticks, inside the encrypted record. Validate rejects the stamp when the
                    // two differ by more than half a minute.
                    constructInfo.LastModifiedAt = DateTime.Now;

                    var instanceOperations = operationsFactory.CreateInstanceServiceStrategy(connectionInfo.InstanceConnectionInfo);

                    string username = instanceOperations.ReadLoginName();

                    // Version is not set here, so the record gets the default CurrentVersion,
                    // "2.0".
                    var activationInfo = new DBActivationInfo
                    {
                        Username = username,
                        GlobalDataSourceId = buildInfo.GlobalDataSourceId,
                        DBActivationCode = activationCode,
                        DBName = connectionInfo.Name,
                        DBSerialNumber = serialNumber,
                        RegistrationName = registrationName,
                        LastModifiedDateTicks = constructInfo.LastModifiedAt.Value.Ticks,
                        DBPublisher = publisher
                    };

                    // Encrypted form of the record's semicolon text; Validate decrypts it with
                    // ConvertValueD.
                    constructInfo.PrimaryData = ConvertValueE(activationInfo);
                    // Hash of the same text, upper-cased; Validate recomputes it from live values
                    // and must get an ordinal match.
                    constructInfo.SecondaryData = ComputeDBHashValue(activationInfo);

                    standardDBOperations.WriteEntity(constructInfo);
                }
            }
            catch (FormatException exception)
            {
                // The Throw helpers always throw, so no catch block here falls through to the
                // method end.
                ThrowFormatException(exception);
            }
            catch (RegistrationException exception)
            {
                ThrowRegistrationException(exception);
            }
            catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                // Any other exception that ExceptionHelper accepts is reported as a communication
                // failure, with its message embedded.
                ThrowCommunicationException(exception);
            }
        }

        /// <summary>
        /// Deactivate database.
        /// </summary>
        /// <param name="connectionInfo">
        /// The connection information of a database.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="connectionInfo"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public void Deactivate(StandardDBConnectionInfo connectionInfo)
        {
            // Mirrors Activate's argument check, outside the try.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            try
            {
                // Deactivation needs the same client authentication as activation.
                serverAuthentication.AuthenticateClient();

                using (var operationsFactory = connectionInfo.CreateServiceStrategyFactory())
                {
                    var readOptions = new EntityReadOptions();
                    var readCacheSet = new EntityReadCacheSet(connectionInfo, readOptions);

                    var standardDBOperations = operationsFactory.CreateStandardDBServiceStrategy(connectionInfo, readOptions, readCacheSet);
                    var buildInfo = standardDBOperations.ReadBuildInfo();

                    // Deactivation is still refused for a database whose build info has no data
                    // source id.
                    if (buildInfo.GlobalDataSourceId == Guid.Empty)
                    {
                        string message = DBActivationStrings.InvalidGlobalDataSourceIdMsg;
                        throw new DBActivationException(DBActivationError.InvalidGlobalDataSourceId, message);
                    }

                    var constructInfo = standardDBOperations.ReadConstructInfo();

                    // The timestamp is refreshed while both stored fields are blanked; Validate
                    // then reports DBNotActivated because it checks for empty PrimaryData or
                    // SecondaryData.
                    constructInfo.LastModifiedAt = DateTime.Now;
                    constructInfo.PrimaryData = string.Empty;
                    constructInfo.SecondaryData = string.Empty;

                    standardDBOperations.WriteEntity(constructInfo);
                }
            }
            catch (RegistrationException exception)
            {
                // There is no FormatException handler here, because nothing is decrypted or parsed
                // on this path.
                ThrowRegistrationException(exception);
            }
            catch (Exception exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                ThrowCommunicationException(exception);
            }
        }

        /// <summary>
        /// Validates activation of database.
        /// </summary>
        /// <param name="connectionInfo">
        /// The connection information of a database.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="connectionInfo"/> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public void Validate(StandardDBConnectionInfo connectionInfo)
        {
            // Checks the stored stamp against the live database and registration; it returns
            // silently when valid, reactivates in one narrow case, and otherwise throws
            // DBActivationException.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            try
            {
                serverAuthentication.AuthenticateClient();

                // Reads through StandardDBService directly instead of the factory used by Activate
                // and Deactivate.
                var standardDBOperations = new StandardDBService(connectionInfo);
                var buildInfo = standardDBOperations.ReadBuildInfo();
                var constructInfo = standardDBOperations.ReadConstructInfo();

                if (buildInfo.GlobalDataSourceId == Guid.Empty)
                {
                    throw new DBActivationException(DBActivationError.InvalidGlobalDataSourceId, DBActivationStrings.InvalidGlobalDataSourceIdMsg);
                }

                // Any one missing piece (cipher text, hash or timestamp) counts as never
                // activated, which is also the state Deactivate leaves behind.
                if (string.IsNullOrEmpty(constructInfo.PrimaryData) || string.IsNullOrEmpty(constructInfo.SecondaryData) || constructInfo.LastModifiedAt.HasValue == false)
                {
                    throw new DBActivationException(DBActivationError.DBNotActivated, DBActivationStrings.DBNotActivatedMsg);
                }

                // Decryption and parsing can fail with FormatException (mapped to
                // InvalidDBActivationInfo) or with DBActivationException for a bad field count or
                // unsupported version.
                var activationInfo = ConvertValueD(constructInfo.PrimaryData);

                // Live values replace the stored ones, so the recomputed hash matches only if the
                // stamp was written for this same data source id, database name and registration
                // name. Reading CurrentRegistrationName may throw RegistrationException.
                activationInfo.GlobalDataSourceId = buildInfo.GlobalDataSourceId;
                activationInfo.DBName = connectionInfo.Name;
                activationInfo.RegistrationName = CurrentRegistrationName;

                // A decrypted publisher equal to the current registration name ends validation at
                // once, skipping the hash and timestamp checks.
                if (activationInfo.DBPublisher == activationInfo.RegistrationName)
                {
                    return;
                }

                // Recalculate the activation code using the current registration name.
                activationInfo.DBActivationCode = EstimatingSecurity.CalcActivationCode(
                    activationInfo.DBSerialNumber,
                    activationInfo.RegistrationName,
                    activationInfo.DBPublisher);

                // Stored ticks minus the column timestamp. For example, a record stamped 10:00:00
                // against a column reading 10:00:20 gives −20 s, about 0.33 minutes, which passes
                // the 0.5-minute limit; 10:01:00 in the column would fail it.
                var span = new DateTime(activationInfo.LastModifiedDateTicks) - constructInfo.LastModifiedAt.Value;
                int compareResult =
                    string.Compare(
                        ComputeDBHashValue(activationInfo),
                        constructInfo.SecondaryData,
                        StringComparison.Ordinal);

                // Registration names longer than 30 characters get a second try using only their
                // first 30 characters, the same fallback the static Validate applies. For example,
                // a 40-character name is retried as Substring(0, 30).
                if (compareResult != 0 && activationInfo.RegistrationName.Length > 30)
                {
                    activationInfo.DBActivationCode = EstimatingSecurity.CalcActivationCode(
                        activationInfo.DBSerialNumber,
                        activationInfo.RegistrationName.Substring(0, 30),
                        activationInfo.DBPublisher);

                    compareResult =
                        string.Compare(
                            ComputeDBHashValue(activationInfo),
                            constructInfo.SecondaryData,
                            StringComparison.Ordinal);
                }

                // True when the user-defined serial carries a publisher, or when a commercial
                // serial has none.
                bool isLegacyAuthenticationMismatch = (IsUserDefinedSerialNumber(activationInfo.DBSerialNumber) != string.IsNullOrEmpty(activationInfo.DBPublisher));
                // Any failed check (clock drift over half a minute, hash mismatch or publisher
                // pairing) leads either to reactivation or to rejection.
                if ((Math.Abs(span.TotalMinutes) > 0.5) || (compareResult != 0) || isLegacyAuthenticationMismatch)
                {
                    // The stored activation data does not match. A database with the user-defined serial number
                    // whose other details still match is silently reactivated; anything else is rejected.
                    if (IsUserDefinedSerialNumber(activationInfo.DBSerialNumber) &&
                        activationInfo.GlobalDataSourceId == buildInfo.GlobalDataSourceId &&
                        string.Compare(activationInfo.DBName, connectionInfo.Name, StringComparison.Ordinal) == 0 &&
                        string.IsNullOrEmpty(activationInfo.DBPublisher) &&
                        Math.Abs(span.TotalMinutes) <= 0.5)
                    {
                        // Reactivation needs the EditStandardDatabaseSecuredFeature right, checked
                        // against SqlSessionInfo.EstimateDBConnectionInfo rather than the
                        // connectionInfo argument.
                        if (AuthorizationManager.IsAuthorizedTo<EditStandardDatabaseSecuredFeature>(SqlSessionInfo.EstimateDBConnectionInfo))
                        {
                            // Rewrites the stamp with the current registration name, the code
                            // recalculated above (the 30-character one if that retry ran) and a
                            // new timestamp. Activate's own check passes because the serial is
                            // user-defined and the publisher is empty.
                            Activate(connectionInfo,
                                activationInfo.RegistrationName,
                                activationInfo.DBSerialNumber,
                                activationInfo.DBActivationCode,
                                activationInfo.DBPublisher);
                        }
                        else
                        {
                            // The message names the database whose stamp could not be renewed.
                            string message =
                                string.Format(CultureInfo.CurrentCulture,
                                              DBActivationStrings.ReactiveNoRightsMsg, connectionInfo.Name);
                            throw new DBActivationException(DBActivationError.Unauthorized, message);
                        }
                    }
                    else
                    {
                        // Any mismatch outside the reactivation case ends here.
                        throw new DBActivationException(DBActivationError.InvalidChecksum, DBActivationStrings.InvalidChecksumMsg);
                    }
                }
            }
            catch (FormatException exception)
            {
                // Exceptions are tested in order: FormatException, then RegistrationException,
                // then DbException.
                ThrowFormatException(exception);
            }
            catch (RegistrationException exception)
            {
                ThrowRegistrationException(exception);
            }
            catch (DbException exception) when (ExceptionHelper.IsCatchableExceptionType(exception))
            {
                // Only DbException is wrapped here; other exceptions, including
                // DBActivationException thrown above, leave this method unchanged.
                ThrowCommunicationException(exception);
            }
        }

        /// <summary>
        /// Determines whether the specified serial number is a commercial database serial number.
        /// </summary>
        /// <param name="serialNumber">
        /// The serial number.
        /// </param>
        /// <returns>
        /// <see langword="true"/> to indicate that the specified serial number is a commercial database serial number;
        /// otherwise, <see langword="false"/>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="serialNumber" /> is a null reference (Nothing in Visual Basic).
        /// </exception>
        public bool IsCommercialDBSerialNumber(string serialNumber)
        {
            // An empty string also raises ArgumentNullException, not only null.
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException("serialNumber");
            }

            try
            {
                // Authenticates even though the answer depends only on the text, so an
                // unauthenticated caller cannot query it.
                serverAuthentication.AuthenticateClient();
                return !IsUserDefinedSerialNumber(serialNumber);
            }
            catch (RegistrationException exception)
            {
                // Every registration error becomes Unauthorized here, unlike
                // ThrowRegistrationException, which separates the error kinds. The message
                // includes the managed thread id.
                string message = string.Format(CultureInfo.CurrentCulture, DBActivationStrings.NotAuthorizedMsg, Thread.CurrentThread.ManagedThreadId);
                throw new DBActivationException(DBActivationError.Unauthorized, message, exception);
            }
        }

        #endregion

        #region Internal Implementation

        /// <summary>
        /// Throws on null or empty input, so callers must check blanks first, as the static
        /// Validate does.
        /// </summary>
        internal static bool IsUserDefinedSerialNumber(string serialNumber)
        {
            if (string.IsNullOrEmpty(serialNumber))
            {
                throw new ArgumentNullException("serialNumber");
            }

            // Ordinal and case-insensitive: "Db-User" matches, while "DB-USER " with a trailing
            // space does not.
            return (string.Compare(UserDefinedSerialNumber, serialNumber, StringComparison.OrdinalIgnoreCase) == 0);
        }

        #endregion

        #region Private

        /// <summary>
        /// Variant used where every failure must surface as DBActivationException rather than as an
        /// argument exception.
        /// </summary>
        internal static void Validate(string registrationName, string serialNumber,
                                      uint activationCode, string publisher)
        {
            Validate(registrationName, serialNumber, activationCode, publisher, false);
        }

        /// <summary>
        /// Checks run in a fixed order: name, serial, publisher pairing, non-zero code, then code
        /// match. The serial must be checked for blanks before IsUserDefinedSerialNumber, which
        /// throws on empty input.
        /// </summary>
        internal static void Validate(string registrationName, string serialNumber,
                                      uint activationCode, string publisher, bool throwArgException)
        {
            if (string.IsNullOrEmpty(registrationName))
            {
                if (throwArgException)
                {
                    throw new ArgumentNullException("registrationName", DBActivationStrings.RegistrationNameBlankMsg);
                }

                throw new DBActivationException(DBActivationStrings.RegistrationNameBlankMsg);
            }

            if (string.IsNullOrEmpty(serialNumber))
            {
                if (throwArgException)
                {
                    throw new ArgumentNullException("serialNumber", DBActivationStrings.SerialNumberBlankMsg);
                }

                throw new DBActivationException(DBActivationStrings.SerialNumberBlankMsg);
            }

            // For example, serial "DB-USER" with publisher "X" fails, and so does a commercial
            // serial with an empty publisher.
            if (IsUserDefinedSerialNumber(serialNumber) != string.IsNullOrEmpty(publisher))
            {
                throw new DBActivationException(DBActivationStrings.InvalidPublisherMsg);
            }

            if (activationCode == 0)
            {
                if (throwArgException)
                {
                    throw new ArgumentException(DBActivationStrings.ActivationCodeNonZeroMsg, "activationCode");
                }

                throw new DBActivationException(DBActivationStrings.ActivationCodeNonZeroMsg);
            }

            // The expected code is derived from serial, name and publisher; the caller's code must
            // equal it exactly.
            uint calculatedActivationCode = EstimatingSecurity.CalcActivationCode(serialNumber, registrationName, publisher);

            // The 30-character retry happens only after the full name has failed, so short names
            // get one calculation.
            if (calculatedActivationCode != activationCode && registrationName.Length > 30)
            {
                calculatedActivationCode = EstimatingSecurity.CalcActivationCode(
                    serialNumber,
                    registrationName.Substring(0, 30),
                    publisher);
            }

            if (calculatedActivationCode != activationCode)
            {
                throw new DBActivationException(DBActivationError.InvalidActivationCode, DBActivationStrings.InvalidActivationCodeMsg);
            }
        }

        /// <summary>
        /// Returns true when the record's publisher equals the current registration name, or when
        /// its stored code matches one recalculated from the full or 30-character name. It never
        /// throws for a non-null argument.
        /// </summary>
        internal static bool TryTestExistingDBActivation(DBActivationInfo info)
        {
            if (info == null)
            {
                throw new ArgumentNullException("info");
            }

            try
            {
                // The registration name property may throw an exception if the Estimating registration code is corrupt.
                string registrationName = CurrentRegistrationName;
                // An empty registration name or serial gives false without any calculation.
                if (string.IsNullOrEmpty(registrationName) == false && string.IsNullOrEmpty(info.DBSerialNumber) == false)
                {
                    if (registrationName == info.DBPublisher)
                    {
                        return true;
                    }

                    uint activationCode = EstimatingSecurity.CalcActivationCode(info.DBSerialNumber, registrationName, info.DBPublisher);

                    if (info.DBActivationCode != activationCode && registrationName.Length > 30)
                    {
                        activationCode = EstimatingSecurity.CalcActivationCode(
                            info.DBSerialNumber,
                            registrationName.Substring(0, 30),
                            info.DBPublisher);
                    }

                    return info.DBActivationCode == activationCode;
                }
            }
            catch
            {
            }

            // Reached on empty inputs and after any exception swallowed above.
            return false;
        }

        /// <summary>
        /// Returns the decrypted record with no build-id, hash or timestamp check. An empty
        /// PrimaryData yields an empty DBActivationInfo rather than an error.
        /// </summary>
        internal DBActivationInfo GetDBActivationInfo(StandardDBConnectionInfo connectionInfo)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            try
            {
                serverAuthentication.AuthenticateClient();

                var standardDB = new StandardDBService(connectionInfo);
                var constructInfo = standardDB.ReadConstructInfo();

                // Values are returned as stored; nothing is replaced with live values, unlike in
                // Validate.
                DBActivationInfo info = ConvertValueD(constructInfo.PrimaryData);
                return info;
            }
            catch (RegistrationException exception)
            {
                // Every registration error is reported as Unauthorized.
                string message = string.Format(CultureInfo.CurrentCulture, DBActivationStrings.NotAuthorizedMsg, Thread.CurrentThread.ManagedThreadId);
                throw new DBActivationException(DBActivationError.Unauthorized, message, exception);
            }
            catch (FormatException exception)
            {
                // Parse errors inside the record are reported as invalid activation info.
                throw new DBActivationException(DBActivationError.InvalidDBActivationInfo, DBActivationStrings.InvalidDBActivationInfoMsg, exception);
            }
            catch (Exception exception)
            {
                // Throw DBActivationException type
                throw new DBActivationException(
                    DBActivationError.CommunicationFailure,
                    string.Format(CultureInfo.CurrentCulture, DBActivationStrings.DBExceptionMsg, exception.Message),
                    exception);
            }
        }

        /// <summary>
        /// Inverse of ConvertValueE; both must derive the same key and IV, so the derivation has to
        /// change in both places at once.
        /// </summary>
        private static DBActivationInfo ConvertValueD(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                // Uses the parameterless constructor, so the calling-assembly check still runs for
                // an empty value.
                return new DBActivationInfo();
            }
            // TripleDES takes a 24-byte (192-bit) key and an 8-byte IV matching its 64-bit block;
            // the native helpers fill these unmanaged buffers.
            IntPtr key = Marshal.AllocHGlobal(24), iv = Marshal.AllocHGlobal(8);
            try
            {
                // Key and IV both come from the ordinal hash of the reversed resource string, each
                // through a different native routine.
                SafeNativeMethods.GetBytes1(
                    StringHelper.GetOrdinalHashCode(
                        new string(DBActivationStrings.ELHValue.ToCharArray().Reverse().ToArray())),
                        4, key);
                SafeNativeMethods.GetBytes2(
                    StringHelper.GetOrdinalHashCode(
                        new string(DBActivationStrings.ELHValue.ToCharArray().Reverse().ToArray())),
                        4, iv);
                // Copies the native bytes into managed arrays, since the encryption API takes byte
                // arrays.
                byte[] keyData = new byte[24], ivData = new byte[8];
                // Get the keyData out of native memory and into managed memory
                for (var i = 0; i < keyData.Length; i++)
                {
                    keyData[i] = Marshal.ReadByte(key, i);
                }
                // Get the iv out of native memory and into managed memory
                for (var i = 0; i < ivData.Length; i++)
                {
                    ivData[i] = Marshal.ReadByte(iv, i);
                }
                // The decrypted text is parsed by the string constructor, which enforces the field
                // count and version range.
                return new DBActivationInfo(
                    StringEncryption.DecryptString(
                        value, CryptoAlgorithm.TripleDES, keyData, ivData));
            }
            finally
            {
                // Freed in finally, so the unmanaged buffers are released even when decryption or
                // parsing throws.
                Marshal.FreeHGlobal(key);
                Marshal.FreeHGlobal(iv);
            }
        }

        /// <summary>
        /// Encrypts the record's ToString text with the same key and IV derivation as
        /// ConvertValueD.
        /// </summary>
        private static string ConvertValueE(DBActivationInfo info)
        {
            IntPtr key = Marshal.AllocHGlobal(24), iv = Marshal.AllocHGlobal(8);
            try
            {
                SafeNativeMethods.GetBytes1(
                    StringHelper.GetOrdinalHashCode(
                        new string(DBActivationStrings.ELHValue.ToCharArray().Reverse().ToArray())),
                        4, key);
                SafeNativeMethods.GetBytes2(
                    StringHelper.GetOrdinalHashCode(
                        new string(DBActivationStrings.ELHValue.ToCharArray().Reverse().ToArray())),
                        4, iv);
                byte[] keyData = new byte[24], ivData = new byte[8];
                // Get the keyData out of native memory and into managed memory
                for (var i = 0; i < keyData.Length; i++)
                {
                    keyData[i] = Marshal.ReadByte(key, i);
                }
                // Get the iv out of native memory and into managed memory
                for (var i = 0; i < ivData.Length; i++)
                {
                    ivData[i] = Marshal.ReadByte(iv, i);
                }
                // The cipher text carries every field, including the ticks, which Validate
                // compares with the column timestamp.
                return
                    StringEncryption.EncryptString(
                        info.ToString(), CryptoAlgorithm.TripleDES, keyData, ivData);
            }
            finally
            {
                Marshal.FreeHGlobal(key);
                Marshal.FreeHGlobal(iv);
            }
        }

        /// <summary>
        /// Upper-casing with the invariant culture before hashing makes fields that differ only in
        /// case, such as "abc" and "ABC", hash the same.
        /// </summary>
        private static string ComputeDBHashValue(DBActivationInfo info)
        {
            return Hasher.ComputeHash(info.ToString().ToUpperInvariant());
        }

        /// <summary>
        /// Always throws; the inner exception is kept and its message is inserted into the resource
        /// text.
        /// </summary>
        private static void ThrowCommunicationException(Exception exception)
        {
            throw new DBActivationException(
                DBActivationError.CommunicationFailure,
                string.Format(
                    CultureInfo.CurrentCulture,
                    DBActivationStrings.DBExceptionMsg,
                    exception.Message),
                exception);
        }

        /// <summary>
        /// Maps the registration error: an invalid name becomes InvalidRegistrationName,
        /// impersonation or domain/user failures become Unauthorized, and anything else becomes
        /// EnvironmentFailure. It always throws.
        /// </summary>
        private static void ThrowRegistrationException(RegistrationException exception)
        {
            if (exception.Error == RegistrationError.RegistrationNameIsInvalid)
            {
                throw new DBActivationException(DBActivationError.InvalidRegistrationName, DBActivationStrings.NotRegisteredMsg, exception);
            }

            if (exception.Error == RegistrationError.ImpersonationFailed ||
                exception.Error == RegistrationError.DomainOrUserNameIsInvalid)
            {
                string message = string.Format(CultureInfo.CurrentCulture, DBActivationStrings.NotAuthorizedMsg, Thread.CurrentThread.ManagedThreadId);
                throw new DBActivationException(DBActivationError.Unauthorized, message, exception);
            }

            throw new DBActivationException(DBActivationError.EnvironmentFailure, DBActivationStrings.EnvironmentMsg, exception);
        }

        /// <summary>
        /// Always throws, keeping the original exception as the inner one.
        /// </summary>
        private static void ThrowFormatException(FormatException exception)
        {
            throw new DBActivationException(DBActivationError.InvalidDBActivationInfo, DBActivationStrings.InvalidDBActivationInfoMsg, exception);
        }
        #endregion

        #region Private (instance)

        /// <summary>
        /// Built by the field initializer, which in C# runs before the constructor body, so this
        /// object exists before the calling-assembly check; Setup runs only after that check
        /// passes.
        /// </summary>
        private ServerAuthentication serverAuthentication = ServerAuthentication.BuildSqlDBRegistrationServer();
        private bool disposed;

        #endregion
    }

    #endregion

    #region DBActivationInfo

    /// <summary>
    /// Activation record that travels as semicolon-separated text: version, user, data source id,
    /// serial, code, database name, registration name and ticks, followed by the publisher when
    /// there is one.
    /// </summary>
    internal sealed class DBActivationInfo
    {
        #region Public

        /// <summary>
        /// Runs the calling-assembly check; the string constructor does not call this one.
        /// </summary>
        public DBActivationInfo()
        {
            AssemblySecurityUtility.ValidateCallingAssembly();
        }

        /// <summary>
        /// A null or empty value leaves the defaults: Version "2.0", empty strings and zero
        /// numbers.
        /// </summary>
        public DBActivationInfo(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                // Because empty entries are dropped, a blank field shortens the list instead of
                // leaving an empty slot. Eight parts means there is no publisher, nine means the
                // publisher follows the ticks.
                string[] components = value.Split(new[] {";"}, StringSplitOptions.RemoveEmptyEntries);
                if (components.Length == 8 || components.Length == 9)
                {
                    Version = components[0];
                    // Version limits are compared as ordinal strings, character by character. For
                    // example, "1.5" is accepted and "2.1" is rejected.
                    if (string.Compare(Version, MinimumVersion, StringComparison.Ordinal) < 0 ||
                        string.Compare(Version, CurrentVersion, StringComparison.Ordinal) > 0)
                    {
                        string message = string.Format(
                            CultureInfo.CurrentCulture,
                            DBActivationStrings.UnsupportedVersionMsg,
                            Version);

                        throw new DBActivationException(DBActivationError.UnsupportedVersion, message);
                    }

                    Username = components[1];
                    // A malformed id or number raises FormatException, which DBActivation turns
                    // into InvalidDBActivationInfo.
                    GlobalDataSourceId = new Guid(components[2]);
                    DBSerialNumber = components[3];
                    // Reads back the code that ToString wrote through FormatDBActivationCode,
                    // using invariant culture.
                    DBActivationCode = Convert.ToUInt32(components[4], CultureInfo.InvariantCulture);
                    DBName = components[5];
                    RegistrationName = components[6];
                    LastModifiedDateTicks = Convert.ToInt64(components[7], CultureInfo.InvariantCulture);

                    // A record with eight parts keeps the empty default publisher.
                    if (components.Length == 9)
                    {
                        DBPublisher = components[8];
                    }
                }
                else
                {
                    string message = DBActivationStrings.InvalidDBActivationInfoMsg;
                    throw new DBActivationException(DBActivationError.InvalidDBActivationInfo, message);
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lower bound, inclusive, for versions the string constructor accepts.
        /// </summary>
        public static string MinimumVersion
        {
            get { return "1.0"; }
        }

        /// <summary>
        /// Upper bound for accepted versions, and the version new records carry by default.
        /// </summary>
        public static string CurrentVersion
        {
            get { return "2.0"; }
        }

        /// <summary>
        /// Like the other string properties here, the setter turns null into empty, so ToString and
        /// the comparisons never see null.
        /// </summary>
        public string Version
        {
            get { return version; }
            set { version = value ?? string.Empty; }
        }

        public string Username
        {
            get { return userName; }
            set { userName = value ?? string.Empty; }
        }

        /// <summary>
        /// Part of the serialized text and so of the hash; Validate overwrites it with the live
        /// build value.
        /// </summary>
        public Guid GlobalDataSourceId { get; set; }

        public string DBSerialNumber
        {
            get { return databaseSerialNumber; }
            set { databaseSerialNumber = value ?? string.Empty; }
        }

        /// <summary>
        /// Zero here means no code; activation itself refuses a zero code.
        /// </summary>
        public uint DBActivationCode { get; set; }

        public string DBPublisher
        {
            get { return databasePublisher; }
            set { databasePublisher = value ?? string.Empty; }
        }

        public string DBName
        {
            get { return databaseName; }
            set { databaseName = value ?? string.Empty; }
        }

        public string RegistrationName
        {
            get { return registrationName; }
            set { registrationName = value ?? string.Empty; }
        }

        public long LastModifiedDateTicks { get; set; }

        /// <summary>
        /// True only when every field except the publisher is filled in; the publisher may be empty
        /// for user-defined serials.
        /// </summary>
        public bool HasActivationInfo
        {
            get
            {
                return
                    string.IsNullOrEmpty(Version) == false &&
                    string.IsNullOrEmpty(Username) == false &&
                    string.IsNullOrEmpty(DBSerialNumber) == false &&
                    string.IsNullOrEmpty(DBName) == false &&
                    string.IsNullOrEmpty(RegistrationName) == false &&
                    LastModifiedDateTicks != 0 &&
                    GlobalDataSourceId != Guid.Empty &&
                    DBActivationCode != 0;
            }
        }

        #endregion

        #region Object Overrides

        /// <summary>
        /// Field order must match the string constructor's indexes, and the result is the exact
        /// input to both encryption and hashing.
        /// </summary>
        public override string ToString()
        {
            // Formatted through EstimatingSecurity, and parsed back with Convert.ToUInt32 when the
            // record is read.
            string formattedActivationCode = EstimatingSecurity.FormatDBActivationCode(DBActivationCode);

            var components = new[]
            {
                Version,
                Username,
                GlobalDataSourceId.ToString(),
                DBSerialNumber,
                formattedActivationCode,
                DBName,
                RegistrationName,
                LastModifiedDateTicks.ToString(CultureInfo.InvariantCulture)
            };

            string value = string.Join(";", components);

            // The publisher is appended only when non-empty, giving the eight- or nine-part forms
            // the constructor accepts.
            if (string.IsNullOrEmpty(DBPublisher) == false)
            {
                value += ";" + DBPublisher;
            }

            return value;
        }

        #endregion

        #region Private

        /// <summary>
        /// New records default to the current format version.
        /// </summary>
        private string version = CurrentVersion;
        private string userName = string.Empty;
        private string databaseSerialNumber = string.Empty;
        private string databasePublisher = string.Empty;
        private string databaseName = string.Empty;
        private string registrationName = string.Empty;
        #endregion
    }

    #endregion

    #region DBMutex

    /// <summary>
    /// Named database lock held for the lifetime of the object: a stored procedure takes it inside
    /// an open transaction, and disposing rolls that transaction back and closes the connection.
    /// </summary>
    internal sealed class DBMutex : IDisposable
    {
        #region Public

        /// <summary>
        /// Longest name the constructor accepts.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumNameLength = 450;

        /// <summary>
        /// Lock names used for editing security settings and editing the standard database.
        /// </summary>
        internal const string EditSecurityMutexName = "EditSecurity";
        internal const string EditStandardDBMutexName = "EditStandardDB";

        /// <exception cref="ArgumentNullException">
        /// <paramref name="connectionInfo" /> <c>==</c> <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="name" /> <c>==</c> <see langword="null"/>.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="name"/> is of zero length.
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <paramref name="name" />.<see cref="string.Length"/> is greater than
        /// <see cref="MaximumNameLength"/>.
        /// </exception>
        public DBMutex(DBConnectionInfo connectionInfo, string name)
        {
            // Argument checks run before any connection is opened.
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            if (name.Length == 0)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, DatabaseStrings.InvalidBlankStringMsg, "name"),
                    "name");
            }

            if (name.Length > MaximumNameLength)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.CurrentCulture, DatabaseStrings.DBMutexNameTooLong, MaximumNameLength),
                    "name");
            }

            // This connection is owned by the mutex from here on and is reached later only through
            // transaction.Connection.
            var connection = connectionInfo.CreateOpenConnection();

            try
            {
                // The lock lives as long as this transaction does.
                transaction = connection.BeginTransaction();
                Acquire(connectionInfo.InstanceConnectionInfo.CommandTimeoutSeconds, name);
            }
            catch
            {
                // On any failure, including another holder of the lock, the transaction and
                // connection are released before rethrowing. transaction may still be null if
                // BeginTransaction failed, which Dispose accepts.
                Dispose(connection, transaction);
                throw;
            }
        }

        /// <summary>
        /// Row id returned by the stored procedure when the lock was taken.
        /// </summary>
        public Guid GlobalRowIdentifier { get; private set; }

        /// <summary>
        /// Returns null only when another holder has the lock; argument and database errors still
        /// propagate. An empty name raises ArgumentNullException here, not the constructor's
        /// ArgumentException.
        /// </summary>
        public static DBMutex CreateMutex(DBConnectionInfo connectionInfo, string name)
        {
            if (connectionInfo == null)
            {
                throw new ArgumentNullException("connectionInfo");
            }

            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            try
            {
                return new DBMutex(connectionInfo, name);
            }
            catch (DBMutexNotAcquiredException)
            {
                return null;
            }
        }

        /// <summary>
        /// Accepts null, and logs release failures to the event log instead of throwing.
        /// </summary>
        public static void ReleaseMutex(DBMutex mutex)
        {
            if (mutex == null)
            {
                return;
            }

            try
            {
                mutex.Dispose();
            }
            catch (Exception exception)
            {
                EventLogger.WriteMessage("DBMutex.ReleaseMutex", exception.Message, EventLogMessageType.Error);
            }
        }

        /// <summary>
        /// Probes by taking the lock and releasing it straight away. It returns true only when the
        /// lock is refused; any other error is logged and reported as false.
        /// </summary>
        public static bool IsMutexInUse(DBConnectionInfo connectionInfo, string name)
        {
            try
            {
                var mutex = CreateMutex(connectionInfo, name);

                if (mutex == null)
                {
                    return true;
                }

                ReleaseMutex(mutex);
                return false;
            }
            catch (Exception exception)
            {
                EventLogger.WriteMessage("DBMutex.IsMutexInUse", exception.Message, EventLogMessageType.Error);
            }

            return false;
        }

        /// <summary>
        /// For example, "Sales" becomes "Sales_InUse".
        /// </summary>
        public static string GetDBInUseMutexName(string databaseName)
        {
            return databaseName + "_InUse";
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Reads the connection before disposing the transaction, then clears the field so a second
        /// call does nothing.
        /// </summary>
        public void Dispose()
        {
            Dispose(transaction?.Connection, transaction);
            transaction = null;
        }

        /// <summary>
        /// Each step swallows its own errors, so the connection is still disposed when disposing
        /// the transaction throws.
        /// </summary>
        private static void Dispose(IDisposable connection, IDisposable transaction)
        {
            try
            {
                // Rollback the transaction
                transaction?.Dispose();
            }
            catch
            {
            }

            try
            {
                // Close the connection
                connection?.Dispose();
            }
            catch
            {
            }
        }

        #endregion

        #region Private/Helpers

        /// <summary>
        /// Runs [Security].[DBMutex_Acquire] inside the held transaction. An empty returned id
        /// means the lock was refused, and the reader's first row then describes the current
        /// holder.
        /// </summary>
        private void Acquire(int commandTimeoutSeconds, string name)
        {
            using (var command = transaction.Connection.CreateCommand())
            {
                command.Transaction = transaction;
                command.CommandTimeout = commandTimeoutSeconds;
                command.CommandType = CommandType.StoredProcedure;
                command.CommandText = "[Security].[DBMutex_Acquire]";

                command.Parameters.AddWithValue("@Name", name);
                // The output parameter starts as an empty GUID; a null, DBNull or non-Guid value
                // afterwards is treated as not acquired.
                var parameter = command.Parameters.AddWithValue("@AcquiredGri", Guid.Empty);
                parameter.Direction = ParameterDirection.Output;

                using (var reader = command.ExecuteReader())
                {
                    Guid acquiredGri = Guid.Empty;
                    if (parameter.Value != null && parameter.Value != DBNull.Value &&
                        parameter.Value is Guid)
                    {
                        acquiredGri = (Guid) parameter.Value;
                    }

                    if (acquiredGri == Guid.Empty)
                    {
                        // Resource placeholders are used if the procedure returns no holder row.
                        string currentHolderUserName = DatabaseStrings.UnknownDBMutexHolderUserName;
                        string currentHolderHostName = DatabaseStrings.UnknownDBMutexHolderHostName;
                        string currentHolderApplicationName = DatabaseStrings.UnknownDBMutexHolderApplicationName;
                        var currentHolderGlobalRowIdentifier = Guid.Empty;

                        // Columns are read by position: user name, host name, application name,
                        // then the holder's row id.
                        if (reader.Read())
                        {
                            currentHolderUserName = reader.GetString(0);
                            currentHolderHostName = reader.GetString(1);
                            currentHolderApplicationName = reader.GetString(2);
                            currentHolderGlobalRowIdentifier = reader.GetGuid(3);
                        }

                        throw new DBMutexNotAcquiredException(
                            DatabaseStrings.DBMutexNotAcquiredExceptionMsg,
                            currentHolderUserName, currentHolderHostName,
                            currentHolderApplicationName, currentHolderGlobalRowIdentifier);
                    }

                    // Set only on success, so GlobalRowIdentifier stays empty whenever the
                    // constructor throws.
                    GlobalRowIdentifier = acquiredGri;
                }
            }
        }
        #endregion

        #region Private (instance)

        /// <summary>
        /// Set by the constructor and cleared by Dispose.
        /// </summary>
        private SqlTransaction transaction;

        #endregion
    }

    #endregion

    #region DBMutexNotAcquiredException

    /// <summary>
    /// Raised when the named lock is held elsewhere; it derives from DbException and carries the
    /// current holder's details.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DBMutexNotAcquiredException : DbException
    {
        #region Public

        public DBMutexNotAcquiredException()
        {
        }

        public DBMutexNotAcquiredException(string message)
            : this(message, null)
        {
        }

        /// <summary>
        /// The only constructor that fills the holder properties; with the others they stay null
        /// and Guid.Empty.
        /// </summary>
        public DBMutexNotAcquiredException(string message,
                                           string currentHolderUserName, string currentHolderHostName,
                                           string currentHolderApplicationName, Guid currentHolderGlobalRowIdentifier)
            : this(message, null)
        {
            CurrentHolderUserName = currentHolderUserName;
            CurrentHolderHostName = currentHolderHostName;
            CurrentHolderApplicationName = currentHolderApplicationName;
            CurrentHolderGlobalRowIdentifier = currentHolderGlobalRowIdentifier;
        }

        public DBMutexNotAcquiredException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion

        #region Properties

        public string CurrentHolderUserName { get; }

        public string CurrentHolderHostName { get; }

        public string CurrentHolderApplicationName { get; }

        public Guid CurrentHolderGlobalRowIdentifier { get; }

        #endregion
    }

    #endregion

    #region DecryptionHelper

    internal static class DecryptionHelper
    {
        /// <summary>
        /// Returns empty for null. Otherwise the secret is copied into an unmanaged BSTR, read into
        /// an ordinary managed string, and the BSTR is zeroed and freed.
        /// </summary>
        internal static string Decrypt(System.Security.SecureString secureString)
        {
            if (secureString == null)
            {
                return string.Empty;
            }

            IntPtr valuePtr = Marshal.SecureStringToBSTR(secureString);
            string value = Marshal.PtrToStringBSTR(valuePtr);
            Marshal.ZeroFreeBSTR(valuePtr);

            return value;
        }
    }

    #endregion

    /// <summary>
    /// DbException subtype with only the standard constructors and no extra state.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class NonupgradableDBException : DbException
    {
        #region Public

        public NonupgradableDBException()
        {
        }

        public NonupgradableDBException(string message) : this(message, null)
        {
        }

        public NonupgradableDBException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
