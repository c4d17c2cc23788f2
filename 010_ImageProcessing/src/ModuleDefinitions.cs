/*
 * Declares a tracing interface and two unsafe callback delegates that take pointer and numeric
 * arguments and return a short.
 */
namespace ImageProcessing
{
    public interface IDebugTraceDiversion
{
    void Trace(string TranceString);
} // public interface IDebugTraceDiversion

public unsafe delegate short CallbackDelegate(aqiStructProgressInfo* pProgressInfo, void* pCallerInfo);         
    public unsafe delegate short InvFilterProgressCallbackDelegate(void* hTask, short nStatus, float fPercentage, short total_sub, short current_sub, float time_left);    
}
