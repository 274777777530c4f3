/*
 * Saves and loads the PatrolRoutes dictionary of a patrol route runtime data component as nested
 * objects, keeping only each patrol point's execution count. Every other field is passed on to the
 * base delta encoder. On save, Diff writes one object per route key; it holds a PatrolPoints
 * object keyed by point key, and each point object holds an ExecutionCount int. On load,
 * ApplyLoadedMember rebuilds route and point data from that same layout and adds them to the
 * instance's existing dictionary. IsSupportedMember checks the dictionary type and passes the
 * route and point data types, with the member names written here, to CheckHandledMembers.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Components;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;

namespace RENSAREN.Client.Savegames.Encoders
{
    public class PatrolRouteRuntimeDataComponentEncoder : DefaultComponentDeltaEncoder<PatrolRouteRuntimeDataComponent>
    {
        protected override ISavedValue Diff(ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, PatrolRouteRuntimeDataComponent instance, PatrolRouteRuntimeDataComponent template, string fieldName, Type valueType, object instanceValue)
        {
            // This branch never reads the template, so the whole dictionary is written in full
            // each time rather than as a difference.
            if (fieldName == "PatrolRoutes")
            {
                var result = valueFactory.CreateObject();

                // Example: route "A" with point "p1" whose count is 2 gives { A: { PatrolPoints: {
                // p1: { ExecutionCount: 2 } } } }.
                foreach (var patrolRoute in instance.PatrolRoutes)
                {
                    var patrolRouteSave = valueFactory.CreateObject();
                    var patrolPointsSave = valueFactory.CreateObject();

                    foreach (var patrolPoint in patrolRoute.Value.PatrolPoints)
                    {
                        var patrolPointSave = valueFactory.CreateObject();
                        patrolPointSave.Store("ExecutionCount", valueFactory.CreateInt(patrolPoint.Value.ExecutionCount));
                        patrolPointsSave.Store(patrolPoint.Key, patrolPointSave);
                    }

                    patrolRouteSave.Store("PatrolPoints", patrolPointsSave);
                    result.Store(patrolRoute.Key, patrolRouteSave);
                }

                return result;
            }

            return base.Diff(valueFactory, utilities, instance, template, fieldName, valueType, instanceValue);
        }

        protected override bool ApplyLoadedMember(PatrolRouteRuntimeDataComponent instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType, LoadedValue loadedValue, ISavegameLoadUtilities utilities)
        {
            // The dictionary is filled in place and setValue is not used. Because routes and
            // points go in with Dictionary.Add, a route key already in instance.PatrolRoutes
            // throws ArgumentException.
            if (fieldName == "PatrolRoutes")
            {
                var patrolRoutes = loadedValue.ToObject();

                foreach (var patrolRouteByKey in patrolRoutes)
                {
                    var patrolRouteData = new PatrolRouteRuntimeDataComponent.PatrolRouteRuntimeData();
                    var patrolRoute = patrolRouteByKey.Value.ToObject();

                    foreach (var patrolPointByKey in patrolRoute.GetObject("PatrolPoints"))
                    {
                        var patrolPointData = new PatrolRouteRuntimeDataComponent.PatrolPointRuntimeData();
                        var patrolPoint = patrolPointByKey.Value.ToObject();

                        // ExecutionCount is the only value restored; other point data members keep
                        // whatever the parameterless constructor gives them.
                        patrolPointData.ExecutionCount = patrolPoint.GetInt("ExecutionCount");

                        patrolRouteData.PatrolPoints.Add(patrolPointByKey.Key, patrolPointData);
                    }

                    instance.PatrolRoutes.Add(patrolRouteByKey.Key, patrolRouteData);
                }

                // Returning true ends handling for this field, so the base method never sees
                // PatrolRoutes.
                return true;
            }

            return base.ApplyLoadedMember(instance, setValue, getValue, fieldName, memberType, loadedValue, utilities);
        }

        public override DeltaEncoderSupportedMemberResult IsSupportedMember(ITemplateProviderStorage templateStorage, MemberInfo memberInfo, Type memberType)
        {
            switch (memberInfo.Name)
            {
                case "PatrolRoutes":
                    // C# & always evaluates both operands, so all three checks run and their
                    // results are combined.
                    return CheckMemberType(memberType, typeof(Dictionary<string, PatrolRouteRuntimeDataComponent.PatrolRouteRuntimeData>))
                           & CheckHandledMembers(typeof(PatrolRouteRuntimeDataComponent.PatrolRouteRuntimeData), "PatrolPoints")
                           & CheckHandledMembers(typeof(PatrolRouteRuntimeDataComponent.PatrolPointRuntimeData), "ExecutionCount");
            }

            return base.IsSupportedMember(templateStorage, memberInfo, memberType);
        }
    }
}
