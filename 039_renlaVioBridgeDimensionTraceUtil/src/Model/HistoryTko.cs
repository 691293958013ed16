/*
 * Represents one takeoff object in assignment history: its type text, whether it is the primary
 * one, and the variables recorded for it. StreamIn and StreamOut map these to the TType, IsP and
 * TVar keywords. Each TVar entry holds a whole HistoryVariable that streams itself through the
 * same reader or writer. Reading appends to the variable collection rather than replacing it, so a
 * fresh instance is expected before StreamIn.
 */
using System.Collections.Generic;
using renlaVio.Domain;
using System.Windows;
using System.IO;
using renlaVio.Bridge.Core;
using renlaVio.Bridge.Core.Model;
using System.Collections.ObjectModel;
using FluentValidation;
using FluentValidation.Results;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Model
{
    public class HistoryTko : ModelBase
    {
        #region Enums

        private enum HistoryTkoProperty
        {
            TType, TVar, IsP
        }

        #endregion

        /// <summary>
        /// Can be null only after the setter assigns null. The getter then replaces it on the next
        /// read.
        /// </summary>
        private ICollection<HistoryVariable> _tkoVariableCollection;

        public HistoryTko()
        {
            TkoVariableCollection = new Collection<HistoryVariable>();
        }

        #region Public Properties

        public bool IsPrimaryTko { get; set; }

        public string TakeoffObjectType { get; set; }

        public ICollection<HistoryVariable> TkoVariableCollection
        {
            get
            {
                // A null collection is replaced with a new empty one, so StreamIn and StreamOut
                // never iterate or add to null.
                if (this._tkoVariableCollection == null)
                {
                    return this._tkoVariableCollection = new Collection<HistoryVariable>();
                }

                return _tkoVariableCollection;
            }
            set { _tkoVariableCollection = value; }
        }

        #endregion

        #region File format

        private static RKwdMap HistoryTkoKeywordArray = new RKwdMap(new[]
              {
                  new RKwd((int)HistoryTkoProperty.TType, HistoryTkoProperty.TType.ToString() ),
                  new RKwd((int)HistoryTkoProperty.TVar, HistoryTkoProperty.TVar.ToString() ),
                  new RKwd((int)HistoryTkoProperty.IsP, HistoryTkoProperty.IsP.ToString() )
              });

        /// <summary>
        /// This function gets called when RStrmIn() is called whenever there is a nested
        /// operation and the data stored in an array type.
        /// </summary>
        public void StreamIn(RStrmIn reader)
        {
            //Move the pointer next to deserialize the object..
            while (reader.MoveNext())
            {
                int propertyId = reader.GetPropertyId(HistoryTkoKeywordArray);

                switch (propertyId)
                {
                    case (int)HistoryTkoProperty.TType:
                        TakeoffObjectType = reader.ReadString();
                        break;

                    // One TVar keyword becomes one new HistoryVariable, which reads its own nested
                    // properties from the same reader before being appended.
                    case (int)HistoryTkoProperty.TVar:

                        var historyTkoVariable = new HistoryVariable();
                        historyTkoVariable.StreamIn(reader);
                        TkoVariableCollection.Add(historyTkoVariable);
                        break;

                    case (int)HistoryTkoProperty.IsP:
                        IsPrimaryTko = reader.ReadBoolean();
                        break;
                }
            }
        }

        public void StreamOut(RStrmOut writer)
        {
            foreach (var keyword in HistoryTkoKeywordArray.RKwdCollection)
            {
                var keywordName = keyword.Name;

                switch (keyword.Id)
                {
                    case (int)HistoryTkoProperty.TType:
                        writer.WriteString(keywordName, TakeoffObjectType);
                        break;

                    case (int)HistoryTkoProperty.TVar:
                        // Each variable is wrapped in its own ObjectBegin/ObjectEnd under the TVar
                        // keyword, which gives StreamIn one TVar entry per variable to read back.
                        // An empty collection writes no TVar entry at all.
                        foreach (HistoryVariable itemVariable in TkoVariableCollection)
                        {
                            writer.ObjectBegin(keywordName);
                            itemVariable.StreamOut(writer);
                            writer.ObjectEnd();
                        }
                        break;

                    case (int)HistoryTkoProperty.IsP:
                        writer.WriteBoolean(keywordName, IsPrimaryTko);
                        break;
                }
            }
        }

        #endregion
    }
}
