// Stand-in for Unity Analytics (logs each event) and for namespaces the game imports without using their members.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok, NotInitialized, AnalyticsDisabled }

    public static class Analytics
    {
        public static bool enabled { get; set; } = true;

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            // Returns Ok even when enabled is false; Unity reports AnalyticsDisabled then.
            Console.Error.WriteLine("Analytics " + customEventName + (eventData == null ? "" : " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value))));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.Networking { public class UnityWebRequest { } }
namespace UnityEngine.iOS { public static class Device { } }
namespace UnityEngine.Rendering { public enum GraphicsDeviceType { OpenGLES3 = 11 } }
namespace UnityEngine.Serialization { public class FormerlySerializedAsAttribute : Attribute { } }
