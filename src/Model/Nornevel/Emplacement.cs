/*
 * Maps a row of the AST.Emplacement table, keyed by a value the caller assigns, with a required
 * code, optional titles and descriptions, and audit columns. It refers to its own type through
 * ParentRef, the single Emplacement2 navigation and the Emplacement1 collection, so emplacements
 * can nest. It also owns collections of receipt items, assets, asset transactions and transfer
 * items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("AST.Emplacement")]
    public class Emplacement
    {
        public Emplacement()
        {
            this.AcquisitionReceiptItem = new HashSet<AcquisitionReceiptItem>();
            this.Asset = new HashSet<Asset>();
            this.AssetTransaction = new HashSet<AssetTransaction>();
            this.TransferItem = new HashSet<TransferItem>();
            // Like the other four collections, the self-referencing set starts empty, so items can
            // be added before the entity is saved.
            Emplacement1 = new HashSet<Emplacement>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int EmplacementId { get; set; }

        [Required]
        [StringLength(250)]
        public string Code { get; set; }

        [StringLength(250)]
        public string Title { get; set; }

        [StringLength(250)]
        public string Title_EN { get; set; }

        public Nullable<int> ParentRef { get; set; }

        [StringLength(4000)]
        public string Description { get; set; }

        [StringLength(4000)]
        public string Description_EN { get; set; }

        public int Version { get; set; }

        public int Creator { get; set; }

        public System.DateTime CreationDate { get; set; }

        public int LastModifier { get; set; }

        public System.DateTime LastModificationDate { get; set; }


        public virtual ICollection<AcquisitionReceiptItem> AcquisitionReceiptItem { get; set; }

        public virtual ICollection<Asset> Asset { get; set; }

        public virtual ICollection<AssetTransaction> AssetTransaction { get; set; }

        public virtual ICollection<TransferItem> TransferItem { get; set; }

        /// <summary>
        /// Emplacement1 and Emplacement2 are the two ends of the self-reference; no attribute here
        /// ties either one to ParentRef.
        /// </summary>
        public virtual ICollection<Emplacement> Emplacement1 { get; set; }

        public virtual Emplacement Emplacement2 { get; set; }
    }
}
