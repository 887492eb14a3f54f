/*
 * Gives each derived DTO a string Id, which the constructor fills with the text of a new ShortGuid
 * and which can be replaced afterwards.
 */
using System;
using Common.Util;
namespace Dto
{
    [Serializable]
    public class IdentifiableDto
    {
        private String _id;

        public String Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public IdentifiableDto()
        {
            Id = ShortGuid.NewGuid().ToString();
        }
    }
}
