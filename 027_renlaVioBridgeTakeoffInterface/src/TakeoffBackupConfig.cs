/*
 * Backup settings for one takeoff project (its id, name and backup file name) that can be written
 * to and read from the domain's keyword stream. Each property is tied to a numeric id and a
 * keyword name through KeywordArray, which both StreamIn and StreamOut use.
 */
using System.IO.Compression;

using renlaVio.Domain;
using System.Windows;

namespace renlaVio.Bridge.TakeoffInterface
{
    public class TakeoffBackupConfig : IRStreamable
    {
        public string ProjectName { get; set; }
        public string ProjectId { get; set; }
        public string FileName { get; set; }

        #region IRStreamable
        public enum TakeoffBackupConfigProperty
        {
            Pn = 0,
            PId = 1,
            Fn = 3
        }
        /// <summary>
        /// Keyword names come from the enum member names via ToString and ids from their values, so
        /// renaming or renumbering a member changes what is written to the stream.
        /// </summary>
        private static readonly RKwd[] KeywordArray = new[]
                                                          {
                                                              new RKwd((int)TakeoffBackupConfigProperty.Pn, 
                                                                TakeoffBackupConfigProperty.Pn.ToString()),
                                                              new RKwd((int)TakeoffBackupConfigProperty.PId, 
                                                                TakeoffBackupConfigProperty.PId.ToString()),
                                                              new RKwd((int)TakeoffBackupConfigProperty.Fn, 
                                                                TakeoffBackupConfigProperty.Fn.ToString())
                                                          };

        public void StreamIn(RStrmIn reader)
        {
            // Reads entries until the stream runs out. An id matching none of the three cases
            // falls through, and a property absent from the stream keeps its current value.
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int)TakeoffBackupConfigProperty.Pn:
                        ProjectName = reader.ReadString();
                        break;
                    case (int)TakeoffBackupConfigProperty.PId:
                        ProjectId = reader.ReadString();
                        break;
                    case (int)TakeoffBackupConfigProperty.Fn:
                        FileName = reader.ReadString();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            // Writes the three properties in KeywordArray order (Pn, PId, then Fn), each under its
            // keyword name.
            foreach (RKwd rKwd in KeywordArray)
            {
                string name = rKwd.Name;
                switch (rKwd.Id)
                {
                    case (int)TakeoffBackupConfigProperty.Pn:
                        writer.WriteString(name, ProjectName);
                        break;
                    case (int)TakeoffBackupConfigProperty.PId:
                        writer.WriteString(name, ProjectId);
                        break;
                    case (int)TakeoffBackupConfigProperty.Fn:
                        writer.WriteString(name, FileName);
                        break;
                }
            }
        }
        #endregion
    }
}
