namespace IOFlasher
{
    /// <summary>
    /// Base of the table gateways. It declares no member: each gateway interface adds the queries
    /// of its own table.
    /// </summary>
    public interface ITableGateway<T>
    {
    }
}
