/*
 * Maps a row of the GNR.EstablishmentCommunication table. Each row records a synchronized flag for
 * an entity named by up to 60 characters and an integer code, plus version and audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.EstablishmentCommunication")]
    public class EstablishmentCommunication
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EstablishmentCommunicationId { get; set; }

        [Required]
        [StringLength(60)]
        public string EntityName { get; set; }

        public int EntityCode { get; set; }

        public bool IsSynchronized { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }
    }
}
