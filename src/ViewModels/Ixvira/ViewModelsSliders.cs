namespace LorviVan.ViewModels.Ixvira
{
    /// <summary>
    /// One slide of the dashboard's home page, as the update server sends it.
    /// </summary>
    public class ViewModelsSliders
    {
        public string Title { get; set; }
        public string Image { get; set; }
        public string Link { get; set; }
    }
}
