/*
 * Carries a request to turn string id Id into text. Text starts null and Resolved holds the value
 * the caller passed in; a handler can set both. Continue starts true.
 */
using System;

namespace AlbeTix.Tes
{

    public class TesEspStrReaderResolveStringEventArgs : EventArgs
    {

        public bool Resolved { get; set; }
        public int Id { get; private set; }
        public TesIdString Text { get; set; }
        public bool Continue { get; set; }
        public TesEspStrReaderResolveStringEventArgs(bool resolved, int id)
        {
            Resolved = resolved;
            Id = id;
            Text = null;
            Continue = true;
        }
    }

}
