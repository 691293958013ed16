/*
 * Holds the five strings that tie a project to a PECom estimate and writes them to, or reads them
 * from, a project stream as named string properties. KeywordArray pairs each enum member's integer
 * with its name. StreamOut walks that array in order, and StreamIn maps each property name it
 * reads back to an id through the same array. IsValid checks only the estimate file name and
 * ignores the other four values.
 */
using renlaVio.Domain;

namespace renlaVio.Bridge.DorriVia
{
    /// <summary>
    /// The PECom estimate a project is connected to: the estimate file, its password and what was
    /// read from it when it was chosen. Streamed with the project under the property names.
    /// </summary>
    internal class SageProjectInfo
    {
        /// <summary>
        /// The integer values are the keyword ids and the member names are the names written to the
        /// stream, so renaming a member changes the stored property name.
        /// </summary>
        private enum SageProjectInfoProperty
        {
            ProjectId,
            ProjectName,
            EstimatingFileName,
            DataBasePath,
            Password
        }

        /// <summary>
        /// This order is the order in which StreamOut writes the properties. StreamIn switches on
        /// each id as it reads it, so it does not depend on this order.
        /// </summary>
        private static readonly RKwd[] KeywordArray =
        {
            new RKwd((int)SageProjectInfoProperty.ProjectId, SageProjectInfoProperty.ProjectId.ToString()),
            new RKwd((int)SageProjectInfoProperty.ProjectName, SageProjectInfoProperty.ProjectName.ToString()),
            new RKwd((int)SageProjectInfoProperty.EstimatingFileName, SageProjectInfoProperty.EstimatingFileName.ToString()),
            new RKwd((int)SageProjectInfoProperty.DataBasePath, SageProjectInfoProperty.DataBasePath.ToString()),
            new RKwd((int)SageProjectInfoProperty.Password, SageProjectInfoProperty.Password.ToString())
        };

        public string ProjectId { get; set; }
        public string ProjectName { get; set; }
        public string EstimatingFileName { get; set; }
        public string DataBasePath { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Valid once an estimate file has been chosen.
        /// </summary>
        public bool IsValid(out string error)
        {
            // Only EstimatingFileName is checked. For example, a ProjectId with a null or empty
            // EstimatingFileName still gives the message and returns false.
            error = string.IsNullOrEmpty(EstimatingFileName) ? "Please select an estimate" : string.Empty;
            return error.Length == 0;
        }

        internal void StreamOut(RStrmOut writer)
        {
            foreach (var kwd in KeywordArray)
            {
                // Casting the id back to the enum works because every RKwd id was built from this
                // same enum.
                switch ((SageProjectInfoProperty)kwd.Id)
                {
                    case SageProjectInfoProperty.ProjectId: writer.WriteString(kwd.Name, ProjectId); break;
                    case SageProjectInfoProperty.ProjectName: writer.WriteString(kwd.Name, ProjectName); break;
                    case SageProjectInfoProperty.EstimatingFileName: writer.WriteString(kwd.Name, EstimatingFileName); break;
                    case SageProjectInfoProperty.DataBasePath: writer.WriteString(kwd.Name, DataBasePath); break;
                    case SageProjectInfoProperty.Password: writer.WriteString(kwd.Name, Password); break;
                }
            }
        }

        /// <summary>
        /// Keywords that are not in the array are skipped.
        /// </summary>
        internal void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                // An id that matches no case is skipped without changing anything. A property that
                // is absent from the stream keeps its current value.
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int)SageProjectInfoProperty.ProjectId: ProjectId = reader.ReadString(); break;
                    case (int)SageProjectInfoProperty.ProjectName: ProjectName = reader.ReadString(); break;
                    case (int)SageProjectInfoProperty.EstimatingFileName: EstimatingFileName = reader.ReadString(); break;
                    case (int)SageProjectInfoProperty.DataBasePath: DataBasePath = reader.ReadString(); break;
                    case (int)SageProjectInfoProperty.Password: Password = reader.ReadString(); break;
                }
            }
        }
    }
}
