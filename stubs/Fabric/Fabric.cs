// Stands in for the Fabric SDK (Crashlytics, Answers): every call is logged to stderr.
using System.Collections.Generic;
using System.Linq;
using Fabric.Crashlytics.Internal;
using Fabric.Internal.Runtime;

namespace Fabric.Internal.Runtime
{
    public static class Utils
    {
        public static void Log(string tag, string message) { UnityEngine.Debug.Log("[" + tag + "] " + message); }
    }
}

namespace Fabric.Crashlytics
{
    public static class Crashlytics
    {
        private static readonly Impl impl = Impl.Make();

        public static void RecordCustomException(string name, string reason, string stackTrace)
        {
            impl.RecordCustomException(name, reason, stackTrace);
        }

        public static void SetUserName(string name) { impl.SetUserName(name); }
    }
}

namespace Fabric.Answers
{
    public static class Answers
    {
        public static void LogCustom(string eventName, Dictionary<string, object> customAttributes = null)
        {
            string attributes = customAttributes == null ? "" : string.Join(", ", customAttributes.Select(p => p.Key + "=" + p.Value));
            Utils.Log("Answers", "LogCustom " + eventName + " {" + attributes + "}");
        }
    }
}
