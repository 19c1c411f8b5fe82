namespace LorviVan.Repository.Nornevel.SLS
{
	public partial class RepositoryQuotation
    {
    }
}
