/*
 * Ties one widget to a page and a user by Guid, keeps its view and widget names as keywords, and
 * maps gsx, gsy, gsw and gsh as numbers.
 */
using System;
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class widget : BaseEntity
    {
        public Guid userid { get; set; }
        public Guid pageid { get; set; }
        [Nest.Keyword]
        public string partialviewname { get; set; }
        [Nest.Keyword]
        public string widgetname { get; set; }
        [Nest.Number]
        public int gsx { get; set; }
        [Nest.Number]
        public int gsy { get; set; }
        [Nest.Number]
        public int gsw { get; set; }
        [Nest.Number]
        public int gsh { get; set; }
        /// <summary>
        /// isactive defaults to false.
        /// </summary>
        public bool isactive { get; set; }
    }
}
