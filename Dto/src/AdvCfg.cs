using System.Xml.Serialization;
using AppResource;

namespace Dto
{
    /// <summary>
    /// Adv CFG.
    /// </summary>
    public class AdvCfg
    {
    }
}
