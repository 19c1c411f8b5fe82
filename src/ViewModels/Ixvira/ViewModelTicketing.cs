namespace LorviVan.ViewModels.Ixvira.ViewModelTicket
{
    /// <summary>
    /// A support ticket with the texts of its replies, or a reply to one (Id names the ticket,
    /// Description holds the reply).
    /// </summary>
    public class ViewModelTicketing
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public List<string> Replies { get; set; }
    }
}
