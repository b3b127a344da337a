using System.Collections.Generic;

namespace QuaviZo.sources
{
    /// <summary>
    /// A room's booking policy: the groups allowed to book it.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true)]
    public class roomBookinPolicy
    {
        public List<string> groups = new List<string>();
    }
}
