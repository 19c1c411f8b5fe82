/*
 * Maps one row of AST.TransferItem, which links an asset and an asset transaction to a transfer
 * and records the cost center, emplacement and receiver party before and after the move.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;


namespace LorviVan.Model.Nornevel
{
    [Table("AST.TransferItem")]
    public class TransferItem
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int TransferItemID { get; set; }
        public int AssetRef { get; set; }
        public int TransferRef { get; set; }
        public int AssetTransactionRef { get; set; }
        /// <summary>
        /// The Pre references are nullable, so a prior cost center, emplacement or receiver may be
        /// absent, while the new CostCenterDlRef is a required int.
        /// </summary>
        public Nullable<int> PreCostCenterDlRef { get; set; }
        public Nullable<int> PreEmplacementRef { get; set; }
        public Nullable<int> PreReceiverPartyRef { get; set; }
        public int CostCenterDlRef { get; set; }
        public Nullable<int> EmplacementRef { get; set; }
        public Nullable<int> ReceiverPartyRef { get; set; }
    
        public virtual DL DL { get; set; }
        public virtual Asset Asset { get; set; }
        public virtual Emplacement Emplacement { get; set; }
        public virtual Transfer Transfer { get; set; }
        public virtual Party Party { get; set; }
    }
}
