/*
 * Records one user session seen on a machine, tied to another record through parentid, with names
 * and SID as keywords and three dated timestamps.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class loggedinusers : BaseEntity
    {
        public Guid parentid { get; set; }
        [Nest.Keyword]
        public string loggedonsamuser { get; set; }
        [Nest.Keyword]
        public string loggedondisplayname { get; set; }
        [Nest.Keyword]
        public string loggedonuser { get; set; }
        [Nest.Keyword]
        public string loggedonusersid { get; set; }
        [Nest.Date]
        public DateTime logondate { get; set; }
        /// <summary>
        /// Not nullable, so a session with no logout keeps DateTime.MinValue unless it is set.
        /// </summary>
        [Nest.Date]
        public DateTime logoutdate { get; set; }
        [Nest.Date]
        public DateTime createdate { get; set; }
    }
}
