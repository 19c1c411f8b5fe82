/*
 * Entity Framework maps each Job instance to one row of the PAY.Job table. A Job carries required
 * English and default titles, an integer code, audit fields and the related Contract1 rows.
 */
namespace LorviVan.Model.Nornevel
{
    using System;
    using System.Collections.Generic;
    
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    [Table("PAY.Job")]
    public partial class Job
    {
        public Job()
        {
            // Starts Contract1 as an empty set, so code can add contracts to a new Job without a
            // null check.
            this.Contract1 = new HashSet<Contract1>();
        }
        /// <summary>
        /// None means the application must assign JobId before insert, because the database will
        /// not generate it.
        /// </summary>
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int JobId { get; set; }
        [Required]
        [StringLength(250)]
        public string Title_En { get; set; }
        [StringLength(40)]
        public string HardCode { get; set; }
        [Required]
        [StringLength(250)]
        public string Title { get; set; }
        public int Code { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public Nullable<int> GuildType { get; set; }
    
        /// <summary>
        /// Being virtual lets Entity Framework proxies load these rows lazily.
        /// </summary>
        public virtual ICollection<Contract1> Contract1 { get; set; }
    }
}
