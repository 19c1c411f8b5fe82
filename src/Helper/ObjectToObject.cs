using System.Reflection;

namespace LorviVan.Helper
{
    /// <summary>
    /// Copies the public properties of one object onto a new T, name by name, where T has a
    /// writable property of the same name and a type the value fits.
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
                if (to != null && to.CanWrite && from.CanRead && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(target, from.GetValue(source));
            }
            return target;
        }
    }
}
