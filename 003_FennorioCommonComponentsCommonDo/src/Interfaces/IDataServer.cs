namespace Fennorio.CommonComponents.CommonDomain.Interfaces
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Defines methods used by the data-server.
    /// </summary>
    [CLSCompliant(true)]
    public interface IDataServer
    {
        /// <summary>
        /// All commands may be executed via the following method
        /// </summary>
        /// <param name="Parameters">The dictionary containing the commands necessary
        /// to run the appropriate method</param>
        void Execute(Dictionary<string, object> Parameters);

        /// <summary>
        /// Takes the same kind of parameter dictionary as Execute and returns whether the
        /// reconnection succeeded.
        /// </summary>
        bool Reconnect(Dictionary<string, object> Parameters);
    }
}
