/*
 * Declares an empty class that holds no state and has no members.
 */
namespace LorviVan.Extensions
{
    public class ExceptionStatusTitle
    {
        public ExceptionStatusTitle()
        {

        }
    }

}
