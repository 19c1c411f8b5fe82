/*
 * Holds one fiscal year as settable properties: titles, start and end dates, a numeric status,
 * audit fields and a version.
 */
namespace LorviVan.ViewModels.Nornevel
{
    public class ViewModelFiscalYears
	{
		public int FiscalYearId { get; set; }
		public string Title { get; set; }
		public string TitleEn { get; set; }
		/// <summary>
		/// Nothing here checks that StartDate precedes EndDate. Both are DateTime.MinValue when
		/// unset.
		/// </summary>
		public DateTime StartDate { get; set; }
		public DateTime EndDate { get; set; }
		public int Status { get; set; }
		public int Creator { get; set; }
		public DateTime CreationDate { get; set; }
		public int LastModifier { get; set; }
		public DateTime LastModificationDate { get; set; }
		public int Version { get; set; }
	}
}
