// Stand-in for the Dialogue System's Lua (namespace Language.Lua, and PixelCrushers' Lua and
// DialogueLua front ends): a global environment of variables and tables (Variable[...],
// Actor[...]) and registered C# functions, with a small interpreter for the conditions and
// scripts of dialogue entries: literals, table fields, calls, comparisons, and/or/not, and
// assignments separated by ';' or new lines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text;

namespace Language.Lua
{
    public class LuaValue
    {
        public static readonly LuaValue Nil = new LuaValue(null);

        public LuaValue(object value) { Value = value; }

        public object Value { get; private set; }

        public override string ToString() { return Value == null ? "nil" : Convert.ToString(Value, CultureInfo.InvariantCulture); }
    }

    public class LuaTable : LuaValue
    {
        private readonly Dictionary<string, LuaValue> mFields = new Dictionary<string, LuaValue>();

        public LuaTable() : base(null) { }

        public LuaValue GetValue(string key)
        {
            LuaValue v;
            return mFields.TryGetValue(key, out v) ? v : LuaValue.Nil;
        }

        public void SetNameValue(string key, LuaValue value)
        {
            if (value == null || value.Value == null && !(value is LuaTable)) mFields.Remove(key);
            else mFields[key] = value;
        }

        public IEnumerable<string> Keys { get { return mFields.Keys; } }

        public override string ToString() { return "table"; }
    }
}

namespace PixelCrushers.DialogueSystem
{
    using Language.Lua;

    public static class Lua
    {
        /// <summary>What a Lua chunk returned.</summary>
        public struct Result
        {
            private readonly object mValue;

            public Result(object value) { mValue = value is LuaValue lv && !(lv is LuaTable) ? lv.Value : value; }

            public bool HasReturnValue { get { return mValue != null; } }
            public object Value { get { return mValue; } }
            public string AsString { get { return mValue == null ? "nil" : Convert.ToString(mValue, CultureInfo.InvariantCulture); } }
            public bool AsBool { get { return Interpreter.Truthy(mValue); } }
            public float AsFloat { get { return mValue == null ? 0f : Convert.ToSingle(mValue is bool b ? (b ? 1 : 0) : mValue, CultureInfo.InvariantCulture); } }
            public int AsInt { get { return (int)AsFloat; } }
            public LuaTable AsTable { get { return mValue as LuaTable; } }
        }

        internal static readonly Dictionary<string, object> Globals = new Dictionary<string, object>();
        private static readonly Dictionary<string, KeyValuePair<object, MethodInfo>> sFunctions = new Dictionary<string, KeyValuePair<object, MethodInfo>>();

        static Lua() { Reset(); }

        internal static void Reset()
        {
            Globals.Clear();
            Globals["Variable"] = new LuaTable();
            Globals["Actor"] = new LuaTable();
            Globals["Item"] = new LuaTable();
            Globals["Location"] = new LuaTable();
        }

        public static void RegisterFunction(string functionName, object target, MethodInfo method)
        {
            sFunctions[functionName] = new KeyValuePair<object, MethodInfo>(target, method);
        }

        public static void UnregisterFunction(string functionName)
        {
            sFunctions.Remove(functionName);
        }

        public static bool IsTrue(string luaCondition)
        {
            return string.IsNullOrWhiteSpace(luaCondition) || Run("return " + luaCondition).AsBool;
        }

        public static Result Run(string luaCode)
        {
            // Errors in the code, such as an unknown function or a syntax error, throw out of Run
            // here. The Dialogue System's Lua.Run catches and logs them unless it is asked to let
            // exceptions through.
            return new Result(new Interpreter(luaCode ?? "").RunChunk());
        }

        internal static object Call(string name, List<object> args)
        {
            KeyValuePair<object, MethodInfo> f;
            if (!sFunctions.TryGetValue(name, out f))
                throw new InvalidOperationException("Lua: no function named " + name);
            ParameterInfo[] ps = f.Value.GetParameters();
            var call = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                object a = i < args.Count ? args[i] : null;
                Type t = ps[i].ParameterType;
                call[i] = a == null || t.IsInstanceOfType(a) ? a : Convert.ChangeType(a, t, CultureInfo.InvariantCulture);
            }
            return f.Value.Invoke(f.Key, call);
        }

        /// <summary>The interpreter of the Lua subset that dialogue entries use.</summary>
        internal class Interpreter
        {
            private readonly List<string> mTokens = new List<string>();
            private int mPos;

            public Interpreter(string code) { Tokenize(code); }

            public static bool Truthy(object v) { return v != null && !(v is bool b && !b); }

            public object RunChunk()
            {
                object last = null;
                while (mPos < mTokens.Count)
                {
                    if (Accept(";")) continue;
                    if (Accept("return")) { last = mPos < mTokens.Count && Peek() != ";" ? Expression() : null; continue; }
                    int start = mPos;
                    object target = null; string key = null;
                    if (TryLValue(out target, out key) && Accept("="))
                    {
                        object value = Expression();
                        if (target is LuaTable t) t.SetNameValue(key, value as LuaValue ?? new LuaValue(value));
                        else Globals[key] = value;
                        last = null;
                        continue;
                    }
                    mPos = start;
                    last = Expression();
                }
                return last;
            }

            private bool TryLValue(out object table, out string key)
            {
                table = null; key = null;
                if (mPos >= mTokens.Count || !IsName(Peek())) return false;
                string name = Next();
                object current = null;
                if (Peek() != "[" && Peek() != ".") { key = name; return true; }
                Globals.TryGetValue(name, out current);
                while (Peek() == "[" || Peek() == ".")
                {
                    string field;
                    if (Accept("[")) { field = Convert.ToString(Unwrap(Expression()), CultureInfo.InvariantCulture); Expect("]"); }
                    else { Next(); field = Next(); }
                    if (Peek() == "[" || Peek() == ".")
                    {
                        var t = current as LuaTable;
                        if (t == null) return false;
                        LuaValue inner = t.GetValue(field);
                        if (!(inner is LuaTable)) { inner = new LuaTable(); t.SetNameValue(field, inner); }
                        current = inner;
                    }
                    else { table = current; key = field; }
                }
                return table is LuaTable;
            }

            private object Expression() { return Or(); }

            private object Or()
            {
                object l = And();
                // Both sides of or, and likewise of and, are always evaluated here, so a call on
                // the right runs even when the left already decides the result. Lua skips the
                // right side in that case.
                while (Accept("or")) { object r = And(); l = Truthy(l) ? l : r; }
                return l;
            }

            private object And()
            {
                object l = Comparison();
                while (Accept("and")) { object r = Comparison(); l = Truthy(l) ? r : l; }
                return l;
            }

            private object Comparison()
            {
                object l = Concat();
                while (true)
                {
                    string op = Peek();
                    if (op != "==" && op != "~=" && op != "<" && op != ">" && op != "<=" && op != ">=") return l;
                    Next();
                    object r = Concat();
                    object a = Unwrap(l), b = Unwrap(r);
                    if (op == "==" || op == "~=")
                    {
                        bool eq = IsNumber(a) && IsNumber(b) ? ToNumber(a) == ToNumber(b) : Equals(a, b);
                        l = op == "==" ? eq : !eq;
                    }
                    else
                    {
                        // Operands that are not both numbers are ordered as strings here, so 2 <
                        // "a" compares "2" with "a" and gives true. Lua raises an error when it
                        // compares a number with a string.
                        int c = IsNumber(a) && IsNumber(b) ? ToNumber(a).CompareTo(ToNumber(b))
                            : string.CompareOrdinal(Convert.ToString(a, CultureInfo.InvariantCulture), Convert.ToString(b, CultureInfo.InvariantCulture));
                        l = op == "<" ? c < 0 : op == ">" ? c > 0 : op == "<=" ? c <= 0 : c >= 0;
                    }
                }
            }

            private object Concat()
            {
                object l = Additive();
                // Here nil concatenates as an empty string and a boolean as True or False, where
                // Lua raises an error for both.
                while (Accept("..")) { object r = Additive(); l = ToText(l) + ToText(r); }
                return l;
            }

            private object Additive()
            {
                object l = Multiplicative();
                while (Peek() == "+" || Peek() == "-")
                {
                    string op = Next();
                    // ToNumber turns nil and non-numeric strings into 0 and booleans into 1 or 0,
                    // so "a" + 1 gives 1 and nil - 1 gives -1. Lua raises an error for all of
                    // these.
                    double r = ToNumber(Unwrap(Multiplicative()));
                    l = op == "+" ? ToNumber(Unwrap(l)) + r : ToNumber(Unwrap(l)) - r;
                }
                return l;
            }

            private object Multiplicative()
            {
                object l = Unary();
                while (Peek() == "*" || Peek() == "/")
                {
                    string op = Next();
                    double r = ToNumber(Unwrap(Unary()));
                    // Only * and / are parsed. Lua's %, ^ and length operator # are not, and
                    // reaching one of them ends in a FormatException from Primary.
                    l = op == "*" ? ToNumber(Unwrap(l)) * r : ToNumber(Unwrap(l)) / r;
                }
                return l;
            }

            private object Unary()
            {
                if (Accept("not")) return !Truthy(Unwrap(Unary()));
                if (Accept("-")) return -ToNumber(Unwrap(Unary()));
                return Primary();
            }

            private object Primary()
            {
                string t = Next();
                if (t == null) throw new FormatException("Lua: unexpected end");
                if (t == "(") { object v = Expression(); Expect(")"); return v; }
                // Only the empty constructor {} is read. Lua also allows fields inside the braces,
                // which make Expect("}") throw here.
                if (t == "{") { Expect("}"); return new LuaTable(); }
                if (t == "true") return true;
                if (t == "false") return false;
                if (t == "nil") return null;
                if (t.StartsWith("\"", StringComparison.Ordinal)) return t.Substring(1);
                double d;
                if (char.IsDigit(t[0]) && double.TryParse(t, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
                if (!IsName(t)) throw new FormatException("Lua: unexpected '" + t + "'");
                object current;
                if (Peek() == "(")
                {
                    Next();
                    var args = new List<object>();
                    if (!Accept(")"))
                    {
                        do { object a = Expression(); args.Add(a is LuaTable ? a : Unwrap(a)); } while (Accept(","));
                        Expect(")");
                    }
                    current = Call(t, args);
                }
                else Globals.TryGetValue(t, out current);
                while (Peek() == "[" || Peek() == ".")
                {
                    string field;
                    if (Accept("[")) { field = Convert.ToString(Unwrap(Expression()), CultureInfo.InvariantCulture); Expect("]"); }
                    else { Next(); field = Next(); }
                    var table = current as LuaTable;
                    current = table != null ? table.GetValue(field) : null;
                }
                return current;
            }

            private static object Unwrap(object v) { return v is LuaValue lv && !(v is LuaTable) ? lv.Value : v; }
            private static bool IsNumber(object v) { return v is double || v is float || v is int || v is long; }
            private static double ToNumber(object v)
            {
                if (v == null) return 0;
                if (v is bool b) return b ? 1 : 0;
                double d;
                return double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
            }
            private static string ToText(object v) { v = Unwrap(v); return v is double d ? d.ToString(CultureInfo.InvariantCulture) : Convert.ToString(v, CultureInfo.InvariantCulture); }
            private static bool IsName(string t) { return t != null && (char.IsLetter(t[0]) || t[0] == '_') && t != "and" && t != "or" && t != "not"; }

            private string Peek() { return mPos < mTokens.Count ? mTokens[mPos] : null; }
            private string Next() { return mPos < mTokens.Count ? mTokens[mPos++] : null; }
            private bool Accept(string t) { if (Peek() == t) { mPos++; return true; } return false; }
            private void Expect(string t) { if (!Accept(t)) throw new FormatException("Lua: expected '" + t + "'"); }

            private void Tokenize(string s)
            {
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    if (c == '\n') { mTokens.Add(";"); i++; continue; }
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    if (c == '-' && i + 1 < s.Length && s[i + 1] == '-') { while (i < s.Length && s[i] != '\n') i++; continue; }
                    if (c == '"' || c == '\'')
                    {
                        var sb = new StringBuilder("\"");
                        i++;
                        // A backslash keeps just the next character, so \n gives the letter n
                        // rather than the newline Lua makes of it.
                        while (i < s.Length && s[i] != c) { if (s[i] == '\\' && i + 1 < s.Length) i++; sb.Append(s[i++]); }
                        i++;
                        mTokens.Add(sb.ToString());
                        continue;
                    }
                    // Only digits and dots form a number, so 1e3 splits into 1 and the name e3,
                    // and 0x10 into 0 and x10, where Lua reads each as one number.
                    if (char.IsDigit(c)) { int st = i; while (i < s.Length && (char.IsDigit(s[i]) || s[i] == '.' && !(i + 1 < s.Length && s[i + 1] == '.'))) i++; mTokens.Add(s.Substring(st, i - st)); continue; }
                    if (char.IsLetter(c) || c == '_') { int st = i; while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++; mTokens.Add(s.Substring(st, i - st)); continue; }
                    string two = i + 1 < s.Length ? s.Substring(i, 2) : null;
                    if (two == "==" || two == "~=" || two == "<=" || two == ">=" || two == "..") { mTokens.Add(two); i += 2; continue; }
                    mTokens.Add(c.ToString());
                    i++;
                }
                // Statements on separate lines need no separator inside an open expression.
                for (int k = mTokens.Count - 1; k >= 0; k--)
                    if (mTokens[k] == ";" && (k == 0 || k == mTokens.Count - 1 || IsOperator(mTokens[k - 1]) || IsOperator(mTokens[k + 1])))
                        mTokens.RemoveAt(k);
            }

            private static bool IsOperator(string t)
            {
                return t == "and" || t == "or" || t == "not" || t == "==" || t == "~=" || t == "<" || t == ">" || t == "<=" || t == ">="
                    || t == "(" || t == "," || t == "[" || t == "=" || t == ".." || t == "+" || t == "-" || t == "*" || t == "/" || t == ";";
            }
        }
    }

    /// <summary>The Variable[] table of the dialogue database, reached by name.</summary>
    public static class DialogueLua
    {
        private static LuaTable Variables { get { return (LuaTable)Lua.Globals["Variable"]; } }

        public static void SetVariable(string variable, object value)
        {
            // The name is used as given. The Dialogue System's DialogueLua first turns it into a
            // table index, replacing characters such as spaces and hyphens with underscores.
            Variables.SetNameValue(variable, value as LuaValue ?? new LuaValue(value is int || value is float ? Convert.ToDouble(value, CultureInfo.InvariantCulture) : value));
        }

        public static Lua.Result GetVariable(string variable)
        {
            return new Lua.Result(Variables.GetValue(variable));
        }

        /// <summary>The Actor[] entry of that name (made on first use).</summary>
        public static LuaTable GetActor(string name)
        {
            var actors = (LuaTable)Lua.Globals["Actor"];
            var t = actors.GetValue(name) as LuaTable;
            if (t == null)
            {
                t = new LuaTable();
                t.SetNameValue("Name", new LuaValue(name));
                actors.SetNameValue(name, t);
            }
            return t;
        }
    }
}
