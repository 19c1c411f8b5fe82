/*
 * Clears the summary text of every operation in the generated OpenAPI document. IsSummaryForHtml
 * decides which summaries stay, and it returns false for every operation type.
 */
using Microsoft.OpenApi.Models;
using Swashbuckle.AspNetCore.SwaggerGen;

namespace LorviVan.Extensions
{
    public class CustomDocumentFilter : IDocumentFilter
    {
        public void Apply(OpenApiDocument swaggerDoc, DocumentFilterContext context)
        {
            foreach (var path in swaggerDoc.Paths.Values)
            {
                foreach (var operation in path.Operations)
                {
                    // فقط برای HTML، خلاصه را نگه دار
                    if (!IsSummaryForHtml(operation.Key))
                    {
                        // Because IsSummaryForHtml returns false, this line runs for every
                        // operation under every path.
                        operation.Value.Summary = null;
                    }
                }
            }
        }
        private bool IsSummaryForHtml(OperationType operationType)
        {
            return false;
        }
    }
}
