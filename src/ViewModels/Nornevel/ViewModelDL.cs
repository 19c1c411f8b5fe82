/*
 * Holds one record as plain settable properties: an id, code, titles, a type number, a version,
 * audit fields and an active flag. There is no logic.
 */
namespace LorviVan.ViewModels.Nornevel
{
    public class ViewModelDL
	{
		public int DLId { get; set; }
		/// <summary>
		/// Code and both titles are nullable strings and may be absent. The int and DateTime fields
		/// default to 0 and DateTime.MinValue when unset.
		/// </summary>
		public string? Code { get; set; }
		public string? Title { get; set; }
		public string? Title_En { get; set; }
		public int Type { get; set; }
		public int Version { get; set; }
		public int Creator { get; set; }
		public DateTime CreationDate { get; set; }
		public int LastModifier { get; set; }
		public DateTime LastModificationDate { get; set; }
		public bool IsActive { get; set; }
	}
}
