/*
 * Creates the saved values the serializers consume and gives each distinct referenced object a
 * stable integer id. CreateObject<T> and CreateReference share one id table, so an object that is
 * saved once and referenced elsewhere gets the same id in both places.
 */
using System.Collections.Generic;
using RENSAREN.Client.Savegames.Debugging;

namespace RENSAREN.Client.Savegames.Saving
{
	public class SavegameValueFactory : ISavegameValueFactory
	{
		private int mNextFreeId;
		/// <summary>
		/// Keyed by the object itself through its own Equals and GetHashCode; ids start at 0 and go
		/// up by one for each new object.
		/// </summary>
		private readonly Dictionary<object, int> mInternalReferenceId = new Dictionary<object, int>();

		public SavedObject CreateObject<T>(T value) where T : class
		{
			var id = GetOrCreateReferenceId(value);
			var savedObject = new SavedObject();
			// The id sits under the name __id__, so a second Store of that name on this object
			// throws.
			savedObject.Store("__id__", CreateInt(id));
			return savedObject;
		}

		public SavedObject CreateObject()
		{
			return new SavedObject();
		}

		public SavedInt CreateInt(int value)
		{
			return new SavedInt(value);
		}

		public SavedFloat CreateFloat(float value)
		{
			return new SavedFloat(value);
		}

		public SavedArray CreateArray()
		{
			return new SavedArray();
		}

		public ISavedValue CreateReference<T>(T value) where T : class
		{
			// A null target becomes SavedNull instead of a reference and uses up no id.
			if (value == null)
			{
				return CreateNull();
			}
			return new SavedReference(GetOrCreateReferenceId(value));
		}

		public SavedString CreateString(string value)
		{
			return new SavedString(value);
		}

		public SavedBool CreateBool(bool value)
		{
			return new SavedBool(value);
		}

		public SavedNull CreateNull()
		{
			return new SavedNull();
		}

		public SavedDebugInfo CreateDebugInfo<T>(T debugInfo) where T : SavegameDebugInfo, new()
		{
			return new SavedDebugInfo(debugInfo);
		}

		public SavedStructuredData CreateStructureData<T>(T data) where T : class, new()
		{
			return new SavedStructuredData(data);
		}

		private int GetOrCreateReferenceId<T>(T value) where T : class
		{
			var id = 0;

			if (!mInternalReferenceId.TryGetValue(value, out id))
			{
				id = mNextFreeId++;
				mInternalReferenceId[value] = id;
			}

			return id;
		}
	}

}
