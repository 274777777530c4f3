/*
 * Describes an aether shell category by a name and a Color, and hands both to the base class's
 * member map under matching string keys.
 */
using System.Collections.Generic;
using JsonFx.Json;
using UnityEngine;

namespace RENSAREN.ServerClientCommons.Interfaces.VisualGameworld
{
	public class AetherShellCategory : APresentationData, IAetherShellCategory
	{
		private string mName;
		public string Name
		{
			get
			{
				return mName;
			}
			set
			{
				mName = value;
			}
		}


		private Color mColor;
		public Color Color
		{
			get
			{
				return mColor;
			}
			set
			{
				mColor = value;
			}
		}

		/// <summary>
		/// Keys are literal strings, so renaming Name or Color means changing this map too.
		/// </summary>
		protected override IEnumerable<KeyValuePair<string, SerializableMember>> GetSubclassMembers()
		{
			return new Dictionary<string, SerializableMember>
			{
				{ "Name", new SerializableMember(this, "Name") },
				{ "Color", new SerializableMember(this, "Color") }
			};
		}
	}
}
