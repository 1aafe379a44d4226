namespace DAL.Training.ApplicationContext
{
    /// <summary>
    /// Set by the caller at its start.
    /// </summary>
    public static class AppConfiguration
    {
        public static string? CountryCode { get; set; }
    }
}
