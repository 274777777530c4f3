/*
 * Holds the display data of an agent: translatable texts, icons, timelines, skin and score ids,
 * strength values and its faction, each kept in a plain backing field. The death and aether
 * timelines fall back to the main visual activity when no value of their own was set. The base
 * class gets every property through GetSubclassMembers, built with MemberMapBuilder, where
 * ScoreIds is registered as an int list. Only ScoreIds gets a value on construction, so the other
 * reference-typed members stay null until assigned.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;
using Dalvevio.Core.Compatibility.Serialization;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	public class AgentPresentationData : APresentationData
	{
		/// <summary>
		/// A newly built instance therefore has an empty, non-null ScoreIds list, though the setter
		/// can still replace it with null.
		/// </summary>
		public AgentPresentationData()
		{
			ScoreIds = new List<int>();
		}

		/// <summary>
		/// Backing fields of DeathTimeline and AetherTimeline, where null means that VisualActivity
		/// is used instead.
		/// </summary>
		private string mDeathTimeline;
		private string mAetherTimeline;

		private string mDisplayName;
		public string DisplayName
		{
			get
			{
				return mDisplayName;
			}
			set
			{
				mDisplayName = value;
			}
		}

		private float mMovementSpeed;
		public float MovementSpeed
		{
			get
			{
				return mMovementSpeed;
			}
			set
			{
				mMovementSpeed = value;
			}
		}
		private string mVisualActivity;
		public string VisualActivity
		{
			get
			{
				return mVisualActivity;
			}
			set
			{
				mVisualActivity = value;
			}
		}

		/// <summary>
		/// Returns the stored value when it is not null, and otherwise VisualActivity: with no
		/// death timeline set and VisualActivity "Walk", this returns "Walk". An empty string
		/// counts as set and is returned as is.
		/// </summary>
		public string DeathTimeline
		{
			get
			{
				return mDeathTimeline ?? VisualActivity;
			}
			set
			{
				mDeathTimeline = value;
			}
		}

		/// <summary>
		/// Uses the same fallback as DeathTimeline, so setting null makes the getter report
		/// VisualActivity and a null cannot be read back while VisualActivity has a value.
		/// </summary>
		public string AetherTimeline
		{
			get
			{
				return mAetherTimeline ?? VisualActivity;
			}
			set
			{
				mAetherTimeline = value;
			}
		}


		private string mRandomVisualActivity;
		public string RandomVisualActivity
		{
			get
			{
				return mRandomVisualActivity;
			}
			set
			{
				mRandomVisualActivity = value;
			}
		}

		private string mDescription;
		/// <summary>
		/// short description
		/// </summary>
		public string Description
		{
			get
			{
				return mDescription;
			}
			set
			{
				mDescription = value;
			}

		}

		private string mIcon;
		public string Icon
		{
			get
			{
				return mIcon;
			}
			set
			{
				mIcon = value;
			}
		}

		/// <summary>
		/// Maps a string key to a Rectangle and is null until assigned, because the constructor
		/// leaves it unset.
		/// </summary>
		private Dictionary<string, Rectangle> mIconViews;
		public Dictionary<string, Rectangle> IconViews
		{
			get
			{
				return mIconViews;
			}
			set
			{
				mIconViews = value;
			}
		}

		private string mLongDescription;
		public string LongDescription
		{
			get
			{
				return mLongDescription;
			}
			set
			{
				mLongDescription = value;
			}
		}

		private string mRole;
		public string Role
		{
			get
			{
				return mRole;
			}
			set
			{
				mRole = value;
			}
		}

		private string mRotationWelcomeTitle;
		public string RotationWelcomeTitle
		{
			get
			{
				return mRotationWelcomeTitle;
			}
			set
			{
				mRotationWelcomeTitle = value;
			}
		}

		private string mRotationWelcomeDescription;
		public string RotationWelcomeDescription
		{
			get
			{
				return mRotationWelcomeDescription;
			}
			set
			{
				mRotationWelcomeDescription = value;
			}
		}

		private string mRotationDismissalTitle;
		public string RotationDismissalTitle
		{
			get
			{
				return mRotationDismissalTitle;
			}
			set
			{
				mRotationDismissalTitle = value;
			}
		}

		private string mRotationDismissalDescription;
		public string RotationDismissalDescription
		{
			get
			{
				return mRotationDismissalDescription;
			}
			set
			{
				mRotationDismissalDescription = value;
			}
		}

		private string mRotationDismissalKickButtonText;
		public string RotationDismissalKickButtonText
		{
			get
			{
				return mRotationDismissalKickButtonText;
			}
			set
			{
				mRotationDismissalKickButtonText = value;
			}
		}

		private string mStatement;
		public string Statement
		{
			get
			{
				return mStatement;
			}
			set
			{
				mStatement = value;
			}
		}

		/// <summary>
		/// Holds a whole FactionPresentationData object rather than an id, so the Faction entry in
		/// the member map refers to a nested presentation object.
		/// </summary>
		private FactionPresentationData mFaction;
		public FactionPresentationData Faction
		{
			get
			{
				return mFaction;
			}
			set
			{
				mFaction = value;
			}
		}

		private ulong mThankYouData;
		public ulong ThankYouData
		{
			get
			{
				return mThankYouData;
			}
			set
			{
				mThankYouData = value;
			}
		}

		private List<int> mScoreIds;
		public List<int> ScoreIds
		{
			get
			{
				return mScoreIds;
			}
			set
			{
				mScoreIds = value;
			}
		}

		private ulong mDefaultSkin;
		public ulong DefaultSkin
		{
			get
			{
				return mDefaultSkin;
			}
			set
			{
				mDefaultSkin = value;
			}
		}

		private string mRoleDescription;
		public string RoleDescription
		{
			get
			{
				return mRoleDescription;
			}
			set
			{
				mRoleDescription = value;
			}
		}

		private float mHealthStrength;
		public float HealthStrength
		{
			get
			{
				return mHealthStrength;
			}
			set
			{
				mHealthStrength = value;
			}
		}

		private float mDamageStrength;
		public float DamageStrength
		{
			get
			{
				return mDamageStrength;
			}
			set {
				mDamageStrength = value;
			}
		}

		private float mMovementStrength;
		public float MovementStrength
		{
			get
			{
				return mMovementStrength;
			}
			set
			{
				mMovementStrength = value;
			}
		}

		/// <summary>
		/// Null until assigned, because unlike ScoreIds it gets no empty value on construction.
		/// </summary>
		private ulong[] mSkinIds;
		public ulong[] SkinIds
		{
			get
			{
				return mSkinIds;
			}
			set
			{
				mSkinIds = value;
			}
		}

		private string mCardFrameTexture;
		public string CardFrameTexture
		{
			get
			{
				return mCardFrameTexture;
			}
			set
			{
				mCardFrameTexture = value;
			}
		}
		
		private string mBackgroundTexture;
		public string BackgroundTexture
		{
			get
			{
				return mBackgroundTexture;
			}
			set
			{
				mBackgroundTexture = value;
			}
		}

		private string mSkinLockText;
		public string SkinLockText
		{
			get
			{
				return mSkinLockText;
			}
			set
			{
				mSkinLockText = value;
			}
		}

		/// <summary>
		/// Registers all 29 properties in an order that differs from their declaration order.
		/// ScoreIds goes through List&lt;int&gt; with a getter lambda instead of Property, so a
		/// change to its element type has to be made in the generic argument as well. Names are
		/// literal strings, so a renamed property needs its entry updated here.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			return new MemberMapBuilder<AgentPresentationData>(this)
				.Property("MovementSpeed")
				.Property("Description")
				.Property("RandomVisualActivity")
				.Property("VisualActivity")
				.Property("DeathTimeline")
				.Property("AetherTimeline")
				.Property("Icon")
				.Property("IconViews")
				.Property("LongDescription")
				.Property("Faction")
				.Property("Role")
				.Property("RotationWelcomeTitle")
				.Property("RotationWelcomeDescription")
				.Property("RotationDismissalTitle")
				.Property("RotationDismissalDescription")
				.Property("RotationDismissalKickButtonText")
				.Property("Statement")
				.Property("ThankYouData")
				.Property("DisplayName")
				.Property("SkinIds")
				.List<int>("ScoreIds", (c) => c.ScoreIds)
				.Property("DefaultSkin")
				.Property("RoleDescription")
				.Property("HealthStrength")
				.Property("DamageStrength")
				.Property("MovementStrength")
				.Property("BackgroundTexture")
				.Property("SkinLockText")
				.Property("CardFrameTexture")
				.Build();
		}
	}
}
