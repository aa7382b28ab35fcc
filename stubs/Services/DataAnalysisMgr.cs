// Stand-in for the analytics SDK, which is not rebuilt: each event becomes a log line.
namespace Ixberex
{
    public class DataAnalysisMgr : TMonoSingleton<DataAnalysisMgr>
    {
        public void CustomEvent(string eventId, string label = null)
        {
            Log.i(label == null ? "DataAnalysisMgr: " + eventId : string.Format("DataAnalysisMgr: {0} {1}", eventId, label));
        }
    }
}
