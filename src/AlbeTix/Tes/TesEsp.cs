/*
 * Models conditions and their parameters and turns them into readable text. TesEspCondList holds
 * TesEspCondItem entries, where an item's OR flag joins it to the next item. Its GetString first
 * clears OR on the last item, once per list, then wraps each run of OR-joined items in
 * parentheses. Each item renders as subject, function and parameters, and when an operator is set,
 * the operator and the first parameter go at the end. Each TesEspCondParam renders by its Type as
 * a keyword, a quoted string, a number or a bracketed form reference. The two event-argument
 * classes carry one string found in a record or a script property, plus a Continue flag that
 * starts true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using AlbeTix.Misc;


namespace AlbeTix.Tes
{
    //-----------------------------------------------------------------------
    // 条件リストの表現
    // ・ or 条件は前の要素のフラグなので、最後の要素の OR は false にする
    //-----------------------------------------------------------------------
    public class TesEspCondList : List<TesEspCondItem>
    {
        //-------------------------------------------------------------------
        // 変数群
        //-------------------------------------------------------------------
        protected bool m_normalized = false;

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEspCondList()
            : base()
        {
        }

        // コピーコンストラクタ
        public TesEspCondList(TesEspCondList src)
            : base()
        {
            // Each item is rebuilt through TesEspCondItem's copy constructor, so Normalize on the
            // copy clears OR on the copy's last item, not the source's. m_normalized is not copied
            // and starts false.
            foreach (TesEspCondItem item in src)
            {
                Add(new TesEspCondItem(item));
            }
        }

        //-------------------------------------------------------------------
        // Normalize
        //-------------------------------------------------------------------
        void Normalize()
        {
            // After the first call this returns at once. Items added or reordered later are not
            // re-checked, so finish building the list before calling GetString. An empty list is
            // still marked normalized.
            if (m_normalized)
                return;

            // 最後の or をクリアしておく
            if (Count > 0)
                this.Last().OR = false;

            m_normalized = true;
        }

        //-------------------------------------------------------------------
        // 文字列取得
        //-------------------------------------------------------------------
        public string GetString(string lineSeparator)
        {
            // Runs first so that the final item can never end with " or" and leave a bracket open.
            Normalize();

            StringBuilder sb = new StringBuilder();
            // constOrBracket is true when the previous item had OR set, which means the current
            // item is inside an open bracket. Example with separator "\n" and items A(OR), B(OR),
            // C, D: the result is "( A or\n  B or\n  C )\nD".
            bool constOrBracket = false;
            foreach (TesEspCondItem item in this)
            {
                if (sb.Length > 0)
                    sb.Append(lineSeparator);

                // Outside a bracket, an item opens one only if it ORs with the next. Inside, it is
                // indented by two spaces to line up with the text after "( ".
                if (!constOrBracket)
                {
                    if (item.OR)
                        sb.Append("( ");
                }
                else
                    sb.Append("  ");
                sb.Append(item.GetString());
                
                if (item.OR)
                    sb.Append(" or");
                else
                {
                    // The bracket closes on the first non-OR item after an OR run. This is why the
                    // last item's OR must be false, or the output would end with an unclosed
                    // bracket.
                    if (constOrBracket)
                        sb.Append(" )");
                }
                constOrBracket = item.OR;
            }

            return sb.ToString();
        }
    }

    //-----------------------------------------------------------------------
    // 条件の表現
    //-----------------------------------------------------------------------
    public class TesEspCondItem
    {
        //-------------------------------------------------------------------
        // プロパティ
        //-------------------------------------------------------------------
        public string Func { get; set; }                // 関数
        public bool Negative { get; set; }              // Subject を否定
        public string Subject { get; set; }             // 対象
        public bool OR { get; set; }                    // OR
        /// <summary>
        /// Null means no comparison. GetString then prints "not " for Negative and shows no
        /// operator.
        /// </summary>
        public TesEsp_CTDA_Operator Operator { get; set; }
        public List<TesEspCondParam> Params { get; set; }       // パラメータ配列

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEspCondItem()
        {
            // Starting Func at "" and Params empty makes GetString on a fresh item return ""
            // without touching null.
            Func = "";
            Params = new List<TesEspCondParam>();
        }

        /// <summary>
        /// Chains to the parameterless constructor so Params exists. Parameters are then added
        /// through Params.
        /// </summary>
        public TesEspCondItem(string func, bool neg = false, string subject = null, bool orCondition = false, TesEsp_CTDA_Operator ope = null)
            : this()
        {
            Func = func;
            Negative = neg;
            Subject = subject;
            OR = orCondition;
            Operator = ope;
        }

        // コピーコンストラクタ
        public TesEspCondItem(TesEspCondItem src)
        {
            // The scalar fields are assigned directly. Each parameter is rebuilt through
            // TesEspCondParam's copy constructor, so the new item has its own list and parameter
            // objects.
            Func = src.Func;
            Negative = src.Negative;
            Subject = src.Subject;
            OR = src.OR;
            Operator = src.Operator;
            Params = new List<TesEspCondParam>();
            foreach (TesEspCondParam param in src.Params)
            {
                Params.Add(new TesEspCondParam(param));
            }
        }

        //-------------------------------------------------------------------
        // GetString
        // ・fallout4edit を参考に書いたので、コメントにある参照した部分はそちらを参照
        //-------------------------------------------------------------------
        public string GetString()
        {
            StringBuilder sb = new StringBuilder();
            // A null or empty Func gives "" whatever the other fields hold.
            if (!String.IsNullOrEmpty(Func))
            {
                // 関数
                if (Operator == null)
                {
                    // Negative is printed only when there is no operator. With an operator set,
                    // the flag does not show in the text.
                    if (Negative)
                        sb.Append("not ");
                }

                // A subject goes before the function with one space between them. For example,
                // Subject "Player" and Func "GetDead" give "Player GetDead".
                if (!String.IsNullOrEmpty(Subject))
                {
                    sb.Append(Subject);
                    sb.Append(' ');
                }

                sb.Append(Func);

                // With no parameters nothing follows Func, not even the colon.
                if (Params.Count > 0)
                {
                    // fomod.BuildConditionString を参照
                    int start = 0;
                    // The operator and the first parameter are built apart from sb because they
                    // are printed after all the other parameters.
                    StringBuilder opeTail = new StringBuilder();
                    if (Operator != null)
                    {
                        // 演算子が割り込んできた

                        opeTail.Append(' ');                    // 演算子の前後にスペース
                        opeTail.Append(Operator.ToString());    // 演算子
                        opeTail.Append(' ');                    // 演算子の前後にスペース
                                                                // 最初の値をこっちに
                        AppendParamStr(opeTail, Params.First());

                        // Makes the loop below skip the parameter already placed in opeTail.
                        start = 1;
                    }

                    // 最初の値は先に処理されているので飛ばす
                    bool first = true;
                    // Example: Func "F", an operator, and keyword parameters A then B give "F: B"
                    // followed by " <operator> A". With an operator and only one parameter the
                    // loop adds nothing, leaving "F: " plus the tail.
                    sb.Append(": ");
                    foreach (TesEspCondParam param in Params.Skip(start))
                    {
                        // 最初の値以外の前にはデリミタをつける
                        if (first)
                            first = false;
                        else
                            sb.Append(", ");

                        AppendParamStr(sb, param);
                    }

                    // 演算子がはさまっていれば終端で追加
                    if (opeTail.Length > 0)
                        sb.Append(opeTail);
                }
            }

            return sb.ToString();
        }

        //-------------------------------------------------------------------
        // AppendParamStr
        static void AppendParamStr(StringBuilder sb, TesEspCondParam param)
        {
            // とりあえずデフォルトのレコード名と同じ形式
            // ":"レコードフィールド形式は編集で大幅に変える必要があるのでやめておく
            switch (param.Type)
            {
            // A keyword parameter prints its Keyword text unchanged.
            case TesEspCondParamType.Keyword:
                sb.Append(param.Keyword.ToString());
                break;
            case TesEspCondParamType.String:
                // Any non-null StrValue is quoted, so "" shows as two quote marks. Only a null
                // StrValue falls back to Edid.
                if (param.StrValue != null)
                {
                    sb.Append('"');
                    sb.Append(param.StrValue);
                    sb.Append('"');
                }
                else if (!String.IsNullOrEmpty(param.Edid))
                {
                    sb.Append(param.Edid);
                }
                // Both this branch and the default branch end with a bracketed reference. For
                // example, Edid "Foo", RecType "NPC_" and RawFormId 0x14 give "Foo
                // [NPC_:00000014]". An empty RecType drops the "NPC_:" part.
                sb.Append(' ');
                sb.Append('[');
                if (!String.IsNullOrEmpty(param.RecType))
                {
                    sb.Append(param.RecType);
                    sb.Append(':');
                }
                // X8 prints eight upper-case hex digits. A negative int shows its two's-complement
                // bits, so -1 prints as "FFFFFFFF".
                sb.Append(param.RawFormId.ToString("X8"));
                sb.Append(']');
                break;
            case TesEspCondParamType.Float:
                // float.ToString() without arguments formats with the current culture's number
                // settings.
                sb.Append(param.FloatValue.ToString());
                break;
            default:
                // Every other type, Object and Reference among them, prints Edid when present and
                // then the bracketed record type and raw FormID.
                if (!String.IsNullOrEmpty(param.Edid))
                {
                    sb.Append(param.Edid);
                }
                sb.Append(' ');
                sb.Append('[');
                if (!String.IsNullOrEmpty(param.RecType))
                {
                    sb.Append(param.RecType);
                    sb.Append(':');
                }
                sb.Append(param.RawFormId.ToString("X8"));
                sb.Append(']');
                break;
            }
        }
    }


    //-----------------------------------------------------------------------
    // 条件のパラメータ
    //-----------------------------------------------------------------------
    public class TesEspCondParam
    {
        //-------------------------------------------------------------------
        // プロパティ
        //-------------------------------------------------------------------
        public TesEspCondParamType Type { get; set; }       // タイプ
        public string Keyword { get; set; }                 // キーワード
        public string RecType { get; set; }                 // 対象レコードタイプ
        public string StrValue { get; set; }                // 文字列
        public int NormalizedFormId { get; set; }           // 標準化した FormID
        public int RawFormId { get; set; }                  // 標準化する前の FormID
        public string FormIdOwner { get; set; }             // 標準化する前の FormID の帰属ESP
        public string Edid { get; set; }                    // 編集ID
        public float FloatValue { get; set; }               // 数値

        //-------------------------------------------------------------------
        // コンストラクタ
        //-------------------------------------------------------------------
        public TesEspCondParam()
        {
            // Text fields start at "", except StrValue. The typed constructors below do not chain
            // to this one.
            Keyword = "";
            RecType = "";
            StrValue = null;        // 空の文字列を使う場合もあるので、クリアはnullで
            Edid = "";
            FormIdOwner = "";
        }

        // コピーコンストラクタ
        public TesEspCondParam(TesEspCondParam src)
        {
            // Copies field by field. A parameter built by a typed constructor may carry null
            // Keyword, RecType, Edid or FormIdOwner, and those nulls carry over.
            Type = src.Type;
            Keyword = src.Keyword;
            RecType = src.RecType;
            StrValue = src.StrValue;
            FloatValue = src.FloatValue;
            NormalizedFormId = src.NormalizedFormId;
            RawFormId = src.RawFormId;
            FormIdOwner = src.FormIdOwner;
            Edid = src.Edid;
        }

        /// <summary>
        /// Accepts only Keyword or String. Any other type throws ArgumentOutOfRangeException naming
        /// "type". Fields the chosen setter does not set stay null or zero.
        /// </summary>
        public TesEspCondParam(TesEspCondParamType type, string str)
        {
            if (type == TesEspCondParamType.Keyword)
            {
                SetKeyword(str);
            }
            else if (type == TesEspCondParamType.String)
            {
                SetString(str);
            }
            else
            {
                throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Only Float is accepted, and any other type throws.
        /// </summary>
        public TesEspCondParam(TesEspCondParamType type, float fValue)
        {
            if (type == TesEspCondParamType.Float)
            {
                SetFloat(fValue);
            }
            else
            {
                throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Builds a String parameter from the Text of the TesIdString, through the type-checked
        /// constructor above.
        /// </summary>
        public TesEspCondParam(TesIdString text)
            : this(TesEspCondParamType.String, text.Text)
        {
        }

        public TesEspCondParam(float fValue)
            : this(TesEspCondParamType.Float, fValue)
        {
        }

        /// <summary>
        /// Object and Reference both need the reader to get the normalized FormID and its owner.
        /// Other types throw.
        /// </summary>
        public TesEspCondParam(TesEspCondParamType type, TesEspStrReader espReader, int formId)
        {
            if (type == TesEspCondParamType.Object)
            {
                SetObject(espReader, formId);
            }
            else if (type == TesEspCondParamType.Reference)
            {
                SetReference(espReader, formId);
            }
            else
            {
                throw new ArgumentOutOfRangeException("type");
            }
        }

        //-------------------------------------------------------------------
        // SetKeyword
        //-------------------------------------------------------------------
        public void SetKeyword(string kwd)
        {
            // Only Type and Keyword change. Fields left from an earlier value stay as they were.
            Type = TesEspCondParamType.Keyword;
            Keyword = kwd;
        }

        //-------------------------------------------------------------------
        // SetString
        //-------------------------------------------------------------------
        public void SetString(string strValue)
        {
            // Only Type and StrValue change. RawFormId, RecType and Edid keep any earlier values,
            // and AppendParamStr still prints them in its bracket.
            Type = TesEspCondParamType.String;
            StrValue = strValue;
        }

        //-------------------------------------------------------------------
        // SetFloat
        //-------------------------------------------------------------------
        void SetFloat(float fValue)
        {
            Type = TesEspCondParamType.Float;
            FloatValue = fValue;
        }

        //-------------------------------------------------------------------
        // SetObject
        // ・espReader から normalizedFormId, formIdOwner を取得する
        //-------------------------------------------------------------------
        void SetObject(TesEspStrReader espReader, int formId)
        {
            // RawFormId keeps the FormID as given. NormalizedFormId comes from NormalizeFormId's
            // return value and FormIdOwner from its out parameter.
            Type = TesEspCondParamType.Object;
            RawFormId = formId;
            string owner;
            NormalizedFormId = espReader.NormalizeFormId(formId, out owner);
            FormIdOwner = owner;
        }

        //-------------------------------------------------------------------
        // SetReference
        // ・espReader から normalizedFormId, formIdOwner を取得する
        //-------------------------------------------------------------------
        void SetReference(TesEspStrReader espReader, int formId)
        {
            // The same steps as SetObject. Only the recorded Type differs.
            Type = TesEspCondParamType.Reference;
            RawFormId = formId;
            string owner;
            NormalizedFormId = espReader.NormalizeFormId(formId, out owner);
            FormIdOwner = owner;
        }
    }

    //-----------------------------------------------------------------------
    // TesEspStrReaderAddStrEventArgs
    //-----------------------------------------------------------------------
    public class TesEspStrReaderAddStrEventArgs : EventArgs
    {
        // properties
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public int ParentTopicId { get; set; }      // infoレコードの時だけ有効な値が入ってくる。infoを拾ってくるquestのFormId。
        public TesIdString Text { get; private set; }
        public string CodePage { get; private set; }

        // 外部から設定する項目
        public bool Continue { get; set; }          // eventをそのまま続けるか
        public bool Resolved { get; set; }          // インラインかどうか

        // constructor
        public TesEspStrReaderAddStrEventArgs(int formId, string edid, string recType, string fldType, int fldSeq, TesIdString text, string codePage, bool resolved)
        {
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            Text = text;
            CodePage = codePage;

            // Continue starts true, so a handler that leaves it alone lets the event go on.
            Continue = true;
            // Built after RecType and FldType are assigned because it reads those properties.
            // Moving it earlier would pass nulls to TesEspHeader.RecFld. ParentTopicId is not set
            // here and stays 0 until a caller sets it.
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
            Resolved = resolved;
        }
    };

    //-----------------------------------------------------------------------
    // TesEspStrReaderAddPropStrEventArgs
    //-----------------------------------------------------------------------
    public class TesEspStrReaderAddPropStrEventArgs : EventArgs
    {
        // properties
        public int FormId { get; private set; }
        public string EDID { get; private set; }
        public string RecType { get; private set; }
        public string FldType { get; private set; }
        public string RecFldType { get; private set; }
        public int FldSeq { get; private set; }
        public string ScriptName { get; private set; }
        public int ScriptStatus { get; private set; }
        public int ScriptNum { get; private set; }
        public string PropName { get; private set; }
        public int PropNum { get; private set; }
        public int ArrayNum { get; private set; }
        public TesIdString Text { get; private set; }
        public string CodePage { get; private set; }

        // 外部から設定する項目
        public bool Continue { get; set; }  // eventをそのまま続けるか

        // constructor
        public TesEspStrReaderAddPropStrEventArgs(int formId, string edid, string recType, string fldType, int fldSeq, string scriptName, int scriptStatus, int scriptNum, string propName, int propNum, int arrayNum, TesIdString text, string codePage)
        {
            // The script name, status, index, property name and index, and array index are stored
            // as passed. Nothing here checks them.
            FormId = formId;
            EDID = edid;
            RecType = recType;
            FldType = fldType;
            FldSeq = fldSeq;
            ScriptName = scriptName;
            ScriptStatus = scriptStatus;
            ScriptNum = scriptNum;
            PropName = propName;
            PropNum = propNum;
            ArrayNum = arrayNum;
            Text = text;
            CodePage = codePage;

            Continue = true;
            // As in the other event-args class, this must follow the RecType and FldType
            // assignments that it reads.
            RecFldType = TesEspHeader.RecFld(RecType, FldType);
        }
    };
}
