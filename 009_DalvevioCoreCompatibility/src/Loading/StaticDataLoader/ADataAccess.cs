/*
 * Gives subclasses typed views over an untyped IDataAccess, finding the table by record type. The
 * two-parameter form reads the table stored under TTable but exposes it as TOutput, a type TTable
 * derives from or implements.
 */
using System;

namespace Dalvevio.Core.Compatibility.Loading.StaticDataLoader
{
    [Serializable]
    public abstract class ADataAccess
    {

        protected static IDataTable<T> GetTable<T>(IDataAccess access) where T : AStaticDataRecord
        {
            return new TypedDataTable<T>(access.GetTable(typeof (T)));
        }

        protected static IDataTable<TOutput> GetTable<TTable, TOutput>(IDataAccess access)
            where TTable : AStaticDataRecord, TOutput
                where TOutput : IStaticDataRecord
                {
                    return new TypedDataTable<TOutput>(access.GetTable(typeof(TTable)));
                }
    }
}
