using System;

namespace Dto
{
    [Serializable]
    public class DyFieldDto
    {
    }
}
