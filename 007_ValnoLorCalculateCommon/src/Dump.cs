/*
 * Renders any object as indented text by recursion through Write: strings are quoted, simple
 * values printed in the invariant culture, collections listed in brackets, and other objects shown
 * as their type name followed by their fields and readable properties in braces. DumpSettings
 * chooses full or short type names, hash codes, private members and the depth and item limits.
 * Only MaxDepth stops the recursion, so a cycle ends when the depth runs out.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Writes an object graph as indented text: values, then public (optionally also private)
    /// fields and properties, up to MaxDepth levels and MaxItems items per collection.
    /// </summary>
    public static class Dump
    {
        public static string ToDump(object objectToDump)
        {
            return ToDump(objectToDump, new DumpSettings());
        }

        public static string ToDump(object objectToDump, DumpSettings settings)
        {
            var sb = new StringBuilder();
            Write(sb, objectToDump, settings, 0);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, object value, DumpSettings settings, int depth)
        {
            if (value == null) { sb.Append("null"); return; }
            var type = value.GetType();
            // Strings are handled before the IEnumerable branch, which would otherwise list them
            // character by character.
            if (value is string) { sb.Append('"').Append(value).Append('"'); return; }
            if (type.IsPrimitive || type.IsEnum || value is decimal || value is DateTime || value is TimeSpan || value is Guid)
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            sb.Append(settings.UseFullClassNames ? type.FullName : type.Name);
            if (settings.WriteHashCode) sb.Append(" #").Append(value.GetHashCode());
            // At the depth limit an object shows only its type name, without members or items.
            if (depth >= settings.MaxDepth) return;
            // Each level indents two more spaces: members of the top object get two, their members
            // four.
            var indent = Environment.NewLine + new string(' ', 2 * (depth + 1));
            if (value is IEnumerable)
            {
                int count = 0;
                sb.Append(" [");
                foreach (var item in (IEnumerable)value)
                {
                    sb.Append(indent);
                    // With MaxItems 3, items 0 to 2 are written and the fourth position prints ...
                    // and stops; exactly three items print no ellipsis.
                    if (count++ == settings.MaxItems) { sb.Append("..."); break; }
                    Write(sb, item, settings, depth + 1);
                }
                sb.Append(" ]");
                return;
            }
            var flags = BindingFlags.Instance | BindingFlags.Public | (settings.DisplayPrivate ? BindingFlags.NonPublic : 0);
            sb.Append(" {");
            // Backing fields of auto-properties have names starting with <, so skipping them shows
            // each property once, under its own name.
            foreach (var field in type.GetFields(flags).Where(f => !f.Name.StartsWith("<")))
            {
                sb.Append(indent).Append(field.Name).Append(" = ");
                Write(sb, field.GetValue(value), settings, depth + 1);
            }
            // Indexers are skipped because reading them needs arguments.
            foreach (var property in type.GetProperties(flags).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
            {
                sb.Append(indent).Append(property.Name).Append(" = ");
                object propertyValue;
                try { propertyValue = property.GetValue(value, null); }
                catch (TargetInvocationException ex) { propertyValue = "<" + ex.InnerException.GetType().Name + ">"; }
                Write(sb, propertyValue, settings, depth + 1);
            }
            sb.Append(" }");
        }
    }
}
