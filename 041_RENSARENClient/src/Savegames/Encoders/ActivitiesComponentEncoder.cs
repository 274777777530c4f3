/*
 * Overrides the default delta encoder for an activities component so that its Activities member
 * goes through the ActivityRef array helpers while all other members keep the base behaviour. Save
 * writes the full array with ToSavedValue, Load rebuilds it with LoadActivityRefs and sets it only
 * on success, and IsSupportedMember checks the member type with CheckActivityRefsParameter.
 */
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Trigger;

using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

using System.Reflection;

using WorldEntity = Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities.Entity;

namespace RENSAREN.Client.Savegames.Encoders
{
	public class ActivitiesComponentEncoder : DefaultComponentDeltaEncoder<ActivitiesComponent>
	{
		protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, ActivitiesComponent instance, ActivitiesComponent template, string fieldName, System.Type valueType, object instanceValue)
		{
			// The array is written in full every time; the template is not consulted for this
			// field.
			if (fieldName == "Activities")
			{
				return instance.Activities.ToSavedValue(valueFactory);
			}

			return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
		}

		protected override bool ApplyLoadedMember(ActivitiesComponent instance, System.Action<object> setValue, System.Func<object> getValue, string fieldName, System.Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
		{
			if (fieldName == "Activities")
			{
				ActivityRef[] activities;
				// The field name and this method's name are passed to the helper together with the
				// data.
				if (loadedValue.LoadActivityRefs(fieldName, nameof(ActivitiesComponentEncoder) + "." + nameof(ApplyLoadedMember), out activities))
				{
					setValue(activities);
					return true;
				}

				// When the helper reports failure, the member is left unset and false is returned
				// instead of deferring to the base class.
				return false;
			}

			return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
		}

		public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, System.Type memberType)
		{
			string memberName = memberInfo.Name;

			if (memberName == "Activities")
			{
				// Only the member type is checked, against an ActivityRef array on this component
				// type.
				return this.CheckActivityRefsParameter<ActivitiesComponent, ActivityRef[]>(memberType);
			}

			return base.IsSupportedMember(templateStorage, memberInfo, memberType);
		}
	}
}
