// Stand-in for the COM services of Windows that Mono lacks: Marshal.ReleaseComObject and
// Marshal.FinalReleaseComObject accept the stand-ins' own objects (any other object still goes to
// Mono), and Type.GetTypeFromProgID finds the class of this assembly that carries [ProgId(name)]
// (null for an unknown name, as Windows answers). Patched once with Lib.Harmony; nothing else.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using HarmonyLib;

namespace Nikkud
{
    static class ComStandIn
    {
        static readonly object _lock = new object();
        static bool _installed;

        public static void Install()
        {
            lock (_lock)
            {
                if (_installed)
                    return;
                _installed = true;

                var harmony = new Harmony("Nikkud.ComStandIn");
                var release = new HarmonyMethod(typeof(ComStandIn).GetMethod(nameof(Release), BindingFlags.Static | BindingFlags.NonPublic));
                harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.ReleaseComObject)), release);
                harmony.Patch(typeof(Marshal).GetMethod(nameof(Marshal.FinalReleaseComObject)), release);
                harmony.Patch(typeof(Type).GetMethod(nameof(Type.GetTypeFromProgID), new[] { typeof(string) }),
                    new HarmonyMethod(typeof(ComStandIn).GetMethod(nameof(GetTypeFromProgID), BindingFlags.Static | BindingFlags.NonPublic)));
            }
        }

        /// <summary>
        /// A stand-in object has no COM reference count: it is released at once (0 references
        /// left).
        /// </summary>
        static bool Release(object o, ref int __result)
        {
            if (o == null || o.GetType().Assembly != typeof(ComStandIn).Assembly)
                return true;
            __result = 0;
            return false;
        }

        static bool GetTypeFromProgID(string progID, ref Type __result)
        {
            __result = typeof(ComStandIn).Assembly.GetTypes().FirstOrDefault(type =>
                type.GetCustomAttributes(typeof(ProgIdAttribute), false).Any(attribute => ((ProgIdAttribute)attribute).Value == progID));
            return false;
        }
    }
}
