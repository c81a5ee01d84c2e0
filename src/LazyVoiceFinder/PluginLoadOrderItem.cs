/*
 * One plugin in a load order, holding its position, name, optional full path, and whether it loads
 * as a target, as a master, or both. LoadAsAny is true when either flag is set.
 */
using System;

namespace LazyVoiceFinder
{
    public class PluginLoadOrderItem
    {
        public uint Index { get; set; }
        public string Name { get; set; }
        public string FullPath { get; set; }
        public bool LoadAsTarget { get; set; }
        public bool LoadAsMaster { get; set; }
        public bool LoadAsAny { get { return LoadAsTarget || LoadAsMaster; } }

        public PluginLoadOrderItem(uint index, string name, string fullPath = null, bool loadAsTarget = false, bool loadAsMaster = false)
        {
            Index = index;
            Name = name;
            FullPath = fullPath;
            LoadAsTarget = loadAsTarget;
            LoadAsMaster = loadAsMaster;
        }
    }
}
