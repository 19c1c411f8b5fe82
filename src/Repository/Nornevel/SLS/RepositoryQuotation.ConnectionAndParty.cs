/*
 * Gives each RepositoryQuotation a connection string, read from Connection.SepiNornevel() when the
 * object is built, and a nested party model with an id and two name fields.
 */
using LorviVan.Database;
using Dapper;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Identity;
using LorviVan.Model.Nornevel;
using LorviVan.ViewModels.Nornevel;		
using LorviVan.ViewModels.Ixvira;
using LorviVan.ViewModels.Ixvira.ViewModelSettings;
using System.Data.Common;
using System.Data.SqlClient;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Microsoft.AspNetCore.Http.HttpResults;
using LorviVan.Extensions;
using Microsoft.Extensions.Logging;
using Serilog;

namespace LorviVan.Repository.Nornevel.SLS;

public partial class RepositoryQuotation
{
    /// <summary>
    /// The field initializer runs on every construction before the constructor body, so the empty
    /// constructor below still leaves this filled.
    /// </summary>
    String __connectionstring = Connection.SepiNornevel();
    public RepositoryQuotation()
    {
    }
    /// <summary>
    /// Nested, so outside code refers to it as RepositoryQuotation.ViewModelParty; Name and
    /// LastName have no initializer and stay null until assigned.
    /// </summary>
    public class ViewModelParty
    {
        public int PartyId { get; set; }
        public string Name { get; set; }
        public string LastName { get; set; }
    }
}
