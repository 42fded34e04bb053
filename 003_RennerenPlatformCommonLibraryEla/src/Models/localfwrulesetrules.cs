/*
 * Rule linked by parentid, with the same provider and consumer Guids, action, direction, profiles,
 * provision status and create, modify and delete audit fields as localfwdevicerules. It holds both
 * an active flag and a deletion flag.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class localfwrulesetrules : BaseEntity
    {
        public Guid parentid { get; set; }
        public Guid providertype { get; set; }
        public Guid providerid { get; set; }
        public Guid providerservice { get; set; }
        public Guid consumertype { get; set; }
        public Guid consumerid { get; set; }
        public Guid consumerservice { get; set; }
        public string action { get; set; }
        public string description { get; set; }
        public string provisionstatus { get; set; }
        public string direction { get; set; }
        public string profiles { get; set; }
        public bool isactive { get; set; }
        public Guid createuser { get; set; }
        public DateTime createdate { get; set; }
        public Guid lastmodifyuser { get; set; }
        public DateTime lastmodifydate { get; set; }
        public bool isdelete { get; set; }
        public DateTime deletedate { get; set; }
        public Guid deleteuseruser { get; set; }
    }
}
