namespace IOFlasher
{
    public static class Util
    {
        /// <summary>
        /// Byte count for the status line: plain bytes below 1 KB, else KB or MB with one decimal.
        /// </summary>
        public static string GetDisplayBytes(long size)
        {
            if (size < 1024)
                return size + " Bytes";
            if (size < 1024 * 1024)
                return (size / 1024.0).ToString("0.#") + " KB";
            return (size / (1024.0 * 1024.0)).ToString("0.#") + " MB";
        }
    }
}
