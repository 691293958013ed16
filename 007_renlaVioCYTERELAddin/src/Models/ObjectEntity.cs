/*
 * Holds one takeoff object's data: parent and row ids, WBS, model item Guid, status, takeoff
 * variables and an optional description entity. The description members fall back to defaults when
 * no entity or code is present. GetVarStrRepresentation reads a variable's display text from
 * Variables.
 */
using System;
using System.Linq;
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.Takeoff;
using renlaVio.CYTEREL.Addin.Database;
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.Models
{
    public class ObjectEntity
    {
        public ObjectEntity()
        {
            // Both ids start at -1 instead of 0 until a caller assigns them.
            Parent = RowId = -1;
        }

        public long Parent { get; set; }
        public string WBS { get; set; }
        public Guid ModelItemId { get; set; }
        public long RowId { get; set; }
        public long Status { get; set; }
        public TakeoffVariableCollection Variables { get; set; }
        public DescriptionEntity DescriptionObject { get; set; }
        public string CustomDescription => DescriptionObject == null ? null : DescriptionObject.CustomDescription;

        public bool IsDescriptionCodeSet => (DescriptionObject != null)
                                            && !string.IsNullOrEmpty(DescriptionObject.DescriptionCode);

        /// <summary>
        /// When there is no description entity or its code is empty, this falls back to a code
        /// built from NativeObjectName alone.
        /// </summary>
        public string DescriptionCode => IsDescriptionCodeSet
                                             ? DescriptionObject.DescriptionCode
                                             : FormatStrUtility.PortionTypeToString(DescriptionPortionType.NativeObjectName);

        public string GetVarStrRepresentation(string variableName)
        {
            var strToReturn = string.Empty;
            // Matches the name exactly and case-sensitively, and the first match wins. Variables
            // must be set, or FirstOrDefault throws. An unmatched name or a value of none gives an
            // empty string.
            var variable = Variables.FirstOrDefault(x => x.Definition.Name.Equals(variableName));
            if ((variable != null) && !variable.ActiveValue.IsNone)
            {
                strToReturn = variable.ActiveValue.ToDisplayString();
            }
            return strToReturn;
        }
    }
}
