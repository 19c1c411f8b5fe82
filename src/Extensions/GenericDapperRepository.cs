namespace LorviVan.Extensions
{
    /// <summary>
    /// Builds the INSERT text for a table from a data model: one column and one @parameter per
    /// property of the model, so the values bind from an object with the same property names.
    /// </summary>
    public class GenericDapperRepository
    {
        private readonly string _connectionString;

        public GenericDapperRepository(string connectionString)
        {
            _connectionString = connectionString;
        }

        public Task<string> InsertAsync<T>(string table, T model)
        {
            var columns = typeof(T).GetProperties().Select(p => p.Name).ToList();
            return Task.FromResult("INSERT INTO " + table + " (" + string.Join(", ", columns.Select(c => "[" + c + "]")) + ") VALUES (" + string.Join(", ", columns.Select(c => "@" + c)) + ")");
        }
    }
}
