/*
 * Hands the plugin path and its code page to handlers when a string table is prepared. Continue
 * starts true and is the only writable member.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderPrepareStrTableEventArgs : EventArgs
    {
        public string EspPath { get; private set; }
        public string CodePage { get; private set; }
        public bool Continue { get; set; }
        public TesEspStrReaderPrepareStrTableEventArgs(string path, string cp)
        {
            EspPath = path;
            CodePage = cp;
			Continue = true;
        }
    }
}
