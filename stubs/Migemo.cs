// Stand-in for KaoriYa.Migemo.Migemo, the C# binding of the C/Migemo library (outside code, not
// on NuGet), written from its callers (AlbeTix.Misc.BxMigemo) only. It calls the native library
// through P/Invoke; App.config maps "migemo.dll" to Debian's libmigemo.so.1. The dictionaries are
// cp932, so queries, operators and results cross as cp932 bytes.
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace KaoriYa.Migemo
{
    public class Migemo
    {
        public enum DictionaryId
        {
            Invalid = 0,
            Migemo = 1,
            RomaToHira = 2,
            HiraToKata = 3,
            HanToZen = 4,
            ZenToHan = 5
        }

        private enum OperatorIndex
        {
            Or = 0,
            NestIn = 1,
            NestOut = 2,
            SelectIn = 3,
            SelectOut = 4,
            NewLine = 5
        }

        private delegate int CharToIntProc(IntPtr input, IntPtr output);
        private delegate int IntToCharProc(uint input, IntPtr output);

        [DllImport("migemo.dll")]
        private static extern IntPtr migemo_open(string dict);
        [DllImport("migemo.dll")]
        private static extern void migemo_close(IntPtr obj);
        [DllImport("migemo.dll")]
        private static extern IntPtr migemo_query(IntPtr obj, byte[] query);
        [DllImport("migemo.dll")]
        private static extern void migemo_release(IntPtr obj, IntPtr str);
        [DllImport("migemo.dll")]
        private static extern int migemo_set_operator(IntPtr obj, int index, byte[] op);
        [DllImport("migemo.dll")]
        private static extern IntPtr migemo_get_operator(IntPtr obj, int index);
        [DllImport("migemo.dll")]
        private static extern void migemo_setproc_char2int(IntPtr obj, CharToIntProc proc);
        [DllImport("migemo.dll")]
        private static extern void migemo_setproc_int2char(IntPtr obj, IntToCharProc proc);
        [DllImport("migemo.dll")]
        private static extern int migemo_load(IntPtr obj, int dictId, string dictFile);
        [DllImport("migemo.dll")]
        private static extern int migemo_is_enable(IntPtr obj);

        private static readonly Encoding s_encoding = Encoding.GetEncoding(932);

        private IntPtr m_migemo;
        // The library keeps only the function pointers, so the delegates are held here.
        private CharToIntProc m_charToInt;
        private IntToCharProc m_intToChar;

        public Migemo()
        {
            m_migemo = migemo_open(null);
        }

        ~Migemo()
        {
            if (m_migemo != IntPtr.Zero)
            {
                migemo_close(m_migemo);
            }
        }

        public bool LoadDictionary(DictionaryId id, string dictFile)
        {
            return migemo_load(m_migemo, (int)id, dictFile) != (int)DictionaryId.Invalid;
        }

        public bool IsEnable()
        {
            return migemo_is_enable(m_migemo) != 0;
        }

        public string OperatorOr
        {
            get { return GetOperator(OperatorIndex.Or); }
            set { SetOperator(OperatorIndex.Or, value); }
        }

        public string OperatorNestIn
        {
            get { return GetOperator(OperatorIndex.NestIn); }
            set { SetOperator(OperatorIndex.NestIn, value); }
        }

        public string OperatorNestOut
        {
            get { return GetOperator(OperatorIndex.NestOut); }
            set { SetOperator(OperatorIndex.NestOut, value); }
        }

        public string OperatorSelectIn
        {
            get { return GetOperator(OperatorIndex.SelectIn); }
            set { SetOperator(OperatorIndex.SelectIn, value); }
        }

        public string OperatorSelectOut
        {
            get { return GetOperator(OperatorIndex.SelectOut); }
            set { SetOperator(OperatorIndex.SelectOut, value); }
        }

        public string OperatorNewLine
        {
            get { return GetOperator(OperatorIndex.NewLine); }
            set { SetOperator(OperatorIndex.NewLine, value); }
        }

        /// <summary>
        /// Sets the character procs for the cp932 dictionaries: a lead byte and its trail byte form
        /// one character. For single bytes int2char returns 0, so the library writes them itself
        /// (escaping regex metacharacters).
        /// </summary>
        public void SetDefaultProc()
        {
            m_charToInt = (input, output) =>
            {
                byte b0 = Marshal.ReadByte(input, 0);
                if ((b0 >= 0x81 && b0 <= 0x9F) || (b0 >= 0xE0 && b0 <= 0xFC))
                {
                    byte b1 = Marshal.ReadByte(input, 1);
                    if (b1 >= 0x40 && b1 <= 0xFC && b1 != 0x7F)
                    {
                        if (output != IntPtr.Zero)
                        {
                            Marshal.WriteInt32(output, (b0 << 8) | b1);
                        }
                        return 2;
                    }
                }
                if (output != IntPtr.Zero)
                {
                    Marshal.WriteInt32(output, b0);
                }
                return 1;
            };
            m_intToChar = (input, output) =>
            {
                if (input < 0x100)
                {
                    return 0;
                }
                if (output != IntPtr.Zero)
                {
                    Marshal.WriteByte(output, 0, (byte)(input >> 8));
                    Marshal.WriteByte(output, 1, (byte)input);
                }
                return 2;
            };
            migemo_setproc_char2int(m_migemo, m_charToInt);
            migemo_setproc_int2char(m_migemo, m_intToChar);
        }

        public string Query(string query)
        {
            IntPtr result = migemo_query(m_migemo, ToBytes(query));
            try
            {
                return FromPtr(result);
            }
            finally
            {
                migemo_release(m_migemo, result);
            }
        }

        private string GetOperator(OperatorIndex index)
        {
            return FromPtr(migemo_get_operator(m_migemo, (int)index));
        }

        private void SetOperator(OperatorIndex index, string op)
        {
            migemo_set_operator(m_migemo, (int)index, ToBytes(op));
        }

        private static byte[] ToBytes(string text)
        {
            return s_encoding.GetBytes(text + "\0");
        }

        private static string FromPtr(IntPtr ptr)
        {
            int length = 0;
            while (Marshal.ReadByte(ptr, length) != 0)
            {
                length++;
            }
            byte[] bytes = new byte[length];
            Marshal.Copy(ptr, bytes, 0, length);
            return s_encoding.GetString(bytes);
        }
    }
}
