/*
 * Problem kinds as distinct single-bit values, so several combine into one value with bitwise OR;
 * None, zero, sets no bit.
 */
using AlbeTix.Tes;

namespace LazyVoiceFinder
{
    public enum CheckState
    {
        None = 0,
        BadFileName = 1 << 0,
        BadFilePath = 1 << 1,
        MultipleFormId = 1 << 2,
        Overridden = 1 << 3,
        NoDialogue = 1 << 4,
        NotLocalized = 1 << 5,
        NoText = 1 << 6,
        NoStrFile = 1 << 7,
        NoVoiceFile = 1 << 8,
        MasterRecRef = 1 << 9,
    }
}
