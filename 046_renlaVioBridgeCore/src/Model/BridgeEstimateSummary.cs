/*
 * Reads only the estimating system id and the estimate project's id and name from a streamed
 * bridge, without keeping the rest of it. StreamIn looks up each keyword in the current array and
 * falls back to the old array. It skips every object until it reaches keyword 2, reads that object
 * into a temporary BridgeEstimate and returns. StreamOut always throws NotSupportedException.
 */
using System;
using renlaVio.Bridge.DataProvider;
using renlaVio.Domain;

namespace renlaVio.Bridge.Core.Model
{
    public class BridgeEstimateSummary : IRStreamable
    {
        public string EstimateProjectId { get; set; }
        public string EstimateProjectName { get; set; }
        public string EstimateSystemId { get; set; }


        public void StreamIn(RStrmIn reader)
        {
            while( reader.MoveNext() )
            {
                var index = reader.GetPropertyId( ModelSchema.BridgeKeywordArray );
                // If the current array returns -1, the old array is tried, so streams written with
                // either layout are read.
                if ( index == -1 )
                    index = reader.GetPropertyId( ModelSchema.BridgeKeywordArrayOld );

                if ( index == 2 )
                {
                    var bridgeEstimate = new BridgeEstimate();
                    // External interface loading stays enabled so EstimateContext can be filled;
                    // if it is still null, the null-conditional calls leave the id and name null.
                    bridgeEstimate.DisableExternalInterfaceLoad = false;
                    bridgeEstimate.StreamIn( reader );
                    EstimateSystemId = bridgeEstimate.EstSystemId;
                    EstimateProjectId = bridgeEstimate.EstimateContext?.GetEstimateProjectId();
                    EstimateProjectName = bridgeEstimate.EstimateContext?.GetEstimateProjectName();
                    bridgeEstimate = null;
                    // Returns after the first estimate and reads nothing further from the stream.
                    return;
                }
                reader.SkipObject();
            }
        }

        public void StreamOut( RStrmOut writer )
        {
            throw new NotSupportedException();
        }
    }
}
