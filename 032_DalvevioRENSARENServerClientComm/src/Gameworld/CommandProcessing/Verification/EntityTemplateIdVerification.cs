/*
 * Accepts an entity only when it has a template reference component whose Reference equals
 * TemplateId.
 */
using Dalvevio.Core.Compatibility.Annotations.ReSharper;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    public class EntityTemplateIdVerification : IVerification<Entity>
    {
        [UsedImplicitly]
        public EntityTemplateIdVerification() { }

        public EntityTemplateIdVerification(int templateId)
        {
            TemplateId = templateId;
        }

        public int TemplateId { get; set; }

        public bool Verify(Entity value, VerificationContext context)
        {
            TemplateReferenceComponent templateReferenceComponent;
            // Entities without the component fail. The && ensures Reference is read only after
            // TryGetComponent has succeeded.
            return value.TryGetComponent(out templateReferenceComponent) && templateReferenceComponent.Reference == TemplateId;
        }
    }
}
