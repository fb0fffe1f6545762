/*
 * Declares the page order, the update state sequence and the firmware file kinds as implicitly
 * numbered enums.
 */
namespace CyleRex
{
    public enum PageIndex
    {
        FormGuide,
        FormUpdateFW,
        FormCongratulation,
        Close
    }

    public enum eState : int
    {
        STATE_NULL = 0,
        STATE_CHECKFW,   
        STATE_UPDATEING,
        STATE_DEVRESET,
        STATE_VERIFY,
        STATE_FAILED,
        STATE_STM32UPDATING,
        STATE_STM32ENDUPDATE,
        STATE_STM32FAILED,
        /// <summary>
        /// NUM_STATES is 9, one past STATE_STM32FAILED (8).
        /// </summary>
        NUM_STATES
    };

    public enum FWFileType
    {
        PTC,
        SFS,
        BIN
    }
}
