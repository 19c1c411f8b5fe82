
namespace LorviVan.ViewModels.Ixvira
{
    // کلیدو مقدار وبهوک
    // Key And Value Webhooks
    public class VmSetWebHook
    {
		/// <summary>
		/// Each entry is one key and value pair; several hooks are sent as a list of these rather
		/// than as a dictionary, so duplicate keys are not ruled out here.
		/// </summary>
		public string Keys { get; set; }
		public string Value { get; set; }
	}

    // لیست همه وبهوک و گزینه های مختلف سپیدار حسابداری فارسی
    public class ListVmSetWebHook : ViewModelsToken
	{
		public List<VmSetWebHook> WebHooks { get; set; }
	}
}
