/*
 * Defines the numeric result codes and the memory part identifiers. Status gives zero for success
 * and a negative number for each failure. PartType numbers its parts implicitly from zero, in the
 * order they are declared.
 */
namespace CyleRex
{
    public enum Status
    {
        /// <summary>
        /// Failure codes run without gaps from -38 up to -1, so any value from -38 to -1 maps to a
        /// named member.
        /// </summary>
        Status_AARD_I2C_NO_DATA_TRANSFERRED = -38,
        Status_AARD_UNABLE_TO_LOAD_LIBRARY = -37,
        Status_AARD_UNABLE_TO_LOAD_DRIVER = -36,
        Status_AARD_UNABLE_TO_LOAD_FUNCTION = -35,
        Status_AARD_INCOMPATIBLE_LIBRARY = -34,
        Status_AARD_INCOMPATIBLE_DEVICE = -33,
        Status_AARD_COMMUNICATION_ERROR = -32,
        Status_AARD_UNABLE_TO_OPEN = -31,
        Status_AARD_UNABLE_TO_CLOSE = -30,
        Status_AARD_INVALID_HANDLE = -29,
        Status_AARD_CONFIG_ERROR = -28,
        Status_AARD_I2C_BUS_ERROR = -27,
        Status_AARD_I2C_SLA_ACK = -26,
        Status_AARD_I2C_SLA_NACK = -25,
        Status_AARD_I2C_DATA_NACK = -24,
        Status_AARD_I2C_ARB_LOST = -23,
        Status_AARD_I2C_BUS_LOCKED = -22,
        Status_AARD_I2C_LAST_DATA_ACK = -21,
        /// <summary>
        /// Status_NOT_SUPPORTED at -20 separates the AARD-prefixed codes (-21 to -38) from the
        /// general, HID and SPI codes above it.
        /// </summary>
        Status_NOT_SUPPORTED = -20,
        Status_SPI_TIMEOUT = -19,
        Status_HID_TIMEOUT = -18,
        Status_HID_GET_FEATURE_FAIL = -17,
        Status_HID_SET_FEATURE_FAIL = -16,
        Status_HID_CLOSE_FAIL = -15,
        Status_HID_OPEN_FAIL = -14,
        Status_BAD_CHIP_REVISION = -13,
        Status_BAD_CHIP_TYPE = -12,
        Status_INVALID_RESULT = -11,
        Status_NEXT_DEVICE_NOT_FOUND = -10,
        Status_ERROR_MEMVERIFY_FAIL = -9,
        Status_DEVICE_NOT_FOUND = -8,
        Status_ERROR_DATA_IO = -7,
        Status_BAD_CHIP_ID = -6,
        Status_SPI_ASSERT = -5,
        Status_ARGUMENT_ERROR = -4,
        Status_INVALID_HANDLE = -3,
        Status_UNIMPLEMENTED = -2,
        Status_FAILURE = -1,
        /// <summary>
        /// Status_SUCCESS is the only non-negative member, so testing for a value below zero
        /// catches every failure code.
        /// </summary>
        Status_SUCCESS = 0
    };

    public enum PartType
    {
        /// <summary>
        /// part_uselast takes the value 0, and every later member takes the previous value plus
        /// one. Inserting or reordering a part therefore renumbers every member that follows it.
        /// </summary>
        part_uselast,
        part_24C11,
        part_24C01A,
        part_24C02,
        part_24C04,
        part_24C08A,
        part_24C16A,
        part_24C164,
        part_24C32A,
        part_24C64A,
        part_24C128,
        part_24AA128,
        part_24C128B,
        part_24C256,
        part_24C256B,
        part_24AA515,
        part_24C512,
        part_24AA512,
        part_24FC512,
        part_24LC512,
        part_24C512B,
        part_24C1024,
        part_25010A,
        part_25020A,
        part_25040A,
        part_25080A,
        part_25160A,
        part_25320A,
        part_25640A,
        part_25128A,
        part_25256A,
        part_25512,
        part_25F512,
        part_25P05,
        part_25LV512,
        part_SST25VF512A,
        part_45PE10,
        part_25LV010,
        part_25LV1006,
        part_25LV020,
        part_25LV2006,
        part_25LV040,
        /// <summary>
        /// part_count comes out as 42, which equals the number of members declared before it,
        /// including part_uselast.
        /// </summary>
        part_count
    };
}
