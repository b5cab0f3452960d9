// Stand-in for Steamworks.NET's SteamNetworkingUtils config call and its enums: there is no Steam
// networking here, so a set value is only kept (ConfigValues, stand-in-only) for whoever reads it.
using System;
using System.Collections.Generic;

namespace Steamworks
{
    public enum ESteamNetworkingConfigValue
    {
        k_ESteamNetworkingConfig_Unencrypted = 34,
    }

    public enum ESteamNetworkingConfigScope
    {
        k_ESteamNetworkingConfig_Global = 1,
    }

    public enum ESteamNetworkingConfigDataType
    {
        k_ESteamNetworkingConfig_Ptr = 5,
    }

    public static class SteamNetworkingUtils
    {
        /// <summary>The last value set per setting (global scope is the only one used).</summary>
        public static readonly Dictionary<ESteamNetworkingConfigValue, IntPtr> ConfigValues = new Dictionary<ESteamNetworkingConfigValue, IntPtr>();

        public static bool SetConfigValue(ESteamNetworkingConfigValue eValue, ESteamNetworkingConfigScope eScopeType, IntPtr scopeObj, ESteamNetworkingConfigDataType eDataType, IntPtr pArg)
        {
            ConfigValues[eValue] = pArg;
            return true;
        }
    }
}
