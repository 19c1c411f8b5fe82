/*
 * Carries a flat set of extra values attached to another record. EntityTypeName and EntityRef name
 * the owner, and fixed numbered slots hold URL, string, date, integer and decimal values. The type
 * assigns no meaning to any slot and performs no checks.
 */
namespace LorviVan.ViewModels.Nornevel
{
    public class ViewModelExtraData
	{
		public int ExtraDataID { get; set; }
		/// <summary>
		/// EntityRef is only an int, so it has to be read together with EntityTypeName to know
		/// which kind of record it points at.
		/// </summary>
		public string EntityTypeName { get; set; }
		public int EntityRef { get; set; }
		/// <summary>
		/// The URL, string and Note properties have no initializer, so an unset slot is null even
		/// though it is not declared nullable. Readers must handle null.
		/// </summary>
		public string UrlColumn1 { get; set; }
		public string UrlColumn2 { get; set; }
		public string UrlColumn3 { get; set; }
		public string UrlColumn4 { get; set; }
		public string UrlColumn5 { get; set; }
		public string StringColumn1 { get; set; }
		public string StringColumn2 { get; set; }
		public string StringColumn3 { get; set; }
		public string StringColumn4 { get; set; }
		public string StringColumn5 { get; set; }
		public string StringColumn6 { get; set; }
		public string StringColumn7 { get; set; }
		public string StringColumn8 { get; set; }
		public string StringColumn9 { get; set; }
		public string StringColumn10 { get; set; }
		public string StringColumn11 { get; set; }
		public string StringColumn12 { get; set; }
		public string StringColumn13 { get; set; }
		public string StringColumn14 { get; set; }
		public string StringColumn15 { get; set; }
		public string Note { get; set; }
		/// <summary>
		/// The date, integer and decimal slots are nullable, so an unfilled slot stays null rather
		/// than reading as DateTime.MinValue or zero. This keeps "not set" distinct from a real
		/// zero.
		/// </summary>
		public DateTime? DateColumn1 { get; set; }
		public DateTime? DateColumn2 { get; set; }
		public DateTime? DateColumn3 { get; set; }
		public DateTime? DateColumn4 { get; set; }
		public DateTime? DateColumn5 { get; set; }
		public long? IntegerColumn1 { get; set; }
		public long? IntegerColumn2 { get; set; }
		public long? IntegerColumn3 { get; set; }
		public long? IntegerColumn4 { get; set; }
		public long? IntegerColumn5 { get; set; }
		public decimal? DecimalColumn1 { get; set; }
		public decimal? DecimalColumn2 { get; set; }
		public decimal? DecimalColumn3 { get; set; }
		public decimal? DecimalColumn4 { get; set; }
		public decimal? DecimalColumn5 { get; set; }
		public decimal? DecimalColumn6 { get; set; }
		public decimal? DecimalColumn7 { get; set; }
		public decimal? DecimalColumn8 { get; set; }
		public decimal? DecimalColumn9 { get; set; }
		public decimal? DecimalColumn10 { get; set; }
		/// <summary>
		/// Version is a plain int with no behaviour here, and it is 0 when never assigned.
		/// </summary>
		public int Version { get; set; }
	}
}
