using Quarimex.Pos.Domain.BO;

namespace Quarimex.Pos.Domain
{
    /// <summary>
    /// Reads the node's PosSettings singleton.
    /// </summary>
    public interface IPosSettingsProvider
    {
        PosSettings GetPosSettings();

        PosSettings TryGetPosSettings();
    }
}
