namespace LorviVan.Database
{
    /// <summary>
    /// Values shared by the repositories: the ERP connection string.
    /// </summary>
    public static class clsPubVar
    {
        public static string ConnectionString => Connection.SepiNornevel();
    }
}
