namespace LorviVan.ViewModels.Ixvira.ViewModelSettings
{
    /// <summary>
    /// The dashboard's home page: the signed-in licence and the update server's sliders.
    /// </summary>
    public class ViewModelDefaultPage
    {
        public ViewModelTokenCheck? Token { get; set; }
        public List<ViewModelsSliders>? Sliders { get; set; }
    }
}
