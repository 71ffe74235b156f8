/*
 * An exception type whose single constructor passes its message straight to the base Exception.
 */
using System;

namespace PelriRel
{
    #region internal class CancelByUser
    internal class CancelByUser : Exception
    {
        #region Public Members
        public CancelByUser(string message) : base(message) { } 
        #endregion
    } 
    #endregion
} // End of namespace
