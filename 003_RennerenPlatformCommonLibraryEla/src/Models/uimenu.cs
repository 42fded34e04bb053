/*
 * One menu entry with keyword title and route names and an int order for numeric sorting.
 */
using System;

namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class uimenu : BaseEntity
    {
        public Guid parentid { get; set; }
        [Nest.Keyword]
        public string titleicon { get; set; }
        [Nest.Keyword]
        public string titletext { get; set; }
        [Nest.Keyword]
        public string contollername { get; set; }
        [Nest.Keyword]
        public string actionname { get; set; }
        /// <summary>
        /// Nothing here keeps isexternal and externalurl in step.
        /// </summary>
        public bool isexternal { get; set; }
        public string externalurl { get; set; }
        public int order { get; set; }
    }
}
