/*
 * Declares an empty class whose constructor takes no arguments and does nothing.
 */
namespace LorviVan.Extensions
{
    public class PdfService
    {
        public PdfService()
        {

        }
    }
}
