/*
 * Data holder carrying a single Trial string.
 */
namespace Dto 
{
    public class RegDto
    {
        public string Trial { get; set; }
    }
}
