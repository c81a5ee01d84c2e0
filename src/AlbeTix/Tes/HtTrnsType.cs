/*
 * String constants that DetectTrnsType returns; None, the empty string, is not among the values it
 * returns.
 */
namespace AlbeTix.Tes {
  public class HtTrnsType {
    public const string None = "";
    public const string Normal = "Normal";
    public const string DragonFont = "DragonFont";
    public const string Books = "Books";
    public const string PotentBooks= "PotentBooks";
    public const string Terminal = "Terminal";
  }
}
