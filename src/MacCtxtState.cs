/*
 * Lists context states as consecutive values 0 to 13, written in binary.
 */
namespace CyleRex
{
    public enum MacCtxtState
    {
        MacCtxtState_Invalid = 0b00000000,
        MacCtxtState_Active = 0b00000001,
        /// <summary>
        /// The values are plain numbers, not bit flags. For example, Search (0b11) is not Active
        /// combined with Pair, so compare states for equality instead of masking bits.
        /// </summary>
        MacCtxtState_Pair = 0b00000010,
        MacCtxtState_Search = 0b00000011,
        MacCtxtState_Standby = 0b00000100,
        MacCtxtState_ReSync = 0b00000101,
        MacCtxtState_IScan = 0b00000110,
        MacCtxtState_TestMode = 0b00000111,
        MacCtxtState_PairCancel = 0b00001000,
        MacCtxtState_ActiveSearch = 0b00001001,
        MacCtxtState_Reserved = 0b00001010,
        MacCtxtState_ActivePair = 0b00001011,
        MacCtxtState_SearchViaSynchro  = 0b00001100,
        MacCtxtState_PairViaSynchro = 0b00001101,
    }
}
