/*
 * Defines two document types: a device's remote-access setting with a flag and a port, and the
 * user names tied to that device through parentid.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class devicerdp : BaseEntity
    {
        public Guid parentid { get; set; }
        public bool isremote { get; set; }
        /// <summary>
        /// The port is an int here, while many other types store ports as keyword strings.
        /// </summary>
        public int remoteport { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
        [Date]
        public DateTime createdate { get; set; }
    }

    /// <summary>
    /// Each user is a separate document rather than a list inside devicerdp, and it points back
    /// through parentid.
    /// </summary>
    public class devicerdpusers : BaseEntity
    {
        public Guid parentid { get; set; }
        public string username { get; set; }
        public DateTime createdate { get; set; }
    }
}
