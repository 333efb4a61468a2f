using iDRSSetupLibNet;

namespace iDRSSetupExample
{
    /// <summary>
    /// Sets up the iDRS as a sample does before its own work, checks its modules and unloads it.
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            int iSetupResult = SampleUtils.SetupIDRS();
            if (iSetupResult == 0)
            {
                SampleUtils.IsIDRSEnvironmentReady(true, true, true, true, true);
                SampleUtils.UnloadIDRS();
            }
            return iSetupResult;
        }
    }
}
