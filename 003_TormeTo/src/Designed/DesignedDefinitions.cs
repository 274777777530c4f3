/*
 * Holds the designed schema: a registry of entity types and role types keyed by id, plus a lookup
 * from enum value strings to names. Each DesignedEntityType keeps parallel per-field arrays sized
 * once from fieldCount, so every field id used with its setters and getters must lie in
 * 0..fieldCount-1 or an IndexOutOfRangeException follows. Each field also owns a DesignedAccess
 * carrying its name and three 256-slot access tables indexed by role id. Registration goes through
 * Dictionary.Add, so registering the same key twice throws ArgumentException, and lookups use the
 * indexer, so an unregistered key throws KeyNotFoundException rather than returning null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TormeTo.Designed
{
    /// <summary>
    /// Per-field access tables, one slot per role id, plus the field's name.
    /// </summary>
    public class DesignedAccess
    {
        internal DesignedAccess(string obName)
        {
            objectName = obName;
            // 256 slots cover every possible byte role id; a roleId outside 0..255 passed to
            // setFieldRAccess, setFieldWAccess or setFieldLAccess throws.
            RAccess = new DesignedAccessLevel[256];
            WAccess = new DesignedAccessLevel[256];
            LAccess = new DesignedAccessLevel[256];

            // Every slot is set to False explicitly, so a role never configured reads False
            // whichever enum member has the value zero.
            for (int i = 0; i < 256; i++)
            {
                RAccess[i] = DesignedAccessLevel.False;
                WAccess[i] = DesignedAccessLevel.False;
                LAccess[i] = DesignedAccessLevel.False;
            }
        }

        public DesignedAccessLevel[] RAccess;
        public DesignedAccessLevel[] LAccess;
        public DesignedAccessLevel[] WAccess;
        private String fieldName;
        private string objectName;

        public string FieldName
        {
            get { return fieldName; }
            set { fieldName = value; }
        }
    }

    public class DesignedDefinitions
    {
        public Dictionary<uint, DesignedEntityType> definitions;
        public Dictionary<byte, DesignedRoleType> roles;
        public Dictionary<string, string> EnumValues;

        public DesignedDefinitions()
        {
            definitions = new Dictionary<uint, DesignedEntityType>();
            roles = new Dictionary<byte, DesignedRoleType>();
            EnumValues = new Dictionary<string, string>();
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException if this role id is already registered.
        /// </summary>
        public void addRoleType(byte type, DesignedRoleType def)
        {
            roles.Add(type, def);
        }

        public void addEntityType(uint type, DesignedEntityType def)
        {
            definitions.Add(type, def);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for an unregistered type instead of returning
        /// null.
        /// </summary>
        public DesignedEntityType getEntityType(uint type)
        {
            return definitions[type];
        }

        public DesignedRoleType getRoleType(byte type)
        {
            return roles[type];
        }

        /// <summary>
        /// The enum value string is the key and the name is what GetEnumValue returns; adding the
        /// same value twice throws.
        /// </summary>
        public void AddEnumValue(string value, string name)
        {
            EnumValues.Add(value, name);
        }

        public string GetEnumValue(string value)
        {
            return EnumValues[value];
        }
    }

    public class DesignedEntityType
    {

        /// <summary>
        /// Parallel arrays indexed by field id, all created with length fieldCount in the
        /// constructor.
        /// </summary>
        private bool[] fieldStates;
        private DesignedAccess[] fieldAccess;
        private bool[] fieldLazy;
        private int[] fieldType;
        private String[] fieldDataType;
        private String[] fieldReturnDataType;
        private bool[] fieldCollection;
        private int type_;
        private int fieldCount_;
        private string name;

        private List<int> derivedTypes;
        private int rootType;
        private int primaryKey;

        private bool holdableByServer, holdableByClient;

        public DesignedEntityType(int type, int fieldCount, string name)
        {
            // -1 means no primary key field has been set; getPrimaryKeyField returns -1 until
            // setPrimaryKeyField is called.
            primaryKey = -1;
            rootType = 0;
            derivedTypes = new List<int>();

            this.name = name;
            fieldStates = new bool[fieldCount];
            fieldAccess = new DesignedAccess[fieldCount];
            fieldLazy = new bool[fieldCount];
            fieldCollection = new bool[fieldCount];
            fieldDataType = new string[fieldCount];
            fieldReturnDataType = new string[fieldCount];
            fieldType = new int[fieldCount];

            for (int i = 0; i < fieldCount; i++)
            {
                // Each field gets its own DesignedAccess, so role tables are never shared between
                // fields; the field name is stored there too, which is why setFieldName and
                // getFieldName go through fieldAccess.
                fieldAccess[i] = new DesignedAccess(name);
            }

            type_ = type;
            fieldCount_ = fieldCount;
        }

        /// <summary>
        /// sOc selects which flag is written: true sets holdableByServer, false sets
        /// holdableByClient, so setHoldableByServerOrClient(false, true) marks the type holdable by
        /// clients only.
        /// </summary>
        public void setHoldableByServerOrClient(bool sOc, bool holdable)
        {
            if (sOc)
                holdableByServer = holdable;
            else
                holdableByClient = holdable;
        }

        public bool isHoldableByServerOrClient(bool p)
        {
            if (p)
                return holdableByServer;
            else
                return holdableByClient;
        }

        public void setRootType(int type)
        {
            this.rootType = type;
        }

        public int getRootType()
        {
            return rootType;
        }

        public void addDerivedType(int type)
        {
            derivedTypes.Add(type);
        }

        public bool isDerivedType(int type)
        {
            return derivedTypes.Contains(type);
        }

        public string getName()
        {
            return name;
        }

        public int getType()
        {
            return type_;
        }

        public void setPrimaryKeyField(int id)
        {
            primaryKey = id;
        }

        public int getPrimaryKeyField()
        {
            return primaryKey;
        }

        public void setFieldCollection(int id, bool col)
        {
            fieldCollection[id] = col;
        }

        public bool getFieldCollection(int id)
        {
            return fieldCollection[id];
        }

        public void setFieldReturnDataType(int id, string typeName)
        {
            fieldReturnDataType[id] = typeName;
        }

        public string getFieldReturnDataType(int id)
        {
            return fieldReturnDataType[id];
        }

        public void setFieldDataType(int id, string typeName)
        {
            fieldDataType[id] = typeName;
        }

        public string getFieldDataType(int id)
        {
            return fieldDataType[id];
        }

        public void setFieldName(int id, string name)
        {
            fieldAccess[id].FieldName = name;
        }

        public string getFieldName(int id)
        {
            return fieldAccess[id].FieldName;
        }

        public void setFieldType(int id, int type)
        {
            fieldType[id] = type;
        }

        public int getFieldType(int id)
        {
            return fieldType[id];
        }

        /// <summary>
        /// Field state and lazy flags are only ever set to true here; nothing in this class clears
        /// them.
        /// </summary>
        public void setFieldState(int id)
        {
            fieldStates[id] = true;
        }

        public bool hasFieldState(int id)
        {
            return fieldStates[id];
        }

        /// <summary>
        /// The int is cast straight to DesignedAccessLevel and stored in the slot for roleId in
        /// this field's write table.
        /// </summary>
        public void setFieldWAccess(int id, int roleId, int type)
        {
            fieldAccess[id].WAccess[roleId] = (DesignedAccessLevel)type;
        }

        public void setFieldLAccess(int id, int roleId, int type)
        {
            fieldAccess[id].LAccess[roleId] = (DesignedAccessLevel)type;
        }

        public void setFieldRAccess(int id, int roleId, int type)
        {
            fieldAccess[id].RAccess[roleId] = (DesignedAccessLevel)type;
        }

        public DesignedAccess getFieldAccess(int id)
        {
            return fieldAccess[id];
        }

        public void setFieldLazy(int id)
        {
            fieldLazy[id] = true;
        }

        public bool isFieldLazy(int id)
        {
            return fieldLazy[id];
        }

        public int getFieldCount()
        {
            return fieldCount_;
        }
    }

    /// <summary>
    /// Pairs a role id and name with an entity type id, a uint like the keys of
    /// DesignedDefinitions.definitions.
    /// </summary>
    public class DesignedRoleType
    {
        private byte Id;
        public String Name;
        public uint EntityType;

        public DesignedRoleType(byte id, String name, uint entityType)
        {
            Id = id;
            Name = name;
            EntityType = entityType;
        }
    }
}
