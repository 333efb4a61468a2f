// Stand-in for the iDRS engine's setup class: only the members that iDRSSetupLibNet uses. Its
// licence check refuses every key, so no module is ever set up.
namespace IDRSNET
{
    /// <summary>
    /// Loads and unloads the engine's modules.
    /// </summary>
    public static class CIDRSSetup
    {
        /// <summary>
        /// The engine's licence check: it refuses every license.
        /// </summary>
        public static void SetupModule(CIDRSLicense objLicense)
        {
            throw new CIDRSException(ErrorCode.eSS_NO_MATCH, "The license is not correct.");
        }

        /// <summary>
        /// Whether the module was set up since the last Unload; SetupModule lets none through.
        /// </summary>
        public static bool IsModuleReady(eModule module)
        {
            return false;
        }

        public static void Unload()
        {
        }
    }
}
