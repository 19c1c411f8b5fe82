/*
 * Maps a row of table GNR.Communication, a record of one HTTP request and its outcome. It holds
 * the method, URL and body sent, the response status and raw text, the sending state, the attempt
 * count and audit columns. The key is not database-generated, so CommunicationId must be set
 * before saving.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.Communication")]
    public class Communication
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int CommunicationId { get; set; }

        public int System { get; set; }

        [Required]
        [StringLength(100)]
        public string Method { get; set; }

        [Required]
        [StringLength(10)]
        public string RequestHttpMethod { get; set; }

        [Required]
        [StringLength(120)]
        public string RequestUrl { get; set; }

        public string RequestBody { get; set; }

        public int SendingState { get; set; }

        public int NumberOfAttempts { get; set; }

        /// <summary>
        /// Nullable, so a row can be stored before any attempt time is recorded, even though
        /// NumberOfAttempts is a plain int.
        /// </summary>
        public DateTime? LastAttemptTime { get; set; }

        [StringLength(250)]
        public string UniqueId { get; set; }

        /// <summary>
        /// Four characters fit a three-digit HTTP status code; longer text fails length validation.
        /// </summary>
        [StringLength(4)]
        public string ResponseStatusCode { get; set; }

        public string ResponseRawText { get; set; }

        [StringLength(250)]
        public string ErrorMessage { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public DateTime LastModificationDate { get; set; }
    }
}
