using System;

namespace FenneDor.Tests
{
    /// <summary>Reaches the private parts of a form the way a user's click would.</summary>
    internal static class Reflect
    {
        /// <summary>Calls an event handler such as loginButton_Click.</summary>
        public static void Click(object owner, string handler)
        {
            Drive.Reflect(owner, handler, null, EventArgs.Empty);
        }
    }
}
