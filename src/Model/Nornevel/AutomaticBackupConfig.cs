/*
 * Entity Framework entity for automatic backup settings. It holds an active flag, the target path
 * and file name, the period, frequency and start time, the last backup date, password options and
 * old-file cleanup settings.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.AutomaticBackupConfig")]
public class AutomaticBackupConfig
{
    [DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int AutomaticBackupConfigID { get; set; }

    public bool IsActive { get; set; }

    [StringLength(1500)]
    public string BackupPath { get; set; }

    [StringLength(200)]
    public string Filename { get; set; }

    /// <summary>
    /// These schedule fields are nullable, so an entry can be stored without a schedule.
    /// </summary>
    public int? BackupPeriod { get; set; }

    public int? BackupFrequency { get; set; }

    public DateTime? BackupStartDateTime { get; set; }

    /// <summary>
    /// This field is nullable, so a row can exist with no last backup date.
    /// </summary>
    public DateTime? LastBackupDate { get; set; }

    /// <summary>
    /// IsPasswordProtected is a separate flag stored apart from Password, which is limited to 50
    /// characters.
    /// </summary>
    public bool IsPasswordProtected { get; set; }

    [StringLength(50)]
    public string Password { get; set; }

    public bool DeleteOldFiles { get; set; }

    public int NumberOfFiles { get; set; }

    public int Version { get; set; }

    public int Creator { get; set; }

    public DateTime CreationDate { get; set; }

    public int LastModifier { get; set; }

    public DateTime LastModificationDate { get; set; }

    public bool UploadToAbramad { get; set; }
}
