/*
 * Declares an empty class with no members in this namespace.
 */
namespace LorviVan.Extensions
{
    public class ViewModelDataAnnotation
    {
    }
}
