/*
 * Party data on top of GeneratePartyPartyPhonePartyAddress, in which seven members carry Required,
 * so model validation rejects a null Type or a null or empty string, while Code stays optional.
 */
using System.ComponentModel.DataAnnotations;

namespace LorviVan.ViewModels.Ixvira;

public class GenerateParty : GeneratePartyPartyPhonePartyAddress
{
    /// <summary>
    /// Type is nullable so a missing value stays null and fails Required instead of defaulting to
    /// zero.
    /// </summary>
    [Required]
    public int? Type { get; set; }
    [Required]
    public string Name { get; set; }
    [Required]
    public string LastName { get; set; }
    [Required]
    public string IdentificationCode { get; set; }
    [Required]
    public string Phone { get; set; }
    [Required]
    public string EconomicCode { get; set; }
    [Required]
    public string RegistrationCode { get; set; }
    public string Code { get; set; }

}
