namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// A licence holder as the token service and the sign-in cookie describe it; Id is the user
    /// whose tickets are read and written.
    /// </summary>
    public class ViewModelTokenCheck
    {
        public Guid Id { get; set; }
        public string? Username { get; set; }
        public string? CompanyName { get; set; }
        public DateTime? ExpireDate { get; set; }
    }
}
