/*
 * Links a widget to a page and a user through three Guids with inferred mappings.
 */
using System;
namespace Renneren.Platform.Common.Library.Elastic.Models
{
    public class widgetspage : BaseEntity
    {
        public Guid userid { get; set; }
        public Guid pageid { get; set; }
        public Guid widgetid { get; set; } 
    }
}
