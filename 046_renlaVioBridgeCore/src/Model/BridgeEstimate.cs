/*
 * Holds the estimate side of a bridge: an estimating system id and the IEstimateContext that
 * handles that system. Both live in a BridgeEstimateData struct, so BeginEdit, CancelEdit and
 * EndEdit snapshot and restore them as one value. StreamIn reads the system id and may resolve a
 * context from the IEstimatingEngineFactory in the service locator. It then lets that context read
 * its own nested record, or skips the record. DisableExternalInterfaceLoad and
 * IsMultipleEstSourceExists must be set before StreamIn, since both decide whether a context is
 * resolved.
 */
using System.ComponentModel;
using renlaVio.Bridge.DataProvider;
using renlaVio.Bridge.Core.Extensions;
using renlaVio.Bridge.EstimatingInterface;
using CommonServiceLocator;
using renlaVio.Bridge.Core.Integration;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeEstimate:IEditableObject, IRStreamable
    {
        BridgeEstimateData _bridgeEstimateData;

        public string EstSystemId {
            get { return _bridgeEstimateData.EstSystemId; }
            set { _bridgeEstimateData.EstSystemId = value; }
        }

        public IEstimateContext EstimateContext {
            get { return _bridgeEstimateData.EstimateContext; }
            set { _bridgeEstimateData.EstimateContext = value; }
        }

        /// <summary>
        /// Assumes EstimateContext is set; on a new instance it stays null until StreamIn resolves
        /// it or a caller assigns it.
        /// </summary>
        public ColumnInfoCollection GetItemFieldSchemaCollection()
        {
            return EstimateContext.GetItemDetailSchemaEx();
        }

        BridgeEstimateData _backupData;

        public BridgeEstimate()
        {
            DisableExternalInterfaceLoad = false;
            IsMultipleEstSourceExists = false;
            _bridgeEstimateData = new BridgeEstimateData();
        }

        #region Implementation of IEditableObject

        public void BeginEdit()
        {
            _backupData = _bridgeEstimateData;
        }

        public void CancelEdit()
        {
            _bridgeEstimateData = _backupData;
        }

        public void EndEdit()
        {
            // After this reset, a CancelEdit without a fresh BeginEdit restores a null system id
            // and a null context.
            _backupData = new BridgeEstimateData();
        }
        #endregion

        public bool DisableExternalInterfaceLoad { get; set; }
        public bool IsMultipleEstSourceExists { get; set; } 
        #region Implementation of IRStreamable

        public void StreamIn(RStrmIn reader)
        {
            while (reader.MoveNext())
            {
                var propertyId = reader.GetPropertyId(ModelSchema.BridgeEstimateKeywordArray);
                if (propertyId == -1)
                {
                    propertyId = reader.GetPropertyId(ModelSchema.BridgeEstimateKeywordArrayOld);
                }

                switch (propertyId)
                {
                    case (int)BridgeEstimateProperty.EstSystemId:

                        EstSystemId = reader.ReadString();
                        // No engine is resolved when the id is "PECom" (compared
                        // case-sensitively), when loading is disabled, or when several estimate
                        // sources exist and the id is "MockEst" in any case. For example,
                        // "MockEst" with IsMultipleEstSourceExists false does resolve an engine;
                        // with it true, it does not.
                        if (!string.Equals(EstSystemId, "PECom") && DisableExternalInterfaceLoad == false)
                        {
                             if (IsMultipleEstSourceExists == false || (IsMultipleEstSourceExists == true && string.Equals(EstSystemId, "MockEst", System.StringComparison.CurrentCultureIgnoreCase) == false))
                            {
                                var estimatingEngineFactory = ServiceLocator.Current.GetInstance<IEstimatingEngineFactory>();
                                EstimateContext = estimatingEngineFactory.GetEstimatingEngine(EstSystemId);
                            }
                        }
                        break;
                    case (int)BridgeEstimateProperty.EstimateContext:
                        if (DisableExternalInterfaceLoad == false)
                        {
                            // Repeats the test used when the system id was read, so the context
                            // streams in only when an engine was resolved for it; this relies on
                            // the system id record coming first in the stream.
                            if (string.Equals(EstSystemId, "PECom") == false && (IsMultipleEstSourceExists == false || (IsMultipleEstSourceExists == true && string.Equals(EstSystemId, "MockEst", System.StringComparison.CurrentCultureIgnoreCase) == false)))
                            {
                                EstimateContext.StreamIn(reader);
                            }
                            else
                            {
                                // The nested context record is consumed unread.
                                reader.SkipObject();
                            }
                        }
                        else
                        {
                            reader.SkipObject();
                        }
                        break;
                }
            }
        }

     

        public void StreamOut(RStrmOut writer)
        {
            // Written in schema order. The context is always written as a nested object, so
            // StreamOut assumes EstimateContext is not null.
            foreach(var kwd in ModelSchema.BridgeEstimateKeywordArray.RKwdCollection)
            {
                string propertyName = kwd.Name;
                switch (kwd.Id)
                {
                    case (int)BridgeEstimateProperty.EstSystemId:
                        writer.WriteString(propertyName, EstSystemId);
                        break;
                    case (int)BridgeEstimateProperty.EstimateContext:
                        writer.ObjectBegin(BridgeEstimateProperty.EstimateContext.ToString());
                        EstimateContext.StreamOut(writer);
                        writer.ObjectEnd();
                        break;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// A value type, so the edit methods copy both fields in one assignment; the context object
    /// itself is shared, not copied.
    /// </summary>
    internal struct BridgeEstimateData
    {
        public string EstSystemId { get; set; }

        public IEstimateContext EstimateContext { get; set; }
    }
}
