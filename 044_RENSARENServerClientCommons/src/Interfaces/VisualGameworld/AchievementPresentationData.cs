using System.Collections.Generic;
using JsonFx.Json;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	/// <summary>
	/// Presentation data for one achievement. Only the members listed in GetSubclassMembers are
	/// placed in the member map handed to the base class.
	/// </summary>
	public class AchievementPresentationData : APresentationData
	{

		private bool mIsHidden;
		/// <summary>
		/// Determines whether the achievement is hidden or not.
		/// </summary>
		public bool IsHidden
		{
			get
			{
				return this.mIsHidden;
			}
			set
			{
				mIsHidden = value;
			}
		}
		private string mTitle;
		/// <summary>
		/// Translatable text to the title of the achievement.
		/// </summary>
		public string Title
		{
			get
			{
				return this.mTitle;
			}
			set
			{
				mTitle = value;
			}
		}
		private string mDescription;
		/// <summary>
		/// Translatable text to the description of the achievement.
		/// </summary>
		public string Description
		{
			get
			{
				return this.mDescription;
			}
			set
			{
				mDescription = value;
			}
		}
		private string mIcon;
		/// <summary>
		/// The texture of the achievement icon.
		/// </summary>
		public string Icon
		{
			get
			{
				return this.mIcon;
			}
			set
			{
				mIcon = value;
			}
		}
		private string mUnlockIcon;
		/// <summary>
		/// The texture of the unlocked achievement icon.
		/// </summary>
		public string UnlockIcon
		{
			get
			{
				return this.mUnlockIcon;
			}
			set
			{
				mUnlockIcon = value;
			}
		}
		private string mUnlockDescription;
		/// <summary>
		/// Translatable text to the unlock description.
		/// </summary>
		public string UnlockDescription
		{
			get
			{
				return this.mUnlockDescription;
			}
			set
			{
				mUnlockDescription = value;
			}
		}
		/// <summary>
		/// Nullable, so "no follow-up" can be told apart from an achievement whose id is 0.
		/// </summary>
		private ulong? mFollowUpId;
		/// <summary>
		/// ID of the achievement that comes after this one in the same line.
		/// </summary>
		public ulong? FollowUpId
		{
			get
			{
				return this.mFollowUpId;
			}
			set
			{
				mFollowUpId = value;
			}
		}
		private string mUnlockTitle;
		/// <summary>
		/// Translatable text to the unlock title.
		/// </summary>
		public string UnlockTitle
		{
			get
			{
				return this.mUnlockTitle;
			}
			set
			{
				mUnlockTitle = value;
			}
		}
		/// <summary>
		/// Each key repeats the property name passed to SerializableMember. A property added to
		/// this class but left out here is not in the returned map.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			// A new dictionary is built on every call. A repeated key makes the collection
			// initializer throw ArgumentException at runtime.
			return new Dictionary<string, SerializableMember>
			{
				{
					"IsHidden",
					new SerializableMember(this, "IsHidden")
				},
				{
					"Title",
					new SerializableMember(this, "Title")
				},
				{
					"Description",
					new SerializableMember(this, "Description")
				},
				{
					"Icon",
					new SerializableMember(this, "Icon")
				},
				{
					"UnlockIcon",
					new SerializableMember(this, "UnlockIcon")
				},
				{
					"UnlockDescription",
					new SerializableMember(this, "UnlockDescription")
				},
				{
					"FollowUpId",
					new SerializableMember(this, "FollowUpId")
				},
				{
					"UnlockTitle",
					new SerializableMember(this, "UnlockTitle")
				}
			};
		}
	}
}
