/*
 * Reads request files handed over by other systems and turns them into data objects. The
 * drill-down request is a key=value text file; the takeoff request and the modified-info notice
 * are JSON. Each loader catches every exception, logs it, and reports failure through its return
 * value, so the out data may be partly filled or null. The first two loaders delete the request
 * file after reading it, so each request is consumed once. The modified-info loader leaves its
 * file in place.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;
using renlaVio.Bridge.Common;
using renlaVio.Bridge.Core.Model;
using renlaVio.Bridge.Core.Services;

namespace renlaVio.Bridge.Core
{
    public static class ExternalRequestHelper
    {
        /// <summary>
        /// Loads the estimate system request in bridge.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="data"></param>
        /// <returns>EstimateSystemRequestResult: Fail when the file cannot be read or a required key is missing</returns>
        public static EstimateSystemRequestResult LoadEstimateSystemRequest(string fileName, out SmbDrillDownFileData data)
        {
            // Created before the read, so the out value is never null, even on failure.
            data = new SmbDrillDownFileData();
            try
            {
                //read file.
                var fileLines = File.ReadAllLines(fileName);

                // Delete failures are ignored, so a locked file does not fail a request whose
                // contents were already read.
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                }
                foreach (var line in fileLines)
                {
                    //ignore if  empty or no "="
                    if (string.IsNullOrEmpty(line) || !line.Contains("=")) continue;
                    // The key is the text before the first '=' and the value is the text between
                    // the first and second '=': "CADProjectId=a=b" gives "a". Keys are
                    // case-sensitive and untrimmed, unknown keys are ignored, and a repeated key
                    // keeps its last value.
                    var key = line.Split('=')[0];
                    var value = line.Split('=')[1];
                    switch (key)
                    {
                        case "BuildingElementId":
                            data.BuildingElementId = value.Trim();
                            break;
                        case "BuildingElementName":
                            data.BuildingElementName = value.Trim();
                            break;
                        case "CADProjectId":
                            data.CadProjectId = value.Trim();
                            break;
                        default:
                            break;
                    }
                }
                // BuildingElementName is optional; the two ids are required, and a missing one is
                // reported as Fail via the catch below.
                if (string.IsNullOrEmpty(data.BuildingElementId))
                {
                    // This exception and the next are caught below and turned into a logged Fail
                    // result.
                    throw new ArgumentNullException("BuildingElementId");                    
                }
                if (string.IsNullOrEmpty(data.CadProjectId))
                {
                    throw new ArgumentNullException("CADProjectId");
                }

                return EstimateSystemRequestResult.Success;
            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
                return EstimateSystemRequestResult.Fail;
            }
        }

        /// <summary>
        /// Loads the takeoff system request.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="data"></param>
        /// <returns>TakeoffSystemRequestResult: Fail when the file cannot be read or a required value is missing</returns>
        public static TakeoffSystemRequestResult LoadTakeoffSystemRequest(string fileName, out SmbXmlFileData data)
        {
            // Stays null if the file cannot be opened or parsed.
            data = null;
            try
            {
                // Deserialize the Json file to SmbXmlFileData Object
                using (var fileStream = File.OpenRead(fileName))
                {
                    fileStream.Position = 0;
                    // The serializer matches the JSON member names given in the DataMember
                    // attributes on SmbXmlFileData.
                    var jsonSerializer = new DataContractJsonSerializer(typeof(SmbXmlFileData));
                    data = (SmbXmlFileData)jsonSerializer.ReadObject(fileStream);
                    fileStream.Close();
                }

                try
                {
                    // The file is deleted after deserializing but before validation, so an invalid
                    // file is removed too. A read or parse error skips this step and leaves the
                    // file.
                    File.Delete(fileName);
                }
                catch
                {
                }

                if (data == null)
                {
                    throw new ArgumentException("The file is not in the expected format.");
                }

                // Project id and system id are required; the project name may be missing.
                if (string.IsNullOrEmpty(data.TkoProjectId))
                {
                    throw new ArgumentNullException("TkoProjectId");
                }

                if (string.IsNullOrEmpty(data.TkoSystemId))
                {
                    throw new ArgumentNullException("TkoSystemId");
                }

                return TakeoffSystemRequestResult.Success;
            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
                return TakeoffSystemRequestResult.Fail;
            }
        }

        /// <summary>
        /// Uses the same JSON read as the takeoff loader, but checks only that an object came back,
        /// does not delete the file, and returns a bool instead of a result enum.
        /// </summary>
        public static bool LoadTsxModifiedSystemRequest(string fileName, out TraceModifiedInfoContext data)
        {
            data = null;
            try
            {
                // Deserialize the Json file to TraceModifiedInfoContext Object
                using (var fileStream = File.OpenRead(fileName))
                {
                    fileStream.Position = 0;
                    var jsonSerializer = new DataContractJsonSerializer(typeof(TraceModifiedInfoContext));
                    data = (TraceModifiedInfoContext)jsonSerializer.ReadObject(fileStream);
                    fileStream.Close();
                }

                if (data == null)
                {
                    throw new ArgumentException("The file is not in the expected format.");
                }

                return true;
            }
            catch (Exception ex)
            {
                ServiceLocatorHelper.Instance.Logger.LogError(ex);
                return false;
            }
        }
    }

    /// <summary>
    /// Filled from the key=value lines. Any property stays null if its key is absent.
    /// </summary>
    public class SmbDrillDownFileData
    {
        public string BuildingElementId { get; set; }
        public string BuildingElementName { get; set; }
        public string CadProjectId { get; set; }
    }

    /// <summary>
    /// JSON members use the lowercase-first names from the DataMember attributes, not the C#
    /// property names.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    public class SmbXmlFileData
    {
        [System.Runtime.Serialization.DataMember(Name = "tkoProjectId")]
        public string TkoProjectId { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "tkoProjectName")]
        public string TkoProjectName { get; set; }

        [System.Runtime.Serialization.DataMember(Name = "tkoSystemId")]
        public string TkoSystemId { get; set; }
    }
}
