/*
 * Carries only a writable Continue flag for header processing, and the flag starts true.
 */
using System;

namespace AlbeTix.Tes
{
    public class TesEspStrReaderHeaderEventArgs : EventArgs
    {
        public bool Continue { get; set; }
        public TesEspStrReaderHeaderEventArgs()
        {
			Continue = true;
        }
    }
}
