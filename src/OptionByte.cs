/*
 * Three static integers shared by all callers: an address, a value and a length.
 */
namespace IOFlasher
{
    public class OptionByte
    {
        public static int OPT_Address;
        public static int OPT_Byte;
        public static int OPT_Byte_Length;
    }
}
