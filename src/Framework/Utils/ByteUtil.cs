/*
 * Converts ints and shorts to and from byte arrays in big-endian order, most significant byte
 * first, so 0x01020304 becomes {1, 2, 3, 4}.
 */
namespace Framework.Utils
{
    public class ByteUtil
    {
        //将int转为高字节在前，低字节在后的byte数组
        public static byte[] IntToBytes(int x)
        {
            byte[] b = new byte[4];
            // Casting to byte keeps only the low eight bits of each shift, so negative values are
            // written as their two's-complement bytes.
            b[0] = (byte) (x >> 24);
            b[1] = (byte) (x >> 16);
            b[2] = (byte) (x >> 8);
            b[3] = (byte) (x >> 0);
            return b;
        }

        //将short转为高字节在前，低字节在后的byte数组
        public static byte[] ShortToBytes(short s)
        {
            byte[] b = new byte[2];
            b[0] = (byte) (s >> 8);
            b[1] = (byte) (s & 0xff);
            return b;
        }

        //将高字节在前，低字节在后的byte数组转为int
        public static int BytesToInt(byte[] bytes, int index = 0)
        {
            // Reads bytes index through index + 3, so the array must hold at least index + 4 bytes
            // or indexing throws.
            return (bytes[index] & 0xFF) << 24 | (bytes[index + 1] & 0xFF) << 16 |
                   (bytes[index + 2] & 0xFF) << 8 | (bytes[index + 3] & 0xFF) << 0;
        }

        public static short BytesToShort(byte[] bytes, int index = 0)
        {
            // The 16 combined bits are cast back to short, so bytes 0xFF, 0xFE read as −2.
            return (short) ((bytes[index] & 0xFF) << 8 | (bytes[index + 1] & 0xFF) << 0);
        }
    }
}
