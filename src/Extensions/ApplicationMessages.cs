namespace LorviVan.Extensions
{
    /// <summary>
    /// Result envelope. Object is typed as object, so readers must cast it.
    /// </summary>
    public class ApplicationMessages
    {
        public bool IsOk { get; set; }
        public string? ErrorMessage { get; set; }
        public string? Code { get; set; }
        public object? Object { get; set; }
    }

    /// <summary>
    /// Envelope built from a message alone; the dashboard's sign-in answers with it.
    /// </summary>
    public class ApplicationMessages<T> : ApplicationMessages
    {
        public ApplicationMessages(string message)
        {
            ErrorMessage = message;
        }
    }
}
