/*
 * Declares .esp handler delegates and condition (CTDA) types; the operator class decodes the top
 * three bits of the operator byte and compares by that value, so == and hashing ignore the low
 * flag bits.
 */
using System;



namespace AlbeTix.Tes
{
	// スクリプトの条件パラメータの型を表す値
	public enum TesEspCondParamType
	{
		/// <summary>
		/// Values mirror stored codes, so no member has value 2.
		/// </summary>
		Keyword=0,
		String=1,
		Float=3,
		Object=4,
		Reference=5,
	}



	// 「.esp」ファイルから文字列を取り出す時に呼ばれるイベントのハンドラ
	public delegate void TesEspStrReaderAddPropStrEventHandler(object sender, TesEspStrReaderAddPropStrEventArgs e);
	public delegate void TesEspStrReaderAddStrEventHandler(object sender, TesEspStrReaderAddStrEventArgs e);
	public delegate void TesEspStrReaderAssetFileEventHandler(object sender, TesEspStrReaderAssetFileEventArgs e);
	public delegate void TesEspStrReaderDialogInfoEventHandler(object sender, TesEspStrReaderDialogInfoEventArgs e);
	public delegate void TesEspStrReaderDialogResponseEventHandler(object sender, TesEspStrReaderDialogResponseEventArgs e);
	public delegate void TesEspStrReaderDialogTopicEventHandler(object sender, TesEspStrReaderDialogTopicEventArgs e);
	public delegate void TesEspStrReaderHeaderEventHandler(object sender, TesEspStrReaderHeaderEventArgs e);
	public delegate void TesEspStrReaderNpcObjectEventHandler(object sender, TesEspStrReaderNpcObjectEventArgs e);
	public delegate void TesEspStrReaderObjectEventHandler(object sender, TesEspStrReaderObjectEventArgs e);
	public delegate void TesEspStrReaderPrepareStringTableEventHandler(object sender, TesEspStrReaderPrepareStrTableEventArgs e);
	public delegate void TesEspStrReaderPropNameEventHandler(object sender, TesEspStrReaderPropNameEventArgs e);
	public delegate void TesEspStrReaderPropValueEventHandler(object sender, TesEspStrReaderPropValueEventArgs e);
	public delegate void TesEspStrReaderRefIDEventHandler(object sender, TesEspStrReaderRefIDEventArgs e);
	public delegate void TesEspStrReaderResolveStringEventHandler(object sender, TesEspStrReaderResolveStringEventArgs e);
	public delegate void TesEspStrReaderScriptNameEventHandler(object sender, TesEspStrReaderScriptNameEventArgs e);



	// CTDA の Flags 列挙型
	[Flags]
	public enum TesEsp_CTDA_Flags : uint
	{
		None = 0x0,                         // 未指定
		Or = 0x1,                           // ORで連結
		RunOnTarget = 0x2,                  // 対象で実行
		/// <summary>
		/// UseAliases has the same value as RunOnTarget, so a test for either flag checks the same
		/// 0x2 bit.
		/// </summary>
		UseAliases = 0x2,                   // エイリアスを使用
		UseGlobal = 0x4,                    // グローバル変数を使用
		UsePackData = 0x8,                  // パッケージデータを使用
		SwapSubjectAndTarget = 0x10,        // 主体と対象を交換
	}



	// CTDA の比較演算子 (Operator バイトの上位3ビット)
	public class TesEsp_CTDA_Operator
	{
		/// <summary>
		/// Indexed by the decoded three-bit value; only 0 to 5 have text.
		/// </summary>
		private static readonly string[] Texts = { "==", "!=", ">", ">=", "<", "<=" };

		/// <summary>
		/// 0x00 decodes to 0 (==) and 0x20 to 1 (!=), since only bits 5 to 7 count.
		/// </summary>
		public static readonly TesEsp_CTDA_Operator EQ = new TesEsp_CTDA_Operator(0x00);
		public static readonly TesEsp_CTDA_Operator NEQ = new TesEsp_CTDA_Operator(0x20);

		/// <summary>
		/// 0:== 1:!= 2:&gt; 3:&gt;= 4:&lt; 5:&lt;=
		/// </summary>
		private readonly int Value;

		// 下位5ビット (フラグ) は無視する
		public TesEsp_CTDA_Operator(byte operatorByte)
		{
			// Shifting out the low five flag bits leaves 0 to 7; for example 0xA5 >> 5 is 5, shown
			// as <=.
			Value = operatorByte >> 5;
		}

		public override string ToString()
		{
			// Decoded values 6 and 7 have no entry and print as ?.
			return (Value < Texts.Length) ? Texts[Value] : "?";
		}

		public override bool Equals(object obj)
		{
			TesEsp_CTDA_Operator ope = obj as TesEsp_CTDA_Operator;
			// Only the decoded value is compared, so operators built from 0x20 and 0x21 are equal.
			return !ReferenceEquals(ope, null) && ope.Value == Value;
		}

		public override int GetHashCode()
		{
			return Value;
		}

		public static bool operator ==(TesEsp_CTDA_Operator a, TesEsp_CTDA_Operator b)
		{
			// Two nulls are equal; otherwise a null left side is unequal and a non-null one defers
			// to Equals.
			return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b);
		}

		public static bool operator !=(TesEsp_CTDA_Operator a, TesEsp_CTDA_Operator b)
		{
			return !(a == b);
		}
	}
}
