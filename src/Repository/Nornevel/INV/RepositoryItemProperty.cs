using LorviVan.Database;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Ixvira;

namespace LorviVan.Repository.Nornevel.INV
{
    /// <summary>
    /// Reads item properties: the ten property slots stored for an item (INV.ItemPropertyAmount),
    /// and the properties themselves (INV.Property, whose Number names the slot) with the values
    /// each one offers (INV.PropertyDetail).
    /// </summary>
    public class RepositoryItemProperty
    {
        public async Task<List<ItemPropertyAmount>> GetItemPropertyByItemRef(int? itemId)
        {
            var result = await DapperEntities.ReturnListQuery<ItemPropertyAmount>("SELECT * FROM INV.ItemPropertyAmount WHERE ItemRef = @ItemRef", Connection.SepiNornevel(), new { ItemRef = itemId });
            return result.ToList();
        }

        public async Task<List<Property>> GetItemPropertyValueClient(GetItemPropertyValueClient values)
        {
            var properties = (await DapperEntities.ReturnListQuery<Property>("SELECT * FROM INV.Property ORDER BY Number", Connection.SepiNornevel())).ToList();
            var details = (await DapperEntities.ReturnListQuery<PropertyDetail>("SELECT * FROM INV.PropertyDetail ORDER BY PropertyDetailID", Connection.SepiNornevel())).ToList();
            foreach (var property in properties)
            {
                property.PropertyDetail = details.Where(d => d.PropertyRef == property.PropertyID).ToList();
            }
            return properties;
        }
    }
}
