// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project calls.
using System.Collections.Generic;

namespace braratroNet.Common
{
    public interface IPropertiesProvider
    {
        IDictionary<string, string> GetProperties();
    }
}
