// Stand-in for the Dialogue System's PersistentDataManager: saves the Lua tables (variables,
// actors, items, locations) as one string of Lua assignments, and applies or resets them.
using System.Globalization;
using System.Text;
using Language.Lua;

namespace PixelCrushers.DialogueSystem
{
    /// <summary>
    /// GetSaveData writes each table as Name={}; and then one assignment per key, such as
    /// Name["key"]=value, with nested tables handled the same way and numbers written round-trip in
    /// the invariant culture. ApplySaveData resets Lua and runs that text back, so an empty string
    /// leaves the tables reset.
    /// </summary>
    public static class PersistentDataManager
    {
        private static readonly string[] Tables = { "Variable", "Actor", "Item", "Location" };

        public static string GetSaveData()
        {
            var sb = new StringBuilder();
            foreach (string name in Tables)
            {
                var table = Lua.Globals[name] as LuaTable;
                sb.Append(name).Append("={}; ");
                Write(sb, name, table);
            }
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, string path, LuaTable table)
        {
            foreach (string key in table.Keys)
            {
                LuaValue v = table.GetValue(key);
                string target = path + "[" + Quote(key) + "]";
                if (v is LuaTable inner) { sb.Append(target).Append("={}; "); Write(sb, target, inner); }
                else sb.Append(target).Append('=').Append(Literal(v.Value)).Append("; ");
            }
        }

        private static string Quote(string s) { return "\"" + s.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\""; }

        private static string Literal(object v)
        {
            if (v == null) return "nil";
            if (v is bool b) return b ? "true" : "false";
            if (v is string s) return Quote(s);
            if (v is double || v is float || v is int || v is long) return System.Convert.ToDouble(v, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
            return Quote(System.Convert.ToString(v, CultureInfo.InvariantCulture));
        }

        /// <summary>Replaces the tables with those of the save data.</summary>
        public static void ApplySaveData(string saveData)
        {
            Reset();
            if (!string.IsNullOrEmpty(saveData)) Lua.Run(saveData);
        }

        public static void Reset() { Lua.Reset(); }
    }
}
