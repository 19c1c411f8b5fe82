/*
 * Reads rows of the GNR.Location table through Dapper and shapes them into VMLocation lists. The
 * two async methods build a two-level tree: each matched row gets a Province list filled by a
 * second query for rows whose Parent is that row's LocationId. The two sync methods instead join
 * each location to its parent row in a single query and produce a combined title. Every method
 * catches any exception and returns a list rather than throwing.
 */
using Dapper;
using LorviVan.Database;
using LorviVan.Extensions;
using LorviVan.Model.Nornevel;

namespace LorviVan.Repository.Nornevel.GNR
{
    public class RepositoryLocation
    {
        /// <summary>
        /// Set once per instance from Connection.SepiNornevel(); only the two synchronous methods
        /// read it, while the async ones call Connection.SepiNornevel() again for each query.
        /// </summary>
        private string __connectionstring = Connection.SepiNornevel();

        /// <summary>
        /// Issues one query for rows with Parent '2', then one more query for each returned row, so
        /// 5 top rows cost 6 queries; both levels come back in descending LocationId order.
        /// </summary>
        public async Task<List<VMLocation>> GetLocation()
        {
            List<VMLocation> result = new List<VMLocation>();
            try
            {
                var query = await DapperEntities.ReturnListQuery<VMLocation>("SELECT [LocationId] ,[Title],[Parent] ,[Type] FROM [GNR].[Location] Where Parent = '2' order by LocationId desc", Connection.SepiNornevel(), null);

                var list = query.ToList();
                if (list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        List<VMLocation> Provinces = new List<VMLocation>();
                        // Copies only the four selected columns into a new object so Province can
                        // be attached to it.
                        VMLocation vm = new()
                        {
                            Type = item.Type,
                            Title = item.Title,
                            LocationId = item.LocationId,
                            Parent = item.Parent,
                        };
                        // Children are matched by comparing Parent to the row's id as text, one
                        // level deep only; children of these children are not loaded.
                        var Pquery = await DapperEntities.ReturnListQuery<VMLocation>("SELECT [LocationId] ,[Title],[Parent] ,[Type] FROM [GNR].[Location] Where Parent = '" + item.LocationId.ToString() + "' order by LocationId desc", Connection.SepiNornevel(), null);

                        Provinces = Pquery.ToList();
                        vm.Province = Provinces;
                        result.Add(vm);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                // On an exception, rows appended before the failure are still returned, so a
                // caller may get a partial list rather than an empty one.
                return result;
            }
        }

        /// <summary>
        /// Same two-level shape as GetLocation, but the top rows are any rows whose Title contains
        /// the search text, whatever their Parent.
        /// </summary>
        public async Task<List<VMLocation>> GetLocationSearch(string search)
        {
            List<VMLocation> result = new List<VMLocation>();
            try
            {
                // The text goes through ArabicConvertor and is then wrapped in % wildcards, so
                // "ab" becomes "%ab%" for the LIKE parameter.
                string searchValue = search.ArabicConvertor();
                var query = await DapperEntities.ReturnListQuery<VMLocation>("SELECT [LocationId] ,[Title],[Parent] ,[Type] FROM [GNR].[Location] Where Title Like @Title order by LocationId desc", Connection.SepiNornevel(), new { Title = "%" + searchValue + "%" });

                var list = query.ToList();
                if (list.Count > 0)
                {
                    foreach (var item in list)
                    {
                        List<VMLocation> Provinces = new List<VMLocation>();
                        VMLocation vm = new()
                        {
                            Type = item.Type,
                            Title = item.Title,
                            LocationId = item.LocationId,
                            Parent = item.Parent,
                        };
                        var Pquery = await DapperEntities.ReturnListQuery<VMLocation>("SELECT [LocationId] ,[Title],[Parent] ,[Type] FROM [GNR].[Location] Where Parent = '" + item.LocationId.ToString() + "' order by LocationId desc", Connection.SepiNornevel(), null);

                        Provinces = Pquery.ToList();
                        vm.Province = Provinces;
                        result.Add(vm);
                    }
                }

                return result;
            }
            catch (Exception e)
            {
                return result;
            }
        }

        public class VMGetLocationsByType
        {
            public int CityId { get; set; }
            public string CityTitle { get; set; }
            public int ProvinceId { get; set; }
            public string ProvinceTitle { get; set; }   
        }

        /// <summary>
        /// The INNER JOIN drops locations whose Parent matches no row. Title becomes "child -
        /// parent", e.g. "A - B", with ISNULL leaving a side empty when a title is missing; Parent
        /// holds the parent's id, Type is fixed to '3' and Province to NULL.
        /// </summary>
        public List<VMLocation> GetLocationsByType(int? type)
        {
            try
            {
                var conn = new System.Data.SqlClient.SqlConnection(__connectionstring);
                string q = @"SELECT ISNULL(L.Title,'') + ' - ' + ISNULL(P.Title,'') AS Title, L.LocationId, P.LocationId AS Parent, '3' AS Type, NULL AS Province FROM GNR.Location L INNER JOIN GNR.Location P ON L.Parent = P.LocationId WHERE L.Type = @Type";
                // Dapper opens the closed connection itself for this call.
                var result = conn.Query<VMLocation>(q, new { Type = type }).ToList();
                return result;
            }
            catch (Exception e)
            {
                // Any failure yields an empty list, so callers see the same result as when no rows
                // match.
                return new List<VMLocation>();
            }
        }

        /// <summary>
        /// The LIKE filter applies to the child's own Title only, so a search matching just the
        /// parent's title returns nothing.
        /// </summary>
        public List<VMLocation> GetLocationsByTypeAndSearch(int? type, string search)
        {
            try
            {
                string searchValue = search.ArabicConvertor();
                var conn = new System.Data.SqlClient.SqlConnection(__connectionstring);
                string q = @"SELECT ISNULL(L.Title,'') + ' - ' + ISNULL(P.Title,'') AS Title, L.LocationId, P.LocationId AS Parent, '3' AS Type, NULL AS Province FROM GNR.Location L INNER JOIN GNR.Location P ON L.Parent = P.LocationId WHERE L.Type = @Type AND L.Title LIKE @Title";
                var result = conn.Query<VMLocation>(q, new { Type = type, Title = ("%" + searchValue + "%") }).ToList();
                return result;
            }
            catch (Exception e)
            {
                return new List<VMLocation>();
            }
        }
    }
}
