/*
 * Holds backup settings for an estimate: file name, estimate name, branch id and name, and backup
 * and new estimate ids. Five of these stream in and out under short keywords taken from enum
 * member names. NewEstimateId is not among them and is never written or read here.
 */
using System.Windows.Forms;
using renlaVio.Bridge.EstimatingInterface;
using renlaVio.Bridge.UILib;
using renlaVio.Domain;
namespace renlaVio.Bridge.DorriVia.SQL
{
    public class SageSqlBackupConfig : EstimateBackupConfig, IRStreamable
    {
        #region Properties
        /// <summary>
        /// The setter is internal, so outside this assembly FileName changes only through StreamIn.
        /// </summary>
        public string FileName { get; internal set; }
        public string EstimateName { get; set; }
        public string BranchId { get; set; }
        public string BranchName { get; set; }
        public string BackupEstimateId { get; set; }
        public string NewEstimateId { get; set; }
        /// <summary>
        /// Member names are the keywords written and matched, so renaming one changes the stored
        /// form and stops older data from being read into that property.
        /// </summary>
        public enum SageSqlBackupConfigProperty
        {
            En,
            BId,
            BrId,
            BrN,
            Fn
        }

        #endregion

        /// <summary>
        /// Static and shared by every instance; its order sets write order: En, BId, BrId, BrN, Fn.
        /// </summary>
        private static readonly RKwd[] KeywordArray = new[]
        {
            new RKwd((int)SageSqlBackupConfigProperty.En, SageSqlBackupConfigProperty.En.ToString()),
            new RKwd((int)SageSqlBackupConfigProperty.BId, SageSqlBackupConfigProperty.BId.ToString()),
            new RKwd((int)SageSqlBackupConfigProperty.BrId, SageSqlBackupConfigProperty.BrId.ToString()),
            new RKwd((int)SageSqlBackupConfigProperty.BrN, SageSqlBackupConfigProperty.BrN.ToString()),
            new RKwd((int)SageSqlBackupConfigProperty.Fn, SageSqlBackupConfigProperty.Fn.ToString())
        };

        /// <summary>
        /// Reads until the reader runs out; a property whose keyword is absent keeps its current
        /// value.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                switch (reader.GetPropertyId(KeywordArray))
                {
                    case (int)SageSqlBackupConfigProperty.En:
                        EstimateName = reader.ReadString();
                        break;
                    case (int)SageSqlBackupConfigProperty.Fn:
                        FileName = reader.ReadString();
                        break;
                    case (int)SageSqlBackupConfigProperty.BId:
                        BackupEstimateId = reader.ReadString();
                        break;
                    case (int)SageSqlBackupConfigProperty.BrId:
                        BranchId = reader.ReadString();
                        break;
                    case (int)SageSqlBackupConfigProperty.BrN:
                        BranchName = reader.ReadString();
                        break;
                }
            }
        }

        /// <summary>
        /// Writes all five keywords on each call, whatever their values.
        /// </summary>
        public void StreamOut(RStrmOut writer)
        {
            foreach (RKwd rKwd in KeywordArray)
            {
                string keyword = rKwd.Name;
                switch (rKwd.Id)
                {
                    case (int)(SageSqlBackupConfigProperty.En):
                        writer.WriteString(keyword, EstimateName);
                        break;
                    case (int)SageSqlBackupConfigProperty.Fn:
                        writer.WriteString(keyword, FileName);
                        break;
                    case (int)SageSqlBackupConfigProperty.BId:
                        writer.WriteString(keyword, BackupEstimateId);
                        break;
                    case (int)SageSqlBackupConfigProperty.BrId:
                        writer.WriteString(keyword, BranchId);
                        break;
                    case (int)SageSqlBackupConfigProperty.BrN:
                        writer.WriteString(keyword, BranchName);
                        break;
                }
            }
        }
    }
}
