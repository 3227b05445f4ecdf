/*
 * Preallocates one WireMapPair per wire, NUM_WIRE_MAX (9) in all, with parent set to wire index
 * 0-8 and connections left null.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sigma.Model.Wiremap
{
    public class WireMapBinaryResult
    {
        public WireMapPair[] WireConnectionFaults; 

        public WireMapBinaryResult()
        {
            List<WireMapPair>  pairs = new List<WireMapPair>();

            for(int index = 0; index < WireMapConstants.NUM_WIRE_MAX; index++)
            {
                WireMapPair pair = new WireMapPair();
                pair.parent = (WireE) (byte)index;
                pairs.Add(pair);

            }
            WireConnectionFaults = pairs.ToArray();
        }
    }
}
