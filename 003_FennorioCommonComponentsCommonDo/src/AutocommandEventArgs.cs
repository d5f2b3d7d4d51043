/*
 * Carries an autocommand together with a ServerActions value that says which create, read, update
 * or delete action the event concerns.
 */
using Fennorio.CommonComponents.CommonDomain.BusinessObjects;
using System;

namespace Fennorio.CommonComponents.CommonDomain
{
    public class AutocommandEventArgs : EventArgs
    {
        public enum ServerActions
        {
            Create, Read, Update, Delete
        }
        public AutocommandBag Autocommand { get; set; }

        public ServerActions Action { get; set; }
    }
}
