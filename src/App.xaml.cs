namespace IOFlasher
{
    public partial class App : System.Windows.Application
    {
    }
}
