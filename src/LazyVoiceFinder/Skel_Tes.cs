// TEMPORARY placeholder (removed by the Tes core work)
namespace AlbeTix.Tes { public class TesBinaryReader : System.IO.BinaryReader { public TesBinaryReader(System.IO.Stream s, TesEncoding e, bool a, bool b):base(s){} public TesBinaryReader(System.IO.Stream s, bool a, bool b):base(s){} } public class TesBsaReader{} public class TesBsaFileInfo{} public class TesEsp_CTDA_Operator{} }
namespace CSharp.Japanese.Kanaxs { public class KanaEx { public static string ToHiragana(string s) => s; } }
