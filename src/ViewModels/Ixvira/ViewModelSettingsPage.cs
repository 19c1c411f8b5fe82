namespace LorviVan.ViewModels.Ixvira.ViewModelSettings
{
    /// <summary>
    /// The settings as the dashboard's settings page shows and posts them.
    /// </summary>
    public class ViewModelSettingsPage : ConfigNornevelConfiguration
    {
    }
}
