/*
 * Groups a static timer, progress bar, button-pressed flag and retry count with a per-instance
 * timeout flag and the DB9 object handed to the constructor.
 */
using System.Threading;
using System.Windows.Controls;

namespace IOFlasher
{
    public class IOFlasher_Timer
    {
        private DB9 db9;

        public static Timer iTmr = null;
        public static ProgressBar pb;
        public static bool Prog_Btn_Pressed = false;
        public bool timeout = false;

        public IOFlasher_Timer(DB9 _db)
        {
            db9 = _db;
        }
        public static int commandRetry_Counter = 5;
    }

}
