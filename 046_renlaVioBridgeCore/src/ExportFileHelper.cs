/*
 * Reads and writes two text export formats through RStrmTxtOut and RStrmTxtIn. The
 * assignment-history format has a root AssignmentExport object holding one
 * AssignmentHistoryCatalog and any number of AssignmentHistory records. The bridge format has a
 * root BridgeExport object holding a Bridge, its assignments, history, preferences, an optional
 * catalog and a BridgeExportPreference. Each record is written as an object named by an enum
 * member's ToString, and readers turn that name back into the enum's integer through the keyword
 * arrays and switch on it. A bridge file is read in several passes: ReadBridge or ReadProject
 * classify the file and build the BridgeExportDto while skipping bulky records, and each
 * collection reader reopens the file to pull one record type. Apart from
 * GetAssignmentHistoryCount, which scans raw lines, each method opens and closes its own stream,
 * and the two read-only keyword arrays are the only shared state.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Bridge.Core.License;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

#endregion Using Directives

namespace renlaVio.Bridge.Core
{
    /// <summary>
    /// Holds no state besides the keyword arrays, so the methods can be called in any order.
    /// Writers and readers agree on the file format only through the enum ToString names, so
    /// renaming an enum member changes the format and makes older files unreadable by keyword.
    /// </summary>
    public static class ExportFileHelper
    {
        #region Private Fields

        /// <summary>
        /// Pairs each AssignmentHistoryFileExportProperty value with its name, so GetPropertyId can
        /// turn a keyword read from the file into the integer that ReadAssignmentHistory switches
        /// on. WriteAssignmentHistory emits the same names through the same ToString calls.
        /// </summary>
        private static readonly RKwd[] AssignmentHistoryFileExportKeywordArray = new RKwd[]
                                                                                   {
                                                                                       new RKwd(
                                                                                           (int)
                                                                                           AssignmentHistoryFileExportProperty.AssignmentExport,
                                                                                           AssignmentHistoryFileExportProperty.AssignmentExport.ToString()),
                                                                                       new RKwd(
                                                                                           (int)
                                                                                           AssignmentHistoryFileExportProperty.AssignmentHistoryCatalog,
                                                                                           AssignmentHistoryFileExportProperty.AssignmentHistoryCatalog.ToString()),
                                                                                       new RKwd(
                                                                                           (int)
                                                                                           AssignmentHistoryFileExportProperty.AssignmentHistory,
                                                                                           AssignmentHistoryFileExportProperty.AssignmentHistory.ToString())
                                                                                   };

        /// <summary>
        /// Lists all seven BridgeFileExportProperty members with their names. ReadBridge,
        /// ReadProject and the three collection readers all resolve keywords against this one
        /// array, so they all see the same ids for the same keyword.
        /// </summary>
        private static readonly RKwd[] BridgeFileExportKeywordArray = new RKwd[]
                                                                        {
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgeExport,
                                                                                BridgeFileExportProperty.BridgeExport.ToString()),
                                                                            new RKwd(
                                                                                (int) BridgeFileExportProperty.Bridge,
                                                                                BridgeFileExportProperty.Bridge.ToString()),
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgeAssignment,
                                                                                BridgeFileExportProperty.BridgeAssignment.ToString()),
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgePreference,
                                                                                BridgeFileExportProperty.BridgePreference.ToString()),
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgeAssignmentHistoryCatalog,
                                                                                BridgeFileExportProperty.BridgeAssignmentHistoryCatalog.ToString()),
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgeExportPreference,
                                                                                BridgeFileExportProperty.BridgeExportPreference.ToString()),
                                                                            new RKwd(
                                                                                (int)
                                                                                BridgeFileExportProperty.BridgeAssignmentHistory,
                                                                                BridgeFileExportProperty.BridgeAssignmentHistory.ToString())
                                                                        };

        #endregion Private Fields

        #region Private Enums

        /// <summary>
        /// Member names double as the object keywords in the file. Values count up from 0, so
        /// AssignmentExport is 0, AssignmentHistoryCatalog is 1 and AssignmentHistory is 2.
        /// </summary>
        private enum AssignmentHistoryFileExportProperty
        {
            AssignmentExport = 0,
            AssignmentHistoryCatalog,
            AssignmentHistory,
        }

        #endregion Private Enums

        #region Internal Enums

        /// <summary>
        /// Internal, so code elsewhere in the assembly can refer to these keywords. Values run from
        /// BridgeExport = 0 to BridgeAssignmentHistory = 6, and the member names are the keywords
        /// written into bridge files.
        /// </summary>
        internal enum BridgeFileExportProperty
        {
            BridgeExport = 0,
            Bridge,
            BridgeAssignment,
            BridgePreference,
            BridgeAssignmentHistoryCatalog,
            BridgeExportPreference,
            BridgeAssignmentHistory,
        }

        #endregion Internal Enums

        #region Public Methods

        /// <summary>
        /// Counts entries without parsing the file: each line is matched case-insensitively against
        /// the whole word AssignmentHistory, and the per-line match counts are summed. The \b
        /// boundaries keep longer keywords out, so a line holding AssignmentHistoryCatalog or
        /// BridgeAssignmentHistory adds 0, while a line holding assignmenthistory adds 1. Lines are
        /// read lazily, and any I/O exception reaches the caller.
        /// </summary>
        public static int GetAssignmentHistoryCount(string fileName)
        {
            return File.ReadLines(fileName)
                       .Select(
                           line =>
                           Regex.Matches(
                               line, @"(?i)\b" + AssignmentHistoryFileExportProperty.AssignmentHistory + @"\b")
                                .Count).Sum();
        }

        /// <summary>
        /// Reads a file in the layout WriteAssignmentHistory produces, in one pass. The out
        /// collection and catalog are filled as their keywords appear, and the method returns
        /// Success only if the root AssignmentExport keyword was seen. reportProgress receives the
        /// running entry count as a double after each entry, so for three entries it gets 1, 2 and
        /// 3; no total is computed here.
        /// </summary>
        public static AssignmentHistoryExportFileReadResult ReadAssignmentHistory(
            string fileName,
            Action<double> reportProgress,
            out Collection<AssignmentHistory> assignmentHistoryCollection,
            out AssignmentHistoryCatalog catalog)
        {
            // Both out values are assigned before the try, so they are set on every return path,
            // Fail included. The collection starts empty, and catalog stays null when the file has
            // no catalog record.
            assignmentHistoryCollection = new Collection<AssignmentHistory>();
            catalog = null;
            int count = 0;
            try
            {
                RStrmTxtIn file = new RStrmTxtIn();
                file.Open(fileName);
                bool isKeyWordFound = false;
                while (file.MoveNext())
                {
                    // Each MoveNext advances to the next keyword, and GetPropertyId converts it to
                    // an AssignmentHistoryFileExportProperty value. A keyword outside the array
                    // matches no case, so this loop does nothing for it.
                    switch (file.GetPropertyId(AssignmentHistoryFileExportKeywordArray))
                    {
                        case (int)AssignmentHistoryFileExportProperty.AssignmentExport:
                            isKeyWordFound = true;
                            break;

                        case (int)AssignmentHistoryFileExportProperty.AssignmentHistoryCatalog:
                            // A fresh catalog is created for each catalog record, so if a file
                            // holds more than one, the last one read is returned.
                            catalog = new AssignmentHistoryCatalog();
                            catalog.StreamIn(file);
                            break;

                        case (int)AssignmentHistoryFileExportProperty.AssignmentHistory:
                            var assignmentHistory = new AssignmentHistory("f08a8e4f-eb82-48a5-a8e8-ffa6def3007a");
                            assignmentHistory.StreamIn(file);
                            assignmentHistoryCollection.Add(assignmentHistory);
                            count++;
                            // reportProgress is called without a null check. A null delegate
                            // therefore throws at the first entry, and the catch turns that into
                            // Fail, with that one entry already added to the collection.
                            reportProgress(count);
                            break;
                    }
                }

                file.Close();
                // Entries and catalog read before the check stay in the out values even when the
                // AssignmentExport keyword is missing and InvalidFile is returned.
                if (!isKeyWordFound)
                {
                    return AssignmentHistoryExportFileReadResult.InvalidFile;
                }
                else
                {
                    return AssignmentHistoryExportFileReadResult.Success;
                }
            }
            catch (Exception exception)
            {
                // Any failure, including a missing file, is logged and reported as Fail; the out
                // collection may then hold a partial list and catalog may be null.
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return AssignmentHistoryExportFileReadResult.Fail;
            }
        }


        /// <summary>
        /// Reads the link header, catalog and export preference from a bridge export file and
        /// classifies it for import. The result code is Success, DuplicateExists, InvalidFile or
        /// TakeoffInterfaceNotRegistered, or else InvalidFile or an error code.
        /// </summary>
        public static BridgeExportFileReadResult ReadBridge(
            string fileName,
            out BridgeExportDto bridgeExportFileContent)
        {
            // Open runs before the try, so a failure to open the file propagates to the caller
            // instead of becoming Fail. The out value is cleared only after Open has succeeded.
            RStrmTxtIn file = new RStrmTxtIn();
            file.Open(fileName);
            bridgeExportFileContent = null;
            try
            {
                // The bridge starts as an empty instance and is filled by the Bridge record. If
                // the file has no Bridge record, this empty bridge is still returned in the dto
                // with Success, because importFileType changes only inside the Bridge case.
                Model.Bridge bridge = new Model.Bridge();
                // This default is kept when no BridgeExportPreference record appears, so the dto's
                // preference is never null when the dto is built, and setting BridgeFilePath below
                // cannot fail on it.
                BridgeExportPreference bridgeExportPreference = new BridgeExportPreference();
                AssignmentHistoryCatalog assignmentHistoryCatalog = null;
                var bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
                var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

                bool isKeyWordFound = false;
                // Starts as Success and is only ever lowered by the Bridge case. For example, with
                // two Bridge records, the first carrying an existing Id and the second a new one,
                // the result stays DuplicateExists, because nothing sets it back to Success.
                var importFileType = BridgeExportFileReadResult.Success;
                while (file.MoveNext())
                {
                    switch (file.GetPropertyId(BridgeFileExportKeywordArray))
                    {
                        case (int)BridgeFileExportProperty.BridgeExport:
                            isKeyWordFound = true;
                            break;

                        case (int)BridgeFileExportProperty.Bridge:
                            // These audit fields are set before StreamIn, while BridgeId is
                            // cleared after it. Any BridgeId read from the file is therefore
                            // discarded, and the imported bridge carries none from the export.
                            bridge.LastBackupProcessedOn = DateTime.Now;
                            bridge.CreatedBy = bridgeSettings.CurrentUserId;
                            bridge.CreatedOn = DateTime.Now;
                            bridge.StreamIn(file);
                            bridge.BridgeId = string.Empty;
                            // An Id that does not parse as a Guid, including an empty or missing
                            // one, yields InvalidFile. A parsed Id that already exists in the
                            // data service yields DuplicateExists, which is still treated as
                            // importable below.
                            if (Guid.TryParse(bridge.Id, out var bridgeId))
                            {
                                // The parsed Id is looked up in the bridge data service, so the
                                // same file can classify as Success or DuplicateExists depending
                                // on what the service already holds.
                                if (bridgeDataService.IsBridgeExisting(bridgeId))
                                {
                                    importFileType = BridgeExportFileReadResult.DuplicateExists;
                                }
                            }
                            else
                            {
                                importFileType = BridgeExportFileReadResult.InvalidFile;
                            }

                            break;

                        case (int)BridgeFileExportProperty.BridgeAssignment:
                            // Assignment, history and preference records are skipped here. They
                            // are read instead by ReadBridgeAssignmentCollection,
                            // ReadBridgeAssignmentHistoryCollection and
                            // ReadBridgeExportPreferenceCollection, each of which reopens the
                            // file.
                            file.SkipObject();
                            break;

                        case (int)BridgeFileExportProperty.BridgeAssignmentHistory:
                            file.SkipObject();
                            break;

                        case (int)BridgeFileExportProperty.BridgePreference:
                            file.SkipObject();
                            break;
                        case (int)BridgeFileExportProperty.BridgeAssignmentHistoryCatalog:
                            // The catalog is read field by field against
                            // ModelSchema.AssignmentHistoryCatalogKeywordArray rather than through
                            // StreamIn, and the inner loop runs until MoveNext returns false.
                            // WriteBridge writes only Id and Name, so Notes stays unset for
                            // catalogs from files it produced.
                            assignmentHistoryCatalog = new AssignmentHistoryCatalog();
                            while (file.MoveNext())
                            {
                                switch (file.GetPropertyId(ModelSchema.AssignmentHistoryCatalogKeywordArray))
                                {
                                    case (int)AssignmentHistoryCatalogProperty.Id:
                                        assignmentHistoryCatalog.Id = file.ReadString();
                                        break;
                                    case (int)AssignmentHistoryCatalogProperty.Name:
                                        assignmentHistoryCatalog.Name = file.ReadString();
                                        break;
                                    case (int)AssignmentHistoryCatalogProperty.Notes:
                                        assignmentHistoryCatalog.Notes = file.ReadString();
                                        break;
                                }
                            }
                            break;
                        case (int)BridgeFileExportProperty.BridgeExportPreference:
                            // A later BridgeExportPreference record replaces an earlier one, so
                            // the last one in the file wins.
                            bridgeExportPreference = new BridgeExportPreference();
                            bridgeExportPreference.StreamIn(file);
                            break;
                    }
                }

                file.Close();
                // A file without the top-level BridgeExport keyword returns InvalidFile
                // and leaves the out value null, even if Bridge records were read.
                if (!isKeyWordFound)
                {
                    return BridgeExportFileReadResult.InvalidFile;
                }
                else
                {
                    // A catalog record found anywhere in the file is put on the bridge after all
                    // records are read. Without one, the bridge's catalog is left as it is.
                    if (assignmentHistoryCatalog != null)
                    {
                        bridge.AssignmentHistoryCatalog = assignmentHistoryCatalog;
                    }

                    // The dto is assigned before the license check. If that check throws one of
                    // the exceptions caught below, the caller gets an error code together with a
                    // filled out value.
                    bridgeExportFileContent = new BridgeExportDto { Bridge = bridge };
                    bridgeExportFileContent.BridgeExportPreference = bridgeExportPreference;
                    // Records the path the file was read from on the returned preference;
                    // ReadProject does not set it.
                    bridgeExportFileContent.BridgeExportPreference.BridgeFilePath = fileName;

                    // The license check runs only for Success or DuplicateExists, so InvalidFile is
                    // returned unchanged even when the takeoff system is unlicensed. Only the
                    // first takeoff project's system id is checked.
                    if (importFileType == BridgeExportFileReadResult.Success || importFileType == BridgeExportFileReadResult.DuplicateExists)
                    {
                        if (bridge != null && bridge.TakeoffProjectCollection != null && bridge.TakeoffProjectCollection.Any())
                        {
                            SbLicenseManager estLicense = ServiceLocatorHelper.Instance.LicenseManager;
                            // With projects from two systems, a registered one first and an
                            // unregistered one second, the result stays Success or
                            // DuplicateExists, because the second system is never checked.
                            string tkoSystemId = bridge.TakeoffProjectCollection.FirstOrDefault().TkoSystemId;

                            if (!(estLicense.IsTakeoffInterfaceRegistered(tkoSystemId)))
                            {
                                importFileType = BridgeExportFileReadResult.TakeoffInterfaceNotRegistered;
                            }
                        }
                    }

                    return importFileType;
                }
            }
            catch (EstimateEngineNotRegisteredException exception)
            {
                // The engine and takeoff registration exceptions, whether thrown while streaming
                // or during the license check, get their own result codes. Every other exception
                // becomes Fail, and each one is logged before returning.
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.EstimateInterfaceNotRegistered;
            }
            catch (TkoSystemUnRegisteredException exception)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.TakeoffInterfaceNotRegistered;
            }
            catch (Exception exception)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.Fail;
            }
        }

        /// <summary>
        /// Classifies a bridge export file in the same way as ReadBridge, step for step: same
        /// keyword array, skipped records, Guid and duplicate checks, catalog handling and license
        /// check, with Open likewise outside the try. The one difference is that the returned
        /// preference's BridgeFilePath is not set to fileName, so it keeps whatever the preference
        /// record or the default instance holds.
        /// </summary>
        public static BridgeExportFileReadResult ReadProject(
            string fileName,
            out BridgeExportDto bridgeExportFileContent)
        {
            RStrmTxtIn file = new RStrmTxtIn();
            file.Open(fileName);
            bridgeExportFileContent = null;
            try
            {
                Model.Bridge bridge = new Model.Bridge();
                BridgeExportPreference bridgeExportPreference = new BridgeExportPreference();
                AssignmentHistoryCatalog assignmentHistoryCatalog = null;
                var bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
                var bridgeSettings = ServiceLocatorHelper.Instance.BridgeSettings;

                bool isKeyWordFound = false;
                var importFileType = BridgeExportFileReadResult.Success;
                while (file.MoveNext())
                {
                    switch (file.GetPropertyId(BridgeFileExportKeywordArray))
                    {
                        case (int)BridgeFileExportProperty.BridgeExport:
                            isKeyWordFound = true;
                            break;

                        case (int)BridgeFileExportProperty.Bridge:
                            bridge.LastBackupProcessedOn = DateTime.Now;
                            bridge.CreatedBy = bridgeSettings.CurrentUserId;
                            bridge.CreatedOn = DateTime.Now;
                            bridge.StreamIn(file);
                            bridge.BridgeId = string.Empty;
                            // As in ReadBridge, this case can only lower importFileType to
                            // InvalidFile or DuplicateExists, and the BridgeId cleared just before
                            // makes any streamed value irrelevant.
                            if (Guid.TryParse(bridge.Id, out var bridgeId))
                            {
                                if (bridgeDataService.IsBridgeExisting(bridgeId))
                                {
                                    importFileType = BridgeExportFileReadResult.DuplicateExists;
                                }
                            }
                            else
                            {
                                importFileType = BridgeExportFileReadResult.InvalidFile;
                            }

                            break;

                        case (int)BridgeFileExportProperty.BridgeAssignment:
                            // Skipped here; the collection readers reopen the file to read these
                            // records.
                            file.SkipObject();
                            break;

                        case (int)BridgeFileExportProperty.BridgeAssignmentHistory:
                            file.SkipObject();
                            break;

                        case (int)BridgeFileExportProperty.BridgePreference:
                            file.SkipObject();
                            break;
                        case (int)BridgeFileExportProperty.BridgeAssignmentHistoryCatalog:
                            assignmentHistoryCatalog = new AssignmentHistoryCatalog();
                            while (file.MoveNext())
                            {
                                switch (file.GetPropertyId(ModelSchema.AssignmentHistoryCatalogKeywordArray))
                                {
                                    case (int)AssignmentHistoryCatalogProperty.Id:
                                        assignmentHistoryCatalog.Id = file.ReadString();
                                        break;
                                    case (int)AssignmentHistoryCatalogProperty.Name:
                                        assignmentHistoryCatalog.Name = file.ReadString();
                                        break;
                                    case (int)AssignmentHistoryCatalogProperty.Notes:
                                        assignmentHistoryCatalog.Notes = file.ReadString();
                                        break;
                                }
                            }
                            break;
                        case (int)BridgeFileExportProperty.BridgeExportPreference:
                            bridgeExportPreference = new BridgeExportPreference();
                            bridgeExportPreference.StreamIn(file);
                            break;
                    }
                }

                file.Close();
                // As in ReadBridge, a missing root keyword leaves the out value null even if a
                // Bridge record was read.
                if (!isKeyWordFound)
                {
                    return BridgeExportFileReadResult.InvalidFile;
                }
                else
                {
                    if (assignmentHistoryCatalog != null)
                    {
                        bridge.AssignmentHistoryCatalog = assignmentHistoryCatalog;
                    }

                    // Assigned before the license check, so a caught exception from that check
                    // leaves the dto set while an error code is returned.
                    bridgeExportFileContent = new BridgeExportDto { Bridge = bridge };
                    bridgeExportFileContent.BridgeExportPreference = bridgeExportPreference;

                    // Same rule as ReadBridge: InvalidFile is never changed, and only the first
                    // takeoff project's system id is checked.
                    if (importFileType == BridgeExportFileReadResult.Success || importFileType == BridgeExportFileReadResult.DuplicateExists)
                    {
                        if (bridge != null && bridge.TakeoffProjectCollection != null && bridge.TakeoffProjectCollection.Any())
                        {
                            SbLicenseManager estLicense = ServiceLocatorHelper.Instance.LicenseManager;
                            string tkoSystemId = bridge.TakeoffProjectCollection.FirstOrDefault().TkoSystemId;

                            if (!(estLicense.IsTakeoffInterfaceRegistered(tkoSystemId)))
                            {
                                importFileType = BridgeExportFileReadResult.TakeoffInterfaceNotRegistered;
                            }
                        }
                    }

                    return importFileType;
                }
            }
            catch (EstimateEngineNotRegisteredException exception)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.EstimateInterfaceNotRegistered;
            }
            catch (TkoSystemUnRegisteredException exception)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.TakeoffInterfaceNotRegistered;
            }
            catch (Exception exception)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(exception);
                return BridgeExportFileReadResult.Fail;
            }
        }

        /// <summary>
        /// Reads only BridgeAssignment records from a bridge export file. The root BridgeExport
        /// case just breaks and is not passed to SkipObject, unlike every other unmatched keyword,
        /// Bridge included, so the records WriteBridge nests inside the root are still visited.
        /// There is no try and no check that the root keyword exists, so open and parse errors
        /// reach the caller.
        /// </summary>
        public static void ReadBridgeAssignmentCollection(
            string fileName,
            out Collection<BridgeAssignment> bridgeAssignmentCollection)
        {
            RStrmTxtIn file = new RStrmTxtIn();
            file.Open(fileName);
            // Assigned after Open succeeds. The collection stays empty when no BridgeAssignment
            // record is found.
            bridgeAssignmentCollection = new Collection<BridgeAssignment>();
            while (file.MoveNext())
            {
                switch (file.GetPropertyId(BridgeFileExportKeywordArray))
                {
                    case (int)BridgeFileExportProperty.BridgeExport:
                        break;
                    case (int)BridgeFileExportProperty.BridgeAssignment:
                        BridgeAssignment bridgeAssignment = new BridgeAssignment();
                        // Each record gets its own instance, added in file order.
                        bridgeAssignment.StreamIn(file);
                        bridgeAssignmentCollection.Add(bridgeAssignment);
                        break;
                    default:
                        file.SkipObject();
                        break;
                }
            }

            file.Close();
        }

        /// <summary>
        /// Same pass as ReadBridgeAssignmentCollection, but it keeps BridgeAssignmentHistory
        /// records. The root is entered, everything else is skipped, and exceptions reach the
        /// caller.
        /// </summary>
        public static void ReadBridgeAssignmentHistoryCollection(
            string fileName,
            out Collection<BridgeAssignmentHistory> bridgeAssignmentHistoryCollection)
        {
            RStrmTxtIn file = new RStrmTxtIn();
            file.Open(fileName);
            bridgeAssignmentHistoryCollection = new Collection<BridgeAssignmentHistory>();
            while (file.MoveNext())
            {
                switch (file.GetPropertyId(BridgeFileExportKeywordArray))
                {
                    case (int)BridgeFileExportProperty.BridgeExport:
                        break;
                    case (int)BridgeFileExportProperty.BridgeAssignmentHistory:
                        BridgeAssignmentHistory bridgeAssignmentHistory = new BridgeAssignmentHistory();
                        bridgeAssignmentHistory.StreamIn(file);
                        bridgeAssignmentHistoryCollection.Add(bridgeAssignmentHistory);
                        break;
                    default:
                        file.SkipObject();
                        break;
                }
            }

            file.Close();
        }

        /// <summary>
        /// Collects BridgePreference records, which WriteBridge and WriteProject write only for
        /// preferences with an empty UserId. The single BridgeExportPreference record uses a
        /// different keyword, so it falls to the default case and is skipped; ReadBridge and
        /// ReadProject read that one.
        /// </summary>
        public static void ReadBridgeExportPreferenceCollection(
            string fileName,
            out Collection<BridgePreference> bridgePreferenceCollection)
        {
            RStrmTxtIn file = new RStrmTxtIn();
            file.Open(fileName);
            bridgePreferenceCollection = new Collection<BridgePreference>();
            while (file.MoveNext())
            {
                switch (file.GetPropertyId(BridgeFileExportKeywordArray))
                {
                    case (int)BridgeFileExportProperty.BridgeExport:
                        break;
                    case (int)BridgeFileExportProperty.BridgePreference:
                        BridgePreference bridgeExportPreference = new BridgePreference();
                        bridgeExportPreference.StreamIn(file);
                        bridgePreferenceCollection.Add(bridgeExportPreference);
                        break;
                    default:
                        file.SkipObject();
                        break;
                }
            }

            file.Close();
        }

        /// <summary>
        /// Writes the layout ReadAssignmentHistory reads: a root AssignmentExport object holding
        /// the catalog first, then one AssignmentHistory object per entry. catalog must not be
        /// null, because StreamOut is called on it directly. reportProgress is optional and, unlike
        /// the reader's callback, takes an int.
        /// </summary>
        public static void WriteAssignmentHistory(
            string fileName,
            AssignmentHistoryCatalog catalog,
            IEnumerable<AssignmentHistory> assignmentHistoryCollection,
            Action<int> reportProgress=null)
        {
            RStrmTxtOut file = new RStrmTxtOut();
            // Every record below is written between the root ObjectBegin and the final ObjectEnd.
            // The begin and end calls must stay balanced for the readers to find records nested in
            // the root.
            file.Open(fileName);
            file.ObjectBegin(AssignmentHistoryFileExportProperty.AssignmentExport.ToString());
            file.ObjectBegin(AssignmentHistoryFileExportProperty.AssignmentHistoryCatalog.ToString());
            catalog.StreamOut(file);
            file.ObjectEnd();
            int count = 0;
            // The collection is enumerated once. The count is reported before each entry is
            // written, so for two entries the callback sees 1 and then 2, and the second call
            // comes before the last entry reaches the file.
            foreach (var assignmentHistory in assignmentHistoryCollection)
            {
                count++;
                if(reportProgress !=null)
                {
                    reportProgress(count);
                }
                file.ObjectBegin(AssignmentHistoryFileExportProperty.AssignmentHistory.ToString());
                assignmentHistory.StreamOut(file);
                file.ObjectEnd();
            }
            // Closes the root AssignmentExport object opened after Open; Close follows only after
            // all objects are ended.
            file.ObjectEnd();
            file.Close();
        }
        /// <summary>
        /// Writes a bridge export nested in a BridgeExport root. Bridge comes first, then the
        /// assignments and history streamed by the data service, then preferences, the optional
        /// catalog and finally the BridgeExportPreference. Every data-service lookup uses
        /// bridge.BridgeId, and both bridge and data must be non-null, since members are called on
        /// them directly.
        /// </summary>
        public static void WriteBridge(
            string exportFileName,
            Model.Bridge bridge,
            BridgeExportPreference data)
        {
            var bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            RStrmTxtOut file = new RStrmTxtOut();
            file.Open(exportFileName);
            file.ObjectBegin(BridgeFileExportProperty.BridgeExport.ToString());
            file.ObjectBegin(BridgeFileExportProperty.Bridge.ToString());
            bridge.StreamOut(file);
            file.ObjectEnd();
            // The data service writes assignments and history directly into this open stream.
            // These calls must therefore run while the root object is open and after the Bridge
            // object has been ended, or their records would land in the wrong object.
            bridgeDataService.WriteAllBridgeAssignments(bridge.BridgeId, file);
            bridgeDataService.WriteAllBridgeAssignmentHistory(bridge.BridgeId, file);
            foreach (var preference in bridgeDataService.GetAllBridgePreferences(bridge.BridgeId))
            {
                // Only preferences whose UserId is null or empty are exported; preferences tied to
                // a user are left out of the file.
                if (string.IsNullOrEmpty(preference.UserId))
                {
                    file.ObjectBegin(BridgeFileExportProperty.BridgePreference.ToString());
                    preference.StreamOut(file);
                    file.ObjectEnd();
                }
            }

            // Skipped when the bridge has no catalog. The catalog is written field by field,
            // matching the field-by-field read in ReadBridge and ReadProject, and Notes is not
            // written.
            if (bridge.AssignmentHistoryCatalog != null)
            {
                file.ObjectBegin(BridgeFileExportProperty.BridgeAssignmentHistoryCatalog.ToString());
                file.WriteString(
                    AssignmentHistoryCatalogProperty.Id.ToString(),
                    bridge.AssignmentHistoryCatalog.Id);
                file.WriteString(
                    AssignmentHistoryCatalogProperty.Name.ToString(),
                    bridge.AssignmentHistoryCatalog.Name);

                file.ObjectEnd();
            }
            file.ObjectBegin(BridgeFileExportProperty.BridgeExportPreference.ToString());
            data.StreamOut(file);
            file.ObjectEnd();
            // The second ObjectEnd closes the BridgeExport root, after the preference object has
            // been ended.
            file.ObjectEnd();
            file.Close();
        }
        /// <summary>
        /// Writes the same layout as WriteBridge, step for step. Because both use the same
        /// keywords, ReadBridge, ReadProject and the collection readers can read files from either
        /// writer.
        /// </summary>
        public static void WriteProject(
            string exportFileName,
            Model.Bridge bridge,
            BridgeExportPreference data)
        {
            var bridgeDataService = ServiceLocatorHelper.Instance.BridgeDataService;
            RStrmTxtOut file = new RStrmTxtOut();
            file.Open(exportFileName);
            file.ObjectBegin(BridgeFileExportProperty.BridgeExport.ToString());

            file.ObjectBegin(BridgeFileExportProperty.Bridge.ToString());
            bridge.StreamOut(file);
            file.ObjectEnd();

            // Same ordering requirement as in WriteBridge: the data service writes into the open
            // stream between the Bridge object and the preferences.
            bridgeDataService.WriteAllBridgeAssignments(bridge.BridgeId, file);
            bridgeDataService.WriteAllBridgeAssignmentHistory(bridge.BridgeId, file);
            foreach (var preference in bridgeDataService.GetAllBridgePreferences(bridge.BridgeId))
            {
                // User-specific preferences are left out here as well, so
                // ReadBridgeExportPreferenceCollection only ever sees those with an empty UserId.
                if (string.IsNullOrEmpty(preference.UserId))
                {
                    file.ObjectBegin(BridgeFileExportProperty.BridgePreference.ToString());
                    preference.StreamOut(file);
                    file.ObjectEnd();
                }
            }

            if (bridge.AssignmentHistoryCatalog != null)
            {
                file.ObjectBegin(BridgeFileExportProperty.BridgeAssignmentHistoryCatalog.ToString());
                file.WriteString(
                    AssignmentHistoryCatalogProperty.Id.ToString(),
                    bridge.AssignmentHistoryCatalog.Id);
                file.WriteString(
                    AssignmentHistoryCatalogProperty.Name.ToString(),
                    bridge.AssignmentHistoryCatalog.Name);

                file.ObjectEnd();
            }
            file.ObjectBegin(BridgeFileExportProperty.BridgeExportPreference.ToString());
            data.StreamOut(file);
            file.ObjectEnd();
            file.ObjectEnd();
            file.Close();
        }

        #endregion Public Methods
    }
}
