namespace DALTATO.Dapper
{
    /// <summary>
    /// Set by the caller at its start.
    /// </summary>
    public static class ConnectionManager
    {
        public static string BranchConnectionString { get; set; } = "";
    }
}
