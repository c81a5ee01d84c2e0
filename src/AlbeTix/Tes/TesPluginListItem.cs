/*
 * Describes one plugin file in a list: its path, check state, flags, metadata strings, master and
 * BSA name sets, and four untyped slots for caller data. The constructor reads the file's last
 * write time and keeps only BSA names whose files exist beside the plugin. The other metadata
 * starts empty or at defaults for the caller to fill.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace AlbeTix.Tes {
  public class TesPluginListItem {
    public string PluginPath { get; set; }
    /// <summary>
    /// Derived from PluginPath on each read.
    /// </summary>
    public string PluginName { get { return Path.GetFileName(PluginPath); } }
    public bool Checked { get; set; }
    public DateTime FileTime { get; set; }

    /// <summary>
    /// HasBsa and BsaPaths rebuild the path set on every access. Each path is the plugin's
    /// directory joined with a stored name.
    /// </summary>
    public bool HasBsa { get { return BsaPaths.Count != 0; } }
    public HashSet<string> BsaNames { get; set; }
    public HashSet<string> BsaPaths {
      get {
        var dir = Path.GetDirectoryName(PluginPath);

        var list = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var item in BsaNames) {
          list.Add(Path.Combine(dir, item));
        }

        return list;
      }
    }

    public bool Localized { get; set; }

    public bool MasterFlag { get; set; }
    public bool LightMasterFlag { get; set; }
    public bool CreationClubContent { get; set; }

    public float FileVersion { get; set; }
    public int FormVersion { get; set; }
    public string Author { get; set; }
    public string Description { get; set; }

    public HashSet<string> MasterNames { get; set; }
    public string GameName { get; set; }
    public TesPluginVersion PluginVersion { get; set; }

    public bool ForDifferentGame { get; set; }

    public int FileRank { get; set; }

    public object UserData1 { get; set; }
    public object UserData2 { get; set; }
    public object UserData3 { get; set; }
    public object UserData4 { get; set; }

    public TesPluginListItem(string filePath, bool check, HashSet<string> bsaNames) {
      PluginPath = filePath;

      // A missing file leaves FileTime at default(DateTime), which is DateTime.MinValue.
      if (File.Exists(PluginPath)) {
        FileTime = File.GetLastWriteTime(PluginPath);
      } else {
        FileTime = default(DateTime);
      }

      Checked = check;

      BsaNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      // Each name is cut down to its file name, so a passed "sub\\x.bsa" is checked and stored as
      // "x.bsa" beside the plugin. Names without a matching file are dropped, and duplicates that
      // differ only in case collapse into one.
      foreach (var name in bsaNames) {
        var bsaName = Path.GetFileName(name);
        if (File.Exists(Path.Combine(Path.GetDirectoryName(PluginPath), bsaName))) {
          BsaNames.Add(bsaName);
        }
      }

      // The text properties start as "" rather than null and the master set starts empty, so
      // readers need no null checks for these.
      Author = Description = GameName = "";
      MasterNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      PluginVersion = TesPluginVersion.Unknown;
    }

    /// <summary>
    /// Name sets are copied; user data objects and the plugin version are shared.
    /// </summary>
    public TesPluginListItem(TesPluginListItem src) {
      PluginPath = src.PluginPath;
      Checked = src.Checked;
      FileTime = src.FileTime;
      BsaNames = new HashSet<string>(src.BsaNames, StringComparer.OrdinalIgnoreCase);
      Localized = src.Localized;
      MasterFlag = src.MasterFlag;
      LightMasterFlag = src.LightMasterFlag;
      CreationClubContent = src.CreationClubContent;
      FileVersion = src.FileVersion;
      FormVersion = src.FormVersion;
      Author = src.Author;
      Description = src.Description;
      MasterNames = new HashSet<string>(src.MasterNames, StringComparer.OrdinalIgnoreCase);
      GameName = src.GameName;
      PluginVersion = src.PluginVersion;
      ForDifferentGame = src.ForDifferentGame;
      FileRank = src.FileRank;
      UserData1 = src.UserData1;
      UserData2 = src.UserData2;
      UserData3 = src.UserData3;
      UserData4 = src.UserData4;
    }

    public override string ToString() {
      return PluginName;
    }
  }
}
