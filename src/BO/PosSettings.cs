using System;

namespace Quarimex.Pos.Domain.BO
{
    /// <summary>
    /// The node's POS settings, stored as the single row of its table.
    /// </summary>
    public class PosSettings
    {
        public virtual Guid Id { get; set; }
    }
}
