/*
 * Plain settings holder for launching Falcon: the selected data format, per-format path and
 * parameter tables, wait and auto-launch flags, and named lists of startup entries.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using F4SharedMem;

    class FalconConfig
    {
        public FalconDataFormats FalconType = FalconDataFormats.BMS4;
        public readonly Dictionary<FalconDataFormats, string> FalconPaths = new Dictionary<FalconDataFormats, string>();
        public readonly Dictionary<FalconDataFormats, string> FalconParameters = new Dictionary<FalconDataFormats, string>();
        public bool WaitForFalcon = false;
        public bool AutoLaunch = false;

        public readonly Dictionary<string, List<string>> StartupConfigs = new Dictionary<string, List<string>>();

        public FalconConfig()
        {
            // Only BMS3 gets a default parameter string. Other formats have no entry, so reading
            // them through the indexer throws KeyNotFoundException until a value is stored.
            FalconParameters[FalconDataFormats.BMS3] = "-g5";
        }
    }
