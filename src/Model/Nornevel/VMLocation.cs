using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Web;

namespace LorviVan.Model.Nornevel
{
    /// <summary>
    /// One location node. Parent holds another location's id or null, and Province nests child
    /// VMLocation objects, so a list of these forms a tree.
    /// </summary>
    public class VMLocation
    {
        public int LocationId { get; set; }
        public int? Parent { get; set; }
        public string Type { get; set; }
        public string Title { get; set; }
        public List<VMLocation>? Province { get; set; }
    }
}
