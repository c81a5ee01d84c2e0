/*
 * Ties one game environment to its per-game UI settings: language choices, shortcut keys, menu and
 * toolbar items, and per-language Migemo options. The constructor filters the environment's
 * default archive name rules through regexes, writes the results back into the environment and
 * keeps its own copies, which the IsDefault checks later compare against. Equality and hashing use
 * only the wrapped environment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;
using AlbeTix.Misc;
using AlbeTix.Tes;

namespace LazyVoiceFinder {
  /// <summary>The numbers of the game modes (0 is AppGameMode.None).</summary>
  public static class AppGameModeId {
    /// <summary>
    /// Number also becomes the menu mnemonic shown in UpdateMenuButtonItem, for example "&amp;3: ".
    /// </summary>
    public const int Oblivion = 1, Fo3 = 2, Fonv = 3, Le = 4, Se = 5, Fo4 = 6, Fo76 = 7;
  }

  public class AppGameMode {
    /// <summary>
    /// None has a null TesEnv, so the constructor leaves its language items and default rule sets
    /// unset.
    /// </summary>
    public static readonly AppGameMode None = new AppGameMode(0, null);

    public int Number { get; set; }
    public TesEnvironment TesEnv { get; private set; }
    public TesGameLangItem LangItem { get; set; }
    public TesGameLangItem DialogueLangItem1 { get; set; }
    public TesGameLangItem DialogueLangItem2 { get; set; }
    public TesGameLangItem CustomLangItem { get; set; }
    public TesGameLangItem CustomDialogueLangItem1 { get; set; }
    public TesGameLangItem CustomDialogueLangItem2 { get; set; }

    public TesGameRecDefItem RecDefItem { get { return TesEnv.GetRecDefItem(); } }
    public TesGameLang GameLang { get { return TesEnv.GetGameLang(); } }
    public string KeyName { get { return TesEnv == null ? "" : TesEnv.GetKeyName(); } }
    public Keys ShortcutKeys { get; set; }
    /// <summary>
    /// Converts the shortcut to display text through KeysConverter; Keys.None gives an empty
    /// string, so no parentheses are added to the toolbar text.
    /// </summary>
    public string ShortcutKeysString {
      get {
        if(ShortcutKeys == Keys.None) { return ""; }
        var converter = new KeysConverter();
        return (string)converter.ConvertTo(ShortcutKeys, typeof(string));
      }
    }
    public bool Installed { get { return TesEnv == null ? false : TesEnv.IsInstalled(); } }

    public ToolStripMenuItem MainMenuItem { get; set; }
    public ToolStripButton ToolButtonItem { get; set; }

    public bool OverrideUtf8;

    /// <summary>
    /// Filtered defaults captured once in the constructor; the IsDefault methods compare the
    /// environment's current rules to them.
    /// </summary>
    private HashSet<string> m_defaultSysBsaNameRules;
    private HashSet<string> m_defaultUserBsaNameRules;

    public HashSet<string> MatchMigemoLangs { get; set; }
    public Dictionary<string, MigemoMode> MigemoModes { get; set; }

    public AppGameMode(int number, TesEnvironment tesEnv) {
      Number = number;
      TesEnv = tesEnv;
      ShortcutKeys = Keys.None;
      MatchMigemoLangs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      MigemoModes = new Dictionary<string, MigemoMode>(StringComparer.OrdinalIgnoreCase);
      // Language items start at the game's default, except the second dialogue language, which
      // starts at TesGameLang.None.
      if(TesEnv != null) {
        LangItem = TesEnv.GetGameLang().Default;
        DialogueLangItem1 = TesEnv.GetGameLang().Default;
        DialogueLangItem2 = TesGameLang.None;
        m_defaultSysBsaNameRules = DetermineDefaultSysBsaNameRules();
        // ToList hands the environment a new list, so its copy and the stored default set are
        // separate collections.
        TesEnv.SetSysBsaNameRules(m_defaultSysBsaNameRules.ToList());
        m_defaultUserBsaNameRules = DetermineDefaultUserBsaNameRules();
        TesEnv.SetUserBsaNameRules(m_defaultUserBsaNameRules.ToList());
      }
    }

    public override string ToString() {
      return (TesEnv == null ? Trns.Get("$Msg.NoGames,No Games") : TesEnv.GetLongName());
    }

    public virtual string GetShortName() {
      return (TesEnv == null ? Trns.Get("$Msg.NoGames,No Games") : TesEnv.GetShortName());
    }
    public virtual string GetLongName() {
      return (TesEnv == null ? Trns.Get("$Msg.NoGames,No Games") : TesEnv.GetLongName());
    }
    public virtual string GetKeyName() {
      return (TesEnv == null ? "" : TesEnv.GetKeyName());
    }

    /// <summary>
    /// Only TesEnv is compared, so two modes over the same environment are equal whatever their
    /// Number or settings.
    /// </summary>
    public override bool Equals(object obj) {
      if(obj == null || GetType() != obj.GetType()) { return false; }
      var gameMode = (AppGameMode)obj;
      return TesEnv == gameMode.TesEnv;
    }

    /// <summary>
    /// Matches Equals: None and any other mode with a null TesEnv hash to 0.
    /// </summary>
    public override int GetHashCode() {
      return TesEnv == null ? 0 : TesEnv.GetHashCode();
    }

    public HashSet<string> DetermineDefaultSysBsaNameRules() {
      var sysBsaNameRules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      if(TesEnv != null) {
        // Only rules matching this pattern are kept, e.g. a "- Voices" or "- Interface" archive
        // rule stays and others are dropped.
        var keepRegex = new Regex(@"- (main|interface|localization|.*?voice.*?|patch)", RegexOptions.IgnoreCase);
        // The set ignores case, so rules that differ only in case collapse into one.
        sysBsaNameRules.AddRange(TesEnv.GetDefaultSysBsaNameRules().Where(str => keepRegex.IsMatch(str)));
      }
      return sysBsaNameRules;
    }

    public bool IsDefaultSysBsaNameRules() {
      // SequenceEqual checks order as well as content, so the same rules in a different order
      // count as changed.
      return m_defaultSysBsaNameRules.SequenceEqual(TesEnv.GetSysBsaNameRules());
    }

    public HashSet<string> DetermineDefaultUserBsaNameRules() {
      var userBsaNameRules = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
      if(TesEnv != null) {
        // Unlike the system pattern, this one has no "patch" branch but also keeps a bare
        // "<basename>." rule, so "<basename>.bsa" and "<basename> - Voices.bsa" stay while
        // "<basename> - Textures.bsa" is dropped.
        var keepRegex = new Regex(@"<basename>(\.| - (main|interface|localization|.*?voice.*?))", RegexOptions.IgnoreCase);
        userBsaNameRules.AddRange(TesEnv.GetDefaultUserBsaNameRules().Where(str => keepRegex.IsMatch(str)));
      }
      return userBsaNameRules;
    }

    public bool IsDefaultUserBsaNameRules() {
      return m_defaultUserBsaNameRules.SequenceEqual(TesEnv.GetUserBsaNameRules());
    }

    public void UpdateMenuButtonItem() {
      // Builds, for example, "Long Name - Not installed" when the game isn't detected.
      string text = ToString() + (Installed ? "" : " - " + Trns.Get("$Msg.NotInstalled,Not installed"));
      if(MainMenuItem != null) {
        MainMenuItem.Text = "&" + Number.ToString() + ": " + text;
        MainMenuItem.Image = TesEnv.GetGameStatedBitmap16();
      }
      if(ToolButtonItem != null) {
        // The button shows the shortcut in parentheses; the menu item does not.
        ToolButtonItem.Text = text + (ShortcutKeys == Keys.None ? "" : " (" + ShortcutKeysString + ")");
        ToolButtonItem.Image = TesEnv.GetGameStatedBitmap16();
      }
    }

    public bool GetMatchMigemoByLang(string lang) {
      // A null or empty language always reports false.
      return !string.IsNullOrEmpty(lang) && MatchMigemoLangs.Contains(lang);
    }

    public void SetMatchMigemoByLang(string lang, bool matchMigemo) {
      // Null or empty languages are ignored, and adding a language twice leaves one entry.
      if(string.IsNullOrEmpty(lang)) { return; }
      if(matchMigemo) {
        MatchMigemoLangs.Add(lang);
      }
      else {
        MatchMigemoLangs.Remove(lang);
      }
    }

    public MigemoMode GetMigemoModeByLang(string lang) {
      // Languages with no entry, or null or empty ones, fall back to Standard.
      return !string.IsNullOrEmpty(lang) && MigemoModes.ContainsKey(lang) ? MigemoModes[lang] : MigemoMode.Standard;
    }

    public void SetMigemoModeByLang(string lang, MigemoMode migemoMode) {
      if(string.IsNullOrEmpty(lang)) { return; }
      // Standard is never stored; setting it removes the entry, so the dictionary holds only
      // non-standard modes.
      if(migemoMode == MigemoMode.Standard) {
        MigemoModes.Remove(lang);
      }
      else {
        MigemoModes[lang] = migemoMode;
      }
    }
  }
}
