/*
 * Holds only delegate declarations, nested in one class so that other code names them as
 * Delegates.void_uint64 and so on; nothing here is called or stored.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
    /// <summary>
    /// Event handler signatures of the generated skeletons. A name lists the argument types in
    /// order after "void_" (WString and String are strings, Date a DateTime); the static variants
    /// end with the sending object as an extra last argument.
    /// </summary>
    public class Delegates
    {
        public delegate void void_();
        public delegate void void_ClientSkeleton(ClientSkeleton arg1);
        /// <summary>
        /// Date maps to System.DateTime, written out in full because this file has no using
        /// directives.
        /// </summary>
        public delegate void void_Date(System.DateTime arg1);
        public delegate void void_Date_IGameClientConnection(System.DateTime arg1, IGameClientConnection arg2);
        /// <summary>
        /// The four arguments follow the order of the name: the account object, the meta-gameplay
        /// object, a string for WString, then the DateTime.
        /// </summary>
        public delegate void void_IAccountCommunicationObject_IMetaGameplayCommunicationObject_WString_Date(IAccountCommunicationObject arg1, IMetaGameplayCommunicationObject arg2, string arg3, System.DateTime arg4);
        public delegate void void_IAccountCommunicationObject_IMetaGameplayCommunicationObject_WString_Date_IGameClientConnection(IAccountCommunicationObject arg1, IMetaGameplayCommunicationObject arg2, string arg3, System.DateTime arg4, IGameClientConnection arg5);
        public delegate void void_IGameClientConnection(IGameClientConnection arg1);
        public delegate void void_IGameClientConnection_ClientSkeleton(IGameClientConnection arg1, ClientSkeleton arg2);
        public delegate void void_IGameworldCommunicationObject(IGameworldCommunicationObject arg1);
        public delegate void void_IMissionInstanceCommunicationObject(IMissionInstanceCommunicationObject arg1);
        public delegate void void_MissionInfo(MissionInfo arg1);
        public delegate void void_MissionInfo_IMetaGameplayCommunicationObject(MissionInfo arg1, IMetaGameplayCommunicationObject arg2);
        /// <summary>
        /// void_String and void_WString have the same signature but are distinct delegate types. A
        /// method group fits both, yet an instance of one cannot be assigned to a variable of the
        /// other without wrapping it in a new delegate.
        /// </summary>
        public delegate void void_String(string arg1);
        public delegate void void_String_ClientSkeleton(string arg1, ClientSkeleton arg2);
        public delegate void void_WString(string arg1);
        public delegate void void_WString_IMetaGameplayCommunicationObject(string arg1, IMetaGameplayCommunicationObject arg2);
        /// <summary>
        /// uint64 maps to ulong, an unsigned 64-bit value ranging from 0 to 18446744073709551615.
        /// </summary>
        public delegate void void_WString_uint64(string arg1, ulong arg2);
        public delegate void void_WString_uint64_IMetaGameplayCommunicationObject(string arg1, ulong arg2, IMetaGameplayCommunicationObject arg3);
        /// <summary>
        /// boolean maps to bool, and the second argument is a ulong, as in void_uint64.
        /// </summary>
        public delegate void void_boolean_uint64(bool arg1, ulong arg2);
        public delegate void void_boolean_uint64_IGameworldCommunicationObject(bool arg1, ulong arg2, IGameworldCommunicationObject arg3);
        /// <summary>
        /// int32 maps to int, and the three ints keep the order the name lists.
        /// </summary>
        public delegate void void_int32_int32_int32(int arg1, int arg2, int arg3);
        public delegate void void_int32_int32_int32_IGameworldCommunicationObject(int arg1, int arg2, int arg3, IGameworldCommunicationObject arg4);
        /// <summary>
        /// SeedPackage comes after the three ints, matching its place in the name.
        /// </summary>
        public delegate void void_int32_int32_int32_SeedPackage(int arg1, int arg2, int arg3, SeedPackage arg4);
        public delegate void void_int32_int32_int32_SeedPackage_IGameworldCommunicationObject(int arg1, int arg2, int arg3, SeedPackage arg4, IGameworldCommunicationObject arg5);
        public delegate void void_int32_int32_int32_int32_SeedPackage(int arg1, int arg2, int arg3, int arg4, SeedPackage arg5);
        public delegate void void_int32_int32_int32_int32_SeedPackage_IGameworldCommunicationObject(int arg1, int arg2, int arg3, int arg4, SeedPackage arg5, IGameworldCommunicationObject f);
        public delegate void void_uint64(ulong arg1);
        public delegate void void_uint64_IGameworldCommunicationObject(ulong arg1, IGameworldCommunicationObject arg2);
        /// <summary>
        /// float32 maps to float, a single-precision value.
        /// </summary>
        public delegate void void_uint64_float32(ulong arg1, float arg2);
        public delegate void void_uint64_float32_IGameworldCommunicationObject(ulong arg1, float arg2, IGameworldCommunicationObject arg3);
        /// <summary>
        /// Five arguments in name order: a ulong, three ints, then another ulong.
        /// </summary>
        public delegate void void_uint64_int32_int32_int32_uint64(ulong arg1, int arg2, int arg3, int arg4, ulong arg5);
        public delegate void void_uint64_int32_int32_int32_uint64_IGameworldCommunicationObject(ulong arg1, int arg2, int arg3, int arg4, ulong arg5, IGameworldCommunicationObject f);
    }
}
