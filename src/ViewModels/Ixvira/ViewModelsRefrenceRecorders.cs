/*
 * Change-record model on ViewModelsToken, so it carries a Token plus nullable fields for table,
 * reference, operation, author, name and time of change.
 */
using System;

namespace LorviVan.ViewModels.Ixvira
{
    public class ViewModelsRefrenceRecorders:ViewModelsToken
    {
        public Guid? Id { get; set; }
        public string? Tables { get; set; }
        public int? Reference { get; set; }
        public string? Operation { get; set; }
        public string? ChangedBy { get; set; }
        public DateTime? ChangedOn { get; set; }
        public string? ChangedName { get; set; }
    }
}
