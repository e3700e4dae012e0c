/*
 * Carries a product group with its ordering position and parent category.
 */
using System;

namespace Garrivo.Application.Common.viewModels
{
    public class GroupViewModel
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime Modified { get; set; }
        public int? Position { get; set; }
        /// <summary>
        /// Not nullable, so every group holds a category id, which is 0 if never set.
        /// </summary>
        public int CategoryID { get; set; }
    }
}
