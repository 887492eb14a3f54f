/*
 * Holds one recorded operation on an object: the object's data as a DTO, its time, operation name,
 * entity type and a comment.
 */
using System;

namespace Dto
{
    /// <summary>One tracked operation on an object (TrackItemService).</summary>
    [Serializable]
    public class AppTrackItem
    {
        public IdentifiableDto Data { get; set; }
        public DateTime Dt { get; set; }
        public string Comment { get; set; }
        public string Op { get; set; }
        public string EntityType { get; set; }
    }
}
