namespace Quarimex.Pos.Server.Contracts.Data.Synchronize.ServerCommands
{
    /// <summary>
    /// A command sent by the server; its parameters come as JSON.
    /// </summary>
    public class ServerCommand
    {
        public string CommandParametersJson { get; set; }
    }
}
