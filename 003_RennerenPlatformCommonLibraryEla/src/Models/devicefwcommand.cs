/*
 * Firewall command for a device linked by parentid, recording the issuing user, the command type
 * and text, a commit flag and timestamps.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicefwcommand : BaseEntity
    {
        public Guid parentid { get; set; }
        public Guid userid { get; set; }
        public string commandtype { get; set; }
        public string commandtext { get; set; }
        public bool iscommit { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }
}
