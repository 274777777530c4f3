/*
 * Turns a numeric game-logic ID back into the name of the constant that holds it, by reflecting
 * over public fields. IdToString searches one given type. FindStringNameForGameLogicId searches
 * every nested type of GameLogicIDs and formats the type and field names together. Only fields
 * whose value is an int can match, and the first match found wins.
 */
using System;
using System.Reflection;

namespace RENSAREN.ServerClientCommons.Interfaces.Gameworld
{
    public static class GameLogicIDsExtensions
    {

        public static String IdToString(this UInt64 id, Type type)
        {
            FieldInfo[] fields = type.GetFields();
            foreach (FieldInfo id_field in fields)
            {
                Object field_value = id_field.GetValue(null);
                if((field_value is int)&&(((int)field_value) == (long)id))
                {
                    return id_field.Name;
                }
            }
            // Fallback when no int field of the given type holds the ID.
            return "<not found>";
        }
        
        public static String FindStringNameForGameLogicId(this UInt64 id)
        {
            // With this default format, a nested type Units whose field Tank equals the ID gives
            // the text GameLogicIDs.Units.Tank.
            return FindStringNameForGameLogicId(id, "GameLogicIDs.{0}.{1}");
        }

        public static String FindStringNameForGameLogicId(this UInt64 id, String nameFormat)
        {
            Type[] types = typeof (GameLogicIDs).GetNestedTypes();
            foreach (Type t in types)
            {
                FieldInfo[] fields = t.GetFields();
                foreach(FieldInfo id_field in fields)
                {
                    Object field_value = id_field.GetValue(null);
                    if((field_value is int)&&(((int)field_value) == (long)id))
                    {
                        return String.Format(nameFormat, t.Name, id_field.Name);
                    }
                }
            }
            return "<not an gamelogicid>";
        }
    }
}
