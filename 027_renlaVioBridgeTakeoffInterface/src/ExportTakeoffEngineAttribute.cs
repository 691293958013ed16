/*
 * Marks a takeoff engine class as a MEF export under the TakeoffProjectContext contract. Because
 * it is a metadata attribute, it also publishes the application id and display name as export
 * metadata. The backup and restore windows read it back by reflection from a context's runtime
 * type.
 */
using System;
using System.ComponentModel.Composition;

namespace renlaVio.Bridge.TakeoffInterface
{
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class ExportTakeoffEngineAttribute : ExportAttribute, ITakeoffEngineMetadata
    {
        public ExportTakeoffEngineAttribute(string applicationId, string applicationDisplayName) : base(typeof(TakeoffProjectContext))
        {
            _applicationId = applicationId;
            _applicationDisplayName = applicationDisplayName;
        }

        public string ApplicationId
        {
            get
            {
                return _applicationId;
            }
        }

        public string ApplicationDisplayName
        {
            get
            {
                return _applicationDisplayName;
            }
        }

        private readonly string _applicationId;
        private readonly string _applicationDisplayName;
    }
}
