/*
 * Escape kinds as bit flags, with named combinations of Org, Cpp, Xml and Json.
 */
using System;



namespace AlbeTix.Tes
{

	// エスケープの種類を表す値
	[Flags]
	public enum HtEsc
	{
		None = 0x0,
		Org = 0x1,
		Cpp = 0x2,
		Xml = 0x4,
		Json = 0x8,
		OrgCpp = Org | Cpp,
		OrgXml = Org | Xml,
		OrgJson = Org | Json,
		CppXml = Cpp | Xml,
		JsonXml = Json | Xml,
		OrgCppXml = Org | Cpp | Xml,
	}
}
