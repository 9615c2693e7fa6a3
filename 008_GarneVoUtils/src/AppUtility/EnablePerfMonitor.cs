/*
 * Holds the compiler symbol name that switches on performance monitoring.
 */
namespace GarneVo.Utils.AppUtility
{
    public static class EnablePerfMonitor
    {
        public const string CompilerSymbal = "EnablePerfMonitor";
    }   //end of EnablePerfMonitor
}
