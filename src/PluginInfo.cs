/*
 * Constant identity strings; PLUGIN_GUID feeds the BepInPlugin attribute.
 */
namespace PririRel
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "PririRel";
        public const string PLUGIN_NAME = "PririRel";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
