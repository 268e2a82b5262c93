using System;
using System.Reflection;

namespace FenneDor.Tests
{
    /// <summary>Reaches the private parts of a form the way a user's click would.</summary>
    internal static class Reflect
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Any).GetValue(owner);
        }

        /// <summary>Calls an event handler such as loginButton_Click.</summary>
        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, Any).Invoke(owner, args);
        }

        public static void Click(object owner, string handler)
        {
            Call(owner, handler, null, EventArgs.Empty);
        }
    }
}
