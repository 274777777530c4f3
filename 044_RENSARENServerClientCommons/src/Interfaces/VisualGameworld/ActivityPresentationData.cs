using Dalvevio.Core.Compatibility.Serialization;
using JsonFx.Json;
using System.Collections.Generic;
using System.Linq;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	/// <summary>
	/// Presentation data for an activity. It holds display texts, icons, the prefabs used for
	/// targeting and area-of-effect previews, and card textures.
	/// </summary>
	public class ActivityPresentationData : APresentationData
	{

		private string mDisplayName;
		/// <summary>
		/// Translatable text of the display name.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return this.mDisplayName;
			}
			set
			{
				this.mDisplayName = value;
			}
		}

		private string mIcon;
		/// <summary>
		/// Path to the icon.
		/// </summary>
		public string Icon
		{
			get {
				return this.mIcon;
			}
			set {
				this.mIcon = value;
			}
		}

		private string mShortDescription;
		/// <summary>
		/// Translatable text of the description.
		/// </summary>
		public string ShortDescription
		{
			get {
				return this.mShortDescription;
			}
			set {
				this.mShortDescription = value;
			}
		}

		private string mAvailableTargetPrefab;
		/// <summary>
		/// Prefab that shows where the activity can be executed.
		/// </summary>
		public string AvailableTargetPrefab
		{
			get {
				return this.mAvailableTargetPrefab;
			}
			set {
				this.mAvailableTargetPrefab = value;
			}
		}

		/// <summary>
		/// The valid, anchor and invalid area-of-effect prefabs are three separate members. Each
		/// one needs its own entry in GetSubclassMembers.
		/// </summary>
		private string mAreaOfEffectValidPrefab;
		/// <summary>
		/// Prefab that positions the area of effect visualization.
		/// Used to show that an active skill will affect something when used.
		/// </summary>
		public string AreaOfEffectValidPrefab
		{
			get {
				return this.mAreaOfEffectValidPrefab;
			}
			set {
				this.mAreaOfEffectValidPrefab = value;
			}
		}
		private string mAreaOfEffectAnchorPrefab;
		/// <summary>
		/// Prefab that positions the area of effect anchor visualization.
		/// Used to show that an active skill will be used from that specific position.
		/// </summary>
		public string AreaOfEffectAnchorPrefab
		{
			get {
				return this.mAreaOfEffectAnchorPrefab;
			}
			set {
				this.mAreaOfEffectAnchorPrefab = value;
			}
		}
		private string mAreaOfEffectInvalidPrefab;
		/// <summary>
		/// Prefab that positions the area of effect visualization.
		/// Used to show that an active skill will not affect something when used.
		/// </summary>
		public string AreaOfEffectInvalidPrefab
		{
			get {
				return this.mAreaOfEffectInvalidPrefab;
			}
			set {
				this.mAreaOfEffectInvalidPrefab = value;
			}
		}

		private string mVisualActivity;
		/// <summary>
		/// Path to the timeline for the activity.
		/// </summary>
		public string VisualActivity
		{
			get { 
				return this.mVisualActivity; 
			}
			set { 
				this.mVisualActivity = value; 
			}
		}

		private string mUIAssistText;
		/// <summary>
		/// Translatable text of the UIAssist-Text.
		/// </summary>
		public string UIAssistText
		{
			get 
			{
				return this.mUIAssistText; 
			}
			set { 
				this.mUIAssistText = value; 
			}
		}

		private string mLongDescription;
		/// <summary>
		/// Translatable text of the long description.
		/// </summary>
		public string LongDescription
		{
			get 
			{ 
				return this.mLongDescription; 
			}
			set 
			{ 
				this.mLongDescription = value; 
			}
		}

		/// <summary>
		/// This is a whole AetherShellCategory object, not an id, so its Name and Color travel with
		/// the activity. It stays null until it is assigned.
		/// </summary>
		private AetherShellCategory mCategory;
		/// <summary>
		/// Category of the aether shell.
		/// </summary>
		public AetherShellCategory Category
		{
			get { 
				return this.mCategory; 
			}
			set { 
				this.mCategory = value; 
			}
		}

		private string mOutlinePrefab;
		/// <summary>
		/// Path of the prefab that is used for outlining characters hit by the skill.
		/// </summary>
		public string OutlinePrefab
		{
			get { 
				return this.mOutlinePrefab;
			}
			set { 
				this.mOutlinePrefab = value; 
			}
		}

		/// <summary>
		/// No range is enforced here. Any float, including negative values, is stored as given.
		/// </summary>
		private float mStrength;
		/// <summary>
		/// A value for the strength of an aether shell.
		/// </summary>
		public float Strength
		{
			get { 
				return this.mStrength;
			}
			set { 
				this.mStrength = value; 
			}
		}

		private string mCardFrameTexture;
		/// <summary>
		/// The texture to use for a card frame.
		/// </summary>
		public string CardFrameTexture
		{
			get { 
				return this.mCardFrameTexture;
			}
			set { 
				this.mCardFrameTexture = value; 
			}
		}

		private string mBackgroundTexture;
		/// <summary>
		/// The texture to use for a card background.
		/// </summary>
		public string BackgroundTexture
		{
			get { 
				return this.mBackgroundTexture;
			}
			set { 
				this.mBackgroundTexture = value; 
			}
		}

		private bool mHideIfNotOwned;
		/// <summary>
		/// Specifies whether this shell should be hidden instead of shown as locked
		/// when it is not owned.
		/// </summary>
		public bool HideIfNotOwned
		{
			get { 
				return this.mHideIfNotOwned; 
			}
			set { 
				this.mHideIfNotOwned = value;
			}
		}

		/// <summary>
		/// An id of other presentation data, not the data itself. It is 0 until it is set.
		/// </summary>
		private ulong mThankYouData;
		/// <summary>
		/// Id of the thank you notification presentation data.
		/// </summary>
		public ulong ThankYouData
		{
			get { 
				return this.mThankYouData; 
			}
			set { 
				this.mThankYouData = value; 
			}
		}

		/// <summary>
		/// The names are plain strings, so a misspelt or renamed property is not caught at compile
		/// time. The listing order differs from the declaration order.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			return new MemberMapBuilder<ActivityPresentationData>(this)
				.Property("Icon")
				.Property("DisplayName")
				.Property("ShortDescription")
				.Property("AvailableTargetPrefab")
				.Property("OutlinePrefab")
				.Property("AreaOfEffectValidPrefab")
				.Property("AreaOfEffectAnchorPrefab")
				.Property("AreaOfEffectInvalidPrefab")
				.Property("VisualActivity")
				.Property("UIAssistText")
				.Property("LongDescription")
				.Property("Category")
				.Property("Strength")
				.Property("BackgroundTexture")
				.Property("HideIfNotOwned")
				.Property("CardFrameTexture")
				.Property("ThankYouData")
				.Build();
		}
	}
}
