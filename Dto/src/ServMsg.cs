/*
 * Wraps a single message string in a serializable object.
 */
using System;

namespace Dto
{
    [Serializable]
    public class ServMsg
    {
        public string Msg { get; set; }
    }
}
