using System.Reflection;

namespace LorviVan.Helper
{
    /// <summary>
    /// Copies the public properties of one object onto a new T, name by name, where T has a
    /// writable property of the same name that the value fits (a set decimal? fits a decimal).
    /// </summary>
    public static class ObjectToObject<T> where T : new()
    {
        public static T GetPropertiesFrom(object source)
        {
            var target = new T();
            if (source == null)
                return target;
            foreach (var from in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var to = typeof(T).GetProperty(from.Name, BindingFlags.Public | BindingFlags.Instance);
                if (to == null || !to.CanWrite || !from.CanRead)
                    continue;
                var value = from.GetValue(source);
                if (value == null ? !to.PropertyType.IsValueType || Nullable.GetUnderlyingType(to.PropertyType) != null : to.PropertyType.IsInstanceOfType(value))
                    to.SetValue(target, value);
            }
            return target;
        }
    }
}
