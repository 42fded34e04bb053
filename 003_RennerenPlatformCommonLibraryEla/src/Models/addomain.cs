/*
 * Document type holding a path, a username, a password and a filter string, all as plain strings.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class addomain : BaseEntity
    {
        public Guid id { get; set; }

        public string path { get; set; }

        public string username { get; set; }

        public string password { get; set; }

        public string filter { get; set; }
    }
}
