// Stand-in for the maker's braratroNet.Common library, which no registry serves: only the members
// the project calls.
namespace braratroNet.Common.Logging
{
    public interface ILog
    {
        void Debug(string message);

        void WarnFormat(string format, params object[] args);
    }
}
