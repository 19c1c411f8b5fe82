/*
 * Maps one GNR.PartyOpeningBalance row: a decimal opening balance for a party in a fiscal year,
 * with two integer type codes and a FeedFromClosingOperation flag. Its key is set by the
 * application.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel;

[Table("GNR.PartyOpeningBalance")]
public class PartyOpeningBalance
{
    [System.ComponentModel.DataAnnotations.Schema.DatabaseGenerated(DatabaseGeneratedOption.None)]
    public int PartyOpeningBalanceID { get; set; }

    public int Type { get; set; }

    public decimal OpeningBalance { get; set; }

    public int PartyRef { get; set; }

    public int FiscalYearRef { get; set; }

    public int OpeningBalanceType { get; set; }

    public bool FeedFromClosingOperation { get; set; }

    public virtual Party Party { get; set; }
}
