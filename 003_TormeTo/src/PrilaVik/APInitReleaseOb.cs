/*
 * Carries an entity id and a bag of optional named values; reading a missing name returns null.
 */
using System;
using System.Collections.Generic;

namespace PrilaVik
{
    public class APInitReleaseOb
    {
        public APInitReleaseOb(ulong EntityId = 0)
        {
            Values = new Dictionary<string, object>();
            this.EntityId = EntityId;
        }
        public ulong EntityId;
        Dictionary<String, Object> Values;
        public Object getOptionalValue(String name)
        {
            if (!Values.ContainsKey(name))
            {
                return null;
            }
            return Values[name];
        }

        public void setOptionalValue(String name, object value)
        {
            // Uses Dictionary.Add, so setting the same name twice throws ArgumentException instead
            // of overwriting.
            Values.Add(name, value);
        }
    }
}
