/*
 * Carries an effect's name, description and floating text, and hands all three to the base class's
 * member map under literal string keys.
 */
using System.Collections.Generic;
using JsonFx.Json;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	public class EffectPresentationData : APresentationData
	{
		/// <summary>
		/// Sets all three texts to empty so that a new instance has no null text, and the order of
		/// these assignments does not matter because the setters only store the value.
		/// </summary>
		public EffectPresentationData()
		{
			this.Description = string.Empty;
			this.Name = string.Empty;
			this.FloatingText = string.Empty;
		}

		private string mName;
		public string Name
		{
			get
			{
				return this.mName;
			}
			set
			{
				this.mName = value;
			}
		}

		private string mDescription;
		public string Description
		{
			get
			{
				return this.mDescription;
			}
			set
			{
				this.mDescription = value;
			}
		}

		private string mFloatingText;
		public string FloatingText
		{
			get
			{
				return this.mFloatingText;
			}
			set
			{
				this.mFloatingText = value;
			}
		}

		/// <summary>
		/// The keys are literal strings and must be edited together with any rename of these
		/// properties.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			return new Dictionary<string, SerializableMember>
			{
				{
					"Name",
					new SerializableMember(this, "Name")
				},
				{
					"Description",
					new SerializableMember(this, "Description")
				},
				{
					"FloatingText",
					new SerializableMember(this, "FloatingText")
				}
			};
		}
	}
}
