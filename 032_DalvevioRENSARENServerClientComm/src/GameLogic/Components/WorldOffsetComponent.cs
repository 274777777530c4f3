/*
 * Two components for placing objects in the world. WorldOffsetComponent carries a throw direction
 * and is tagged as a component added at runtime for savegames. WorldOffsetConfigComponent holds
 * position, rotation, scale, a random offset, an offset length and a random-rotation flag. Each
 * Instantiate copies every member into a new instance, and all members are tagged to stay out of
 * savegames.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using FullSerializer;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;

namespace Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components {
	[SavegameRuntimeAddedComponent]
	public class WorldOffsetComponent : IInstantiableComponent {
		
		[IgnoreInSavegame]
		public Vector3D ThrowDirection;

		public object Instantiate() {
			return new WorldOffsetComponent {
				ThrowDirection = ThrowDirection
			};
		}
	}

	public class WorldOffsetConfigComponent : IInstantiableComponent {
		[IgnoreInSavegame]
		public SerializableVector3 Position { get; set; } = new SerializableVector3( 0f, 0, 0 );

		[IgnoreInSavegame]
		public SerializableVector3 Rotation { get; set; } = new SerializableVector3( 0f, 0, 0 );

		[IgnoreInSavegame]
		public SerializableVector3 Scale { get; set; } = new SerializableVector3( 1f, 1f, 1f );

		[IgnoreInSavegame]
		public SerializableVector3 AdditionalRandomOffset { get; set; } = new SerializableVector3( 0f, 0, 0 );

		/// <summary>
		/// A public field, not a property, defaulting to 0.25.
		/// </summary>
		[IgnoreInSavegame]
		public float OffsetLength = 0.25f;
		[IgnoreInSavegame]
		public bool HasAdditionalRandomRotation { get; set; }

		public object Instantiate() {
			return new WorldOffsetConfigComponent { Position = Position, Rotation = Rotation, Scale = Scale, AdditionalRandomOffset = AdditionalRandomOffset, OffsetLength = OffsetLength, HasAdditionalRandomRotation = HasAdditionalRandomRotation };
		}
	}
}
