/*
 * A serializable field definition with a Name and a Label, both strings.
 */
using System;

namespace Dto
{
    [Serializable]
    public class DyFieldDto : IdentifiableDto
    {
        public string Name { get; set; }
        public string Label { get; set; }
    }
}
