/*
 * Enumerates two data source kinds: a connection string or a file name.
 */
namespace IOFlasher.DAL
{
    public enum DataSource
    {
        ConnectionString,

        FileName
    }
}
