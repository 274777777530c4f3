/*
 * Holds a trigger activity's context as two keyed stores, one of numbers and one of strings. Both
 * stores are serialized by protobuf and by FullSerializer. Getters return a default and log a
 * warning when a key is missing. Add methods overwrite existing keys and also warn. Integers are
 * stored as floats and truncated when read back, so int and float entries share one key space. A
 * subclass supplies the dictionaries, and they are kept by reference: later additions go straight
 * into the caller's instances, including any comparer they were created with.
 */
using System.Collections.Generic;
using ProtoBuf;
using RENSAREN.Core.Compatibility.Logging;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger
{
	/// <summary>
	/// Tag 110 lets protobuf serialize and rebuild the derived TriggerActivityContext through this
	/// base type.
	/// </summary>
	[ProtoContract]
	[ProtoInclude(110, typeof(Dalvevio.RENSAREN.ServerClientCommons.Trigger.TriggerActivityContext))]
	public abstract class ATriggerActivityContext : ITriggerActivityContext
	{
        [fsProperty]
        [ProtoMember(1)]
	    private readonly Dictionary<string, float> mNumberContext;

        [fsProperty]
        [ProtoMember(2)]
	    private readonly Dictionary<string, string> mStringContext;

        protected ATriggerActivityContext(Dictionary<string, float> numberContext, Dictionary<string, string> stringContext)
        {
            mNumberContext = numberContext;
            mStringContext = stringContext;
        }

        public bool HasString(string identifier)
		{
			return mStringContext.ContainsKey(identifier);
		}

        public bool HasNumber(string identifier)
		{
			return mNumberContext.ContainsKey(identifier);
		}

        /// <summary>
        /// When the key is missing, returns false and sets value to 0 without a warning, because
        /// HasNumber is checked before GetNumberAsFloat runs.
        /// </summary>
        public bool TryGetNumberAsFloat(string id, out float value)
		{
            value = 0f;

			if (HasNumber(id))
			{
                value = GetNumberAsFloat(id);
				return true;
			}

			return false;
		}

        /// <summary>
        /// Same pattern as the float version, so the result is truncated to an int, and a missing
        /// key gives false and 0 with no log entry.
        /// </summary>
        public bool TryGetNumberAsInt(string id, out int value)
        {
            value = 0;

            if (HasNumber(id))
            {
                value = GetNumberAsInt(id);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the backing dictionary itself rather than a snapshot, so adding a string while
        /// this result is being enumerated throws InvalidOperationException.
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> GetAllStringParameters()
	    {
            return mStringContext;
	    }

        public IEnumerable<KeyValuePair<string, float>> GetAllFloatParameters()
	    {
            return mNumberContext;
	    }

		/// <summary>
		/// A missing key and a stored empty string both return "", so callers that must tell them
		/// apart check HasString first.
		/// </summary>
		public string GetString(string identifier)
		{
            if (mStringContext.ContainsKey(identifier))
			{
                return mStringContext[ identifier ];
			}
            else
            {
                Logger.Default.Warning("ATriggerActivityContext.GetString(): Not able to retrieve context StringEntry with ID '{0}', returning Default instead", identifier);
            }
            return "";
		}

        /// <summary>
        /// Indexer assignment inserts or replaces the entry; the warning is logged only when the
        /// key already exists.
        /// </summary>
        public void AddString(string identifier, string value)
        {
            if (mStringContext.ContainsKey(identifier))
            {
                Logger.Default.Warning("ATriggerActivityContext.AddString(): Key {0} already present. Value will be overwritten.", identifier);
            }
            mStringContext[identifier] = value;
        }

        public float GetNumberAsFloat(string identifier)
        {
            if (mNumberContext.ContainsKey(identifier))
            {
                return mNumberContext[identifier];
            }
            else
            {
                Logger.Default.Warning("ATriggerActivityContext.GetNumberAsFloat(): Not able to retrieve context IntEntry with ID '{0}', returning Default instead", identifier);
            }
            return 0.0f;
        }
		
        public void AddNumber(string identifier, float value)
		{
			if (mNumberContext.ContainsKey(identifier))
			{
                Logger.Default.Warning("ATriggerActivityContext.AddNumber(float): Key {0} already present. Value will be overwritten.", identifier);
			}
            mNumberContext[identifier] = value;
		}

        /// <summary>
        /// The explicit cast truncates toward zero: a stored 2.7 returns 2 and -2.7 returns -2.
        /// </summary>
        public int GetNumberAsInt(string identifier)
        {
            if (mNumberContext.ContainsKey(identifier))
            {
                return (int)mNumberContext[identifier];
            }
            else
            {
                Logger.Default.Warning("ATriggerActivityContext.GetNumberAsFloat(): Not able to retrieve context IntEntry with ID '{0}', returning Default instead", identifier);
            }
            return 0;
        }

        /// <summary>
        /// The int is widened to float, so values above 2^24 can lose precision; for example,
        /// 16777217 is stored as 16777216.
        /// </summary>
        public void AddNumber(string identifier, int value)
		{
            if (mNumberContext.ContainsKey(identifier))
			{
                Logger.Default.Warning("ATriggerActivityContext.AddNumber(int): Key {0} already present. Value will be overwritten.", identifier);
			}
            mNumberContext[identifier] = value;
		}
   	}
}
