/*
 * Declares an API controller routed at api/GetPriceNoteItemByItemRef that has only a constructor
 * and no action methods, so requests to that route find no handler.
 */
using Microsoft.AspNetCore.Mvc;
using LorviVan.ViewModels.Ixvira;
using System.Threading.Tasks.Dataflow;
using LorviVan.Repository.Nornevel.SLS;
using LorviVan.Repository;
using LorviVan.Extensions;
using LorviVan.ResponeHandler;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace LorviVan.Controllers
{
    /// <summary>
    /// دریافت بهای کالا/خدمت سند بها
    /// </summary>


    [Route("api/[controller]")]
    [ApiController]

    public class GetPriceNoteItemByItemRefController:ControllerBase
    {
        public GetPriceNoteItemByItemRefController()
        {
             
        }
    }
}
