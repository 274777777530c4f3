/*
 * Wraps the sprite on its own GameObject in a SpriteComponent, which Enable and Disable toggle.
 */
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors.ContentComponents;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicConnectors.ContentComponents;
using RENSAREN.Core.Compability.Logging;
using UnityEngine;
using Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors;

namespace Dalvevio.Unity.Implementations.Adaptions.LogicConnection.LogicConnectors
{
	[AddComponentMenu("NGUI/ToLogic/Sprite Connector")]
	public class SpriteLogicConnectionComponent : AnLogicConnectionComponent, ISpriteLogicConnectionComponent
	{
		public override string TemplateName { get { return "Sprite"; } }

		protected override void Awake()
		{
			base.Awake();
			Sprite = new SpriteComponent(GameObject);
		}

		protected override void Disable()
		{
			// When the wrapper has not been created, a warning is logged and nothing else happens,
			// instead of throwing.
			if (Sprite != null)
			{
				Sprite.Disable();
			}
			else
			{
				Logger.Warning("SpriteLogicConnectionComponent.Disable(): Sprite is null!");
			}
		}
		
		protected override void Enable()
		{
			if (Sprite != null)
			{
				Sprite.Enable();
			}
			else
			{
				Logger.Warning("SpriteLogicConnectionComponent.Enable(): Sprite is null!");
			}
		}

		public ISpriteComponent Sprite { get; private set; }
	}
}
