/*
 * Reads big-endian integers and floating-point numbers out of a byte array, whatever the host's
 * byte order. On a little-endian host, each method copies the 2, 4 or 8 bytes it needs in reverse
 * order through ReverseBytes and decodes that copy at index 0. On a big-endian host, it hands the
 * original array and index straight to BitConverter.
 */
using System;

namespace Evrefen.IDeviceLib
{
    internal class BigEndianBitConverter
    {
        /// <summary>
        /// Writes inArray[offset] to outArray[count-1] and works backwards, so bytes 01 02 at
        /// offset 0 come out as 02 01. An offset + count past the end of inArray throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static byte[] ReverseBytes(byte[] inArray, int offset, int count)
        {
            var i = count;
            var outArray = new byte[count];
            for (var counter = offset; counter < offset + count; counter++)
            {
                outArray[--i] = inArray[counter];
            }

            return outArray;
        }

        public static short ToInt16(byte[] value, int startIndex)
        {
            // Example: bytes 0x01 0x02 at startIndex are reversed to 0x02 0x01, which a
            // little-endian ToInt16 decodes as 0x0102 = 258.
            return BitConverter.IsLittleEndian ? BitConverter.ToInt16(ReverseBytes(value, startIndex, 2), 0) : BitConverter.ToInt16(value, startIndex);
        }

        public static ushort ToUInt16(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToUInt16(ReverseBytes(value, startIndex, 2), 0) : BitConverter.ToUInt16(value, startIndex);
        }

        public static int ToInt32(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToInt32(ReverseBytes(value, startIndex, 4), 0) : BitConverter.ToInt32(value, startIndex);
        }

        public static uint ToUInt32(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToUInt32(ReverseBytes(value, startIndex, 4), 0) : BitConverter.ToUInt32(value, startIndex);
        }

        public static long ToInt64(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToInt64(ReverseBytes(value, startIndex, 8), 0) : BitConverter.ToInt64(value, startIndex);
        }

        public static float ToFloat32(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToSingle(ReverseBytes(value, startIndex, 4), 0) : BitConverter.ToSingle(value, startIndex);
        }

        public static double ToFloat64(byte[] value, int startIndex)
        {
            return BitConverter.IsLittleEndian ? BitConverter.ToDouble(ReverseBytes(value, startIndex, 8), 0) : BitConverter.ToDouble(value, startIndex);
        }
    }
}
