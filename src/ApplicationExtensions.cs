/*
 * Adds a DoEvents extension that pushes a nested WPF dispatcher frame and ends it from a
 * Background-priority callback, so queued work of higher priority runs before it returns.
 */
using System.Windows.Threading;
namespace IOFlasher
{
    public static class ApplicationExtensions
    {
        public static void DoEvents(this System.Windows.Forms.Application application)
        {
            
            DispatcherFrame frame = new DispatcherFrame();

            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new ExitFrameHandler(frm => frm.Continue = false), frame);

            Dispatcher.PushFrame(frame);
        }

       

        delegate void ExitFrameHandler(DispatcherFrame frame);
    }



}
