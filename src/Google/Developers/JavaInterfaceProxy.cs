using System;
using GooglePlayGames;
using UnityEngine;

namespace Google.Developers
{
/// <summary>
/// Base class for Java interface proxies. Use to implement Java
/// interfaces from AndroidJavaProxy, and therefore call them from
/// native Android code and the Unity game code.
/// </summary>
    public abstract class JavaInterfaceProxy : AndroidJavaProxy
    {
        /// <summary>
        /// Passes name unchanged to AndroidJavaProxy as the Java interface to implement.
        /// </summary>
        public JavaInterfaceProxy(String name) : base(name)
        {
        }
    }
}
