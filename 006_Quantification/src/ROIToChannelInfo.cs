/*
 * Groups per-channel graph, table and other result lists together with a stored ROI state value.
 */
using System.Collections;
namespace Quantification {
    public class ROIToChannelInfo {
        public ulong LastROISate;
        public ArrayList ChannelGraphResults = new ArrayList();
        public ArrayList ChannelTableResults = new ArrayList();
        public ArrayList OtherResults = new ArrayList();
    }
}
