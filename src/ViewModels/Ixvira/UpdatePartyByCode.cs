/*
 * Carries party fields keyed by Code. Code is the only member marked Required. Every other member
 * is nullable, from Type and the text fields to the blacklist and role flags, so a caller may
 * leave any of them null.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

    public class UpdatePartyByCode : ViewModelsToken
    {
        public int? Type { get; set; }
        public string? Name { get; set; }
        public string? LastName { get; set; }
        public string? IdentificationCode { get; set; }
        public string? Phone { get; set; }
        public string? EconomicCode { get; set; }
        public string? RegistrationCode { get; set; }
        public bool? IsInBlacklist { get; set; }
        public bool? IsVendor { get; set; }
        public bool? IsBroker { get; set; }
        public bool? IsEmployee { get; set; }
        public bool? IsCustomer { get; set; }
        /// <summary>
        /// Required rejects a null or empty Code during model validation.
        /// </summary>
        [Required]
        public string Code { get; set; }
    }
