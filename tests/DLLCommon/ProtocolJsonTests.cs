/*
 * Round-trips every protocol message class through Newtonsoft.Json. It collects concrete,
 * non-generic classes with a public parameterless constructor whose names start with a message
 * prefix from the assembly holding Base64Hepler, fills each writable public field with a sample
 * value, then serializes, deserializes and serializes again. Any type whose JSON changes or that
 * throws is collected, and all are reported in one failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DLL_Common.Protocol;
using Newtonsoft.Json;
using Xunit;

namespace Tests.DLLCommon
{
    public class ProtocolJsonTests
    {
        static object Sample(Type t)
        {
            // Sample gives a fixed non-default value for simple types and null for the rest, which
            // then keep their constructed values.
            if (t == typeof(string)) return "s";
            if (t == typeof(bool)) return true;
            if (t == typeof(DateTime)) return new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Utc);
            if (t.IsEnum) return Enum.ToObject(t, 1);
            // IntPtr and UIntPtr are primitive but left out because Convert.ChangeType cannot
            // produce them.
            if (t.IsPrimitive && t != typeof(IntPtr) && t != typeof(UIntPtr)) return Convert.ChangeType(7, t);
            return null;
        }

        [Fact]
        public void EveryMessageComesBackEqualThroughJson()
        {
            var prefixes = new[] { "Request_", "Response_", "Notice_", "SNotice_" };
            var types = typeof(Base64Hepler).Assembly.GetTypes()
                .Where(t => prefixes.Any(p => t.Name.StartsWith(p)) && t.IsClass && !t.IsAbstract
                    && !t.ContainsGenericParameters && t.GetConstructor(Type.EmptyTypes) != null).ToList();
            // Requiring more than 50 types stops a filter that finds almost nothing from passing
            // without testing anything.
            Assert.True(types.Count > 50, "found " + types.Count);
            var failures = new List<string>();
            foreach (var t in types)
            {
                object msg = Activator.CreateInstance(t);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    object v = Sample(f.FieldType);
                    // Read-only fields keep whatever the constructor gave them.
                    if (v != null && !f.IsInitOnly) f.SetValue(msg, v);
                }
                string json = JsonConvert.SerializeObject(msg);
                try
                {
                    // Comparing the second JSON with the first checks the round trip without
                    // relying on Equals in the message classes.
                    string again = JsonConvert.SerializeObject(JsonConvert.DeserializeObject(json, t));
                    if (again != json) failures.Add(t.Name + ": " + json + " => " + again);
                }
                catch (Exception e) { failures.Add(t.Name + ": " + e.Message); }
            }
            Assert.Empty(failures);
        }
    }
}
