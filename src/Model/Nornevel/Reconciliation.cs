/*
 * Maps one reconciliation of a bank account to RPA.Reconciliation, for a fiscal year and
 * optionally a bank bill. It stores the bank balance and the bill balance. It groups
 * ReconciliationItem and ReconciliationBankItem rows in two collections.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("RPA.Reconciliation")]
    public class Reconciliation
    {
        public Reconciliation()
        {
            this.ReconciliationBankItem = new HashSet<ReconciliationBankItem>();
            this.ReconciliationItem = new HashSet<ReconciliationItem>();
        }

        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int ReconciliationId { get; set; }
        public int Number { get; set; }
        public int BankAccountRef { get; set; }
        public int? BankBillRef { get; set; }
        public DateTime Date { get; set; }
        public int State { get; set; }
        /// <summary>
        /// Unlike the other audit fields in these entities, the creator and modification fields
        /// here are non-nullable. Every row has them, and they read 0 or DateTime.MinValue if never
        /// set.
        /// </summary>
        public int Creator { get; set; }
        public DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public DateTime LastModificationDate { get; set; }
        public int Version { get; set; }
        public int FiscalYearRef { get; set; }
        /// <summary>
        /// The balances in account currency are non-nullable, while their base-currency
        /// counterparts are nullable.
        /// </summary>
        public decimal BankBalance { get; set; }
        public decimal BankBillBalance { get; set; }
        public decimal? BankBalanceInBaseCurrency { get; set; }
        public decimal? BankBillBalanceInBaseCurrency { get; set; }

        public virtual FiscalYear FiscalYear { get; set; }
        public virtual BankAccount BankAccount { get; set; }
        public virtual BankBill BankBill { get; set; }
        public virtual ICollection<ReconciliationBankItem> ReconciliationBankItem { get; set; }
        public virtual ICollection<ReconciliationItem> ReconciliationItem { get; set; }
    }
}
