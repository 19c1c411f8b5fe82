/*
 * Declares an API controller routed at api/GetPriceNoteItem with an empty parameterless
 * constructor and no action methods, so that route maps to no handler.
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
    [ApiController]
    [Route("api/[controller]")]

    public class GetPriceNoteItemController:ControllerBase{

        public GetPriceNoteItemController()
        {

        }



    }
}
