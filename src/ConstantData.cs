/*
 * Holds one fixed, space-padded device title string for shared use.
 */
namespace IOFlasher
{
    public class ConstantData
    {
        public static string IO_Flasher_Pro_Plus_Stm32 = "IO-Flasher Pro+ -STM32    ";
    }
}
