namespace LidarWare.Tools
{
    public static class ByteArrayExtensions
    {
        /// <summary>
        /// Reads 4 bytes a value, little-endian; trailing bytes short of a whole value are ignored.
        /// </summary>
        public static int[] ToInt32Array(this byte[] bytes)
        {
            var values = new int[bytes.Length / 4];
            for (var i = 0; i < values.Length; i++)
                values[i] = bytes[4 * i] | bytes[4 * i + 1] << 8 | bytes[4 * i + 2] << 16 | bytes[4 * i + 3] << 24;
            return values;
        }
    }
}
