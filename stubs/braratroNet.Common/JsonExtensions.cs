// Stand-in for the maker's braratroNet.Common library, which no registry serves: hands on to
// Newtonsoft.Json.
using Newtonsoft.Json;

namespace braratroNet.Common
{
    public static class JsonExtensions
    {
        public static T FromJson<T>(this string json)
        {
            return JsonConvert.DeserializeObject<T>(json);
        }
    }
}
