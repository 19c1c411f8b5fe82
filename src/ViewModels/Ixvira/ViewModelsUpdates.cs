/*
 * Update entry with name, link, date and note; lacks ViewModelsToken, so no Token.
 */
using System;
using System.Text.Json.Serialization;

namespace LorviVan.ViewModels.Ixvira;

public class ViewModelsUpdates
{
    
    public string Name { get; set; }
    public string Link { get; set; }
    /// <summary>
    /// Non-nullable, so an entry created without a date holds DateTime.MinValue.
    /// </summary>
    public DateTime Date { get; set; }
    public string Note { get; set; }
}
