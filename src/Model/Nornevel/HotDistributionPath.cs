/*
 * Assigns a path to a hot distribution: each row of DST.HotDistributionPath pairs
 * HotDistributionRef with PathRef, and the two navigations are typed AreaAndPath and
 * HotDistribution.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace LorviVan.Model.Nornevel
{
    [System.ComponentModel.DataAnnotations.Schema.Table("DST.HotDistributionPath")]
    public class HotDistributionPath
    {
        [DatabaseGenerated(DatabaseGeneratedOption.None)]
        public int HotDistributionPathId { get; set; }
        public int HotDistributionRef { get; set; }
        public int PathRef { get; set; }


        public virtual AreaAndPath AreaAndPath { get; set; }
        public virtual HotDistribution HotDistribution { get; set; }
    }
}
