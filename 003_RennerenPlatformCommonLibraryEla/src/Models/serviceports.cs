/*
 * Named service port definition with a protocol, an alias, a service path and a description, plus
 * create and update dates.
 */
using Nest;
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class serviceports:BaseEntity
    {
        [Keyword]
        public string name { get; set; }
        /// <summary>
        /// The port is a keyword string, so it matches exactly and sorts as text, with "443" before
        /// "80".
        /// </summary>
        [Keyword]
        public string port { get; set; }
        [Keyword]
        public string protocol { get; set; }
        public string aliasname { get; set; }
        public string servicepath { get; set; }
        public string description { get; set; }
        [Date]
        public DateTime createdate { get; set; }
        [Date]
        public DateTime updatedate { get; set; }
    }
}
