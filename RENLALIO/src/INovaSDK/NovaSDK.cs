/*
 * Declares byte- and int-backed enums for a camera SDK: resolution mode, guide direction, frame
 * speed, sensor id and pixel data width.
 */
namespace INovaSDK
{
    public enum ENUM_RESOLUTION : byte
    {
        RESOLUTION_FULL,
        RESOLUTION_ROI,
        RESOLUTION_BIN
    }
    public enum ENUM_DIRECTION : byte
    {
        /// <summary>
        /// Values are explicit and out of order, so reordering members leaves each code unchanged.
        /// </summary>
        DIRECTION_NONE = 15,
        DIRECTION_NORTH = 13,
        DIRECTION_SOUTH = 11,
        DIRECTION_EAST = 14,
        DIRECTION_WEST = 7,
        DIRECTION_NORTHEAST = 12,
        DIRECTION_NORTHWEST = 5,
        DIRECTION_SOUTHEAST = 10,
        DIRECTION_SOUTHWEST = 3
    }
    public enum ENUM_FRAME_SPEED : byte
    {
        FRAME_SPEED_LOW,
        FRAME_SPEED_NORMAL,
        FRAME_SPEED_HIGH,
        /// <summary>
        /// TEST jumps to 5, leaving 3 and 4 unnamed.
        /// </summary>
        FRAME_SPEED_TEST = 5
    }

    public enum ENUM_SENDOR_ID
    {
        NONE = -1,
        SENSOR_ID_ICX618AL,
        SENSOR_ID_ICX098BQ,
        SENSOR_ID_ICX204AK,
        SENSOR_ID_ICX445AL,
        SENSOR_ID_ICX445AQ,
        SENSOR_ID_ICX098BLE,
        SENSOR_ID_ICX204AL,
        SENSOR_ID_ICX205AK,
        SENSOR_ID_ICX205AL,
        SENSOR_ID_ICX674ALA,
        SENSOR_ID_ICX265ALA,
        SENSOR_ID_MT9M001,
        SENSOR_ID_MT9M034,
        SENSOR_ID_MT9M034M,
        /// <summary>
        /// Implicit numbering runs ICX618AL = 0 through MT9M034M = 13; IMX185 is set to 16, so 14
        /// and 15 have no name.
        /// </summary>
        SENSOR_ID_IMX185 = 16
    }

    public enum ENUM_DATA_WIDTH       //enum of pixel resolution
    {
        DATA_WIDTH_8,            //8-bit
        DATA_WIDTH_10,            //10-bit
        DATA_WIDTH_12
    }
}
