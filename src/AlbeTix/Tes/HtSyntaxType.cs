/*
 * Named syntax kinds exposed as shared static instances; with a protected constructor and no
 * Equals override, values compare by reference. Unknown and UnknownTes are the only predefined
 * kinds with IsUnknown set, and ToString yields Name.
 */
namespace AlbeTix.Tes {
  public class HtSyntaxType {
    public static readonly HtSyntaxType None = new HtSyntaxType("None", false);
    public static readonly HtSyntaxType Tes = new HtSyntaxType("Tes", false);
    public static readonly HtSyntaxType TesFont = new HtSyntaxType("TesFont", false);
    public static readonly HtSyntaxType Tw3 = new HtSyntaxType("Tw3", false);
    public static readonly HtSyntaxType Unknown = new HtSyntaxType("Unknown", true);
    public static readonly HtSyntaxType UnknownTes = new HtSyntaxType("UnknownTes", true);

    public string Name { get; protected set; }
    public bool IsUnknown { get; protected set; }

    protected HtSyntaxType(string name, bool isUnknown = false) {
      Name = name;
      IsUnknown = isUnknown;
    }

    public override string ToString() {
      return Name;
    }
  }
}
