/*
 * Maps GNR.Vat, a numbered record covering a FromDate to ToDate period within a fiscal year and
 * owning VatItem detail rows. Its thirty decimal totals split sales into domestic and export, and
 * purchases into domestic and import. Each group is further split into tax-exempt or not and items
 * or services, and each total has a matching tax amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [Table("GNR.Vat")]
    public class Vat
    {
        /// <summary>
        /// VatItem starts empty, so detail rows can be attached before the header is saved.
        /// </summary>
        public Vat()
        {
            this.VatItem = new HashSet<VatItem>();
        }
    
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int VatID { get; set; }
        public int Number { get; set; }
        public System.DateTime FromDate { get; set; }
        public System.DateTime ToDate { get; set; }
        public int Version { get; set; }
        public int Creator { get; set; }
        public System.DateTime CreationDate { get; set; }
        public int LastModifier { get; set; }
        public System.DateTime LastModificationDate { get; set; }
        public int FiscalYearRef { get; set; }
    
        /// <summary>
        /// The totals are non-nullable decimals, so a new Vat holds all thirty at 0m and an unset
        /// total is stored as zero, not null. For example, filling only ExportSaleItems = 1000
        /// saves 1000 there and 0 in the other twenty-nine.
        /// </summary>
        public decimal NonDiminutionTaxAndDuty { get; set; }
        public decimal NonDiminutionDuty { get; set; }
        public decimal DomesticSaleNonTaxExemptItems { get; set; }
        public decimal DomesticSaleNonTaxExemptServices { get; set; }
        public decimal DomesticSaleTaxExemptItems { get; set; }
        public decimal DomesticSaleTaxExemptServices { get; set; }
        public decimal ExportSaleItems { get; set; }
        public decimal ExportSaleServices { get; set; }
        /// <summary>
        /// Each ReceiptTax property pairs by suffix with a sales total, for example
        /// ReceiptTaxExportSaleItems with ExportSaleItems. The class computes neither value from
        /// the other.
        /// </summary>
        public decimal ReceiptTaxDomesticSaleNonTaxExemptItems { get; set; }
        public decimal ReceiptTaxDomesticSaleNonTaxExemptServices { get; set; }
        public decimal ReceiptTaxDomesticSaleTaxExemptItems { get; set; }
        public decimal ReceiptTaxDomesticSaleTaxExemptServices { get; set; }
        public decimal ReceiptTaxExportSaleItems { get; set; }
        public decimal ReceiptTaxExportSaleServices { get; set; }
        public decimal DomesticPurchaseNonTaxExemptItems { get; set; }
        public decimal DomesticPurchaseNonTaxExemptServices { get; set; }
        public decimal DomesticPurchaseTaxExemptItems { get; set; }
        public decimal DomesticPurchaseTaxExemptServices { get; set; }
        public decimal ImportPurchaseNonTaxExemptItems { get; set; }
        public decimal ImportPurchaseNonTaxExemptServices { get; set; }
        public decimal ImportPurchaseTaxExemptItems { get; set; }
        public decimal ImportPurchaseTaxExemptServices { get; set; }
        /// <summary>
        /// The PayedTax properties pair the same way with the eight purchase totals above.
        /// </summary>
        public decimal PayedTaxDomesticPurchaseNonTaxExemptItems { get; set; }
        public decimal PayedTaxDomesticPurchaseNonTaxExemptServices { get; set; }
        public decimal PayedTaxDomesticPurchaseTaxExemptItems { get; set; }
        public decimal PayedTaxDomesticPurchaseTaxExemptServices { get; set; }
        public decimal PayedTaxImportPurchaseNonTaxExemptItems { get; set; }
        public decimal PayedTaxImportPurchaseNonTaxExemptServices { get; set; }
        public decimal PayedTaxImportPurchaseTaxExemptItems { get; set; }
        public decimal PayedTaxImportPurchaseTaxExemptServices { get; set; }
    
        public virtual ICollection<VatItem> VatItem { get; set; }
    }
}
