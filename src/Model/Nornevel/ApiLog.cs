/*
 * Entity Framework entity for one logged API call. It records the request time, URL, caller
 * address, headers, method and body, and the user and device the call was tied to. It also holds
 * the response time, raw text and status code.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("FMK.ApiLog")]
public class ApiLog
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int ApiLogID { get; set; }

    public DateTime RequestTime { get; set; }

    [Required]
    [StringLength(250)]
    public string RequestUrl { get; set; }

    [Required]
    [StringLength(250)]
    public string RequestUserHostAddress { get; set; }

    [Required]
    public string RequestHeaders { get; set; }

    [Required]
    [StringLength(10)]
    public string RequestMethod { get; set; }

    /// <summary>
    /// RequestBody has no StringLength, so no size limit is set on it, unlike the capped request
    /// fields.
    /// </summary>
    public string RequestBody { get; set; }

    /// <summary>
    /// A limit of 36 characters fits a GUID in its hyphenated text form.
    /// </summary>
    [StringLength(36)]
    public string Guid { get; set; }

    public int? UserRef { get; set; }

    [StringLength(200)]
    public string UserName { get; set; }

    [StringLength(200)]
    public string UserName_En { get; set; }

    [StringLength(200)]
    public string UserUserName { get; set; }

    public int? DeviceRef { get; set; }

    [StringLength(250)]
    public string DeviceTitle { get; set; }

    [StringLength(250)]
    public string DeviceTitle_En { get; set; }

    public int? DeviceCode { get; set; }

    public string OriginalResource { get; set; }

    /// <summary>
    /// The response fields are nullable, so a row can hold the request alone.
    /// </summary>
    public DateTime? ResponseTime { get; set; }

    public string ResponseRawText { get; set; }

    public int? ResponseStatusCode { get; set; }
}
