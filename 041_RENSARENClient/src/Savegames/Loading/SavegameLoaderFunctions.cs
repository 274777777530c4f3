/*
 * Holds the state of one savegame load: it resolves component type names, restores components from
 * loaded data, and tracks reference ids so that references can be patched once their objects
 * exist. Decoders receive this instance. ApplyProperties registers each component under its
 * __id__. ResolveReference either sets the target at once or parks a callback until that id is
 * registered. After decoding, ApplyLateActions runs the pending fixes, then the queued
 * ResolveLater actions, then the fixes again. ReportComponentsWithoutTemplates logs entries still
 * left in ComponentsWithoutTemplates, from which RestoreComponentWithoutTemplate removes each
 * component it restores.
 */
namespace RENSAREN.Client.Savegames.Loading
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;
    using Dalvevio.RENSAREN.ServerClientCommons.Definitions;
    using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
    using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
    using RENSAREN.Client.Savegames;
    using RENSAREN.Client.Savegames.TemplateProviders;
    using RENSAREN.Core.Compatibility.Components;
    using RENSAREN.Core.Compatibility.Logging;

    public class SavegameLoaderFunctions : ISavegameLoaderFunctions, ISavegameResolveUtilities, ISavegameLoadUtilities
    {
        /// <summary>
        /// Pairs loaded component data with its entity. ReportComponentsWithoutTemplates groups
        /// these entries by TargetEntity.
        /// </summary>
        public class ComponentWithoutTemplateInformation
        {
            public Entity TargetEntity;

            public LoadedObject LoadedObject;
        }

        private readonly ISavegameHelpers mHelpers;
        /// <summary>
        /// These lookups and the assembly set are read once from helpers.AllComponentTypes() in the
        /// constructor.
        /// </summary>
        private readonly Dictionary<string, Type> mFullNameTypeLookup;
        private readonly Dictionary<string, Type> mAssemblyQualifiedTypeLookup;
        private readonly HashSet<AssemblyName> mAssemblies;
        /// <summary>
        /// Maps savegame reference ids (__id__) to the objects created for them. Add throws on a
        /// duplicate id.
        /// </summary>
        private readonly Dictionary<int, object> mLoadedObjectReferences = new Dictionary<int, object>();

        private readonly Dictionary<int, ComponentWithoutTemplateInformation> mComponentsWithoutTemplates = new Dictionary<int, ComponentWithoutTemplateInformation>();
        public Dictionary<int, ComponentWithoutTemplateInformation> ComponentsWithoutTemplates => this.mComponentsWithoutTemplates;

        /// <summary>
        /// Callbacks per reference id whose object was not yet registered when ResolveReference
        /// ran.
        /// </summary>
        private readonly Dictionary<int, List<Action<object>>> mReferencesToFix = new Dictionary<int, List<Action<object>>>();

        /// <summary>
        /// Deferred resolvers, run first in, first out by ApplyLateActions between its two
        /// reference-fix passes.
        /// </summary>
        private readonly Queue<Action<ISavegameResolveUtilities>> mResolveLaterActions = new Queue<Action<ISavegameResolveUtilities>>();

        public SavegameLoaderFunctions(ISavegameHelpers helpers, LoadGameContext context)
        {
            this.mHelpers = helpers;
            AllComponentTypesSummary remoteComponentTypes = helpers.AllComponentTypes();
            this.mFullNameTypeLookup = remoteComponentTypes.FullNameLookup;
            this.mAssemblyQualifiedTypeLookup = remoteComponentTypes.AssemblyQualifiedLookup;
            this.mAssemblies = remoteComponentTypes.AssemblyNames;
            this.CurrentLoadGameContext = context;
        }

        public LoadGameContext CurrentLoadGameContext
        {
            get;
        }

        /// <summary>
        /// Succeeds only if id holds an int that is a key in the pending table. A non-int id gives
        /// false instead of throwing.
        /// </summary>
        public bool TryGetComponentWithoutTemplate(LoadedValue id, out LoadedObject loadedObject)
        {
            loadedObject = null;
            int index;
            if (!id.TryCast(out index))
                return false;
            ComponentWithoutTemplateInformation information;
            if (!this.mComponentsWithoutTemplates.TryGetValue(index, out information))
                return false;
            loadedObject = information.LoadedObject;
            return true;
        }

        /// <summary>
        /// Turns LookupComponentType's LoadGameException into false. Other exceptions still
        /// propagate.
        /// </summary>
        public bool TryGetType(string typeName, out Type type)
        {
            try
            {
                type = this.LookupComponentType(typeName);
            }
            catch (LoadGameException)
            {
                type = null;
            }
            return type != null;
        }

        /// <summary>
        /// There are two paths. If the template's type carries
        /// SavegameRuntimeAddedComponentAttribute, the component is expected to be registered
        /// already. With an __id__ it is taken from the reference table, which throws
        /// KeyNotFoundException for an unknown id and gives null for an object of another type.
        /// Without data or an id it logs and adds a fresh instance. Otherwise a new instance is
        /// added to the entity first. When data is present, a missing __id__ logs and returns null,
        /// and the added component stays on the entity undecoded.
        /// </summary>
        public IInstantiableComponent RestoreComponentWithoutTemplate(Entity entity, LoadedObject actualComponentData, IInstantiableComponent template)
        {
            int refId;
            if (template.GetType().GetCustomAttributes(typeof(SavegameRuntimeAddedComponentAttribute), true).Length != 0)
            {
                if (actualComponentData != null && actualComponentData.TryGet("__id__", out refId))
                    return this.mLoadedObjectReferences[refId] as IInstantiableComponent;

                Logger.Default.Error(string.Format("{0}.{1}({2}, {3}):  ", "SavegameLoader", nameof(RestoreComponentWithoutTemplate), entity, template.GetType().Name));
                var instantiableComponent1 = (IInstantiableComponent)template.Instantiate();
                entity.AddComponent(instantiableComponent1);
                return instantiableComponent1;
            }
            var instantiableComponent2 = (IInstantiableComponent)template.Instantiate();
            entity.AddComponent(instantiableComponent2);
            if (actualComponentData != null)
            {
                if (actualComponentData.TryGet("__id__", out refId))
                {
                    // The entry is removed before decoding, so the report will not list this
                    // component even if ApplyProperties then throws.
                    this.mComponentsWithoutTemplates.Remove(refId);
                }
                else
                {
                    Logger.Default.Error(string.Format("{0}.{1}(): Couldn't find {2} in object!", "SavegameLoader", nameof(RestoreComponentWithoutTemplate), "__id__"));
                    return null;
                }

                // ApplyProperties registers the instance under this same refId, so references to
                // it can resolve.
                this.ApplyProperties(entity, instantiableComponent2, actualComponentData);
                this.ApplyDeactivatedComponentAttribute(entity, instantiableComponent2, actualComponentData);
            }
            return instantiableComponent2;
        }

        /// <summary>
        /// Tries the assembly-qualified table, then the full-name table, then Type.GetType. After
        /// that it normalises the name: an empty culture becomes neutral, and the first matching
        /// assembly's full name is appended. For example, A.B.Foo with assembly A.B becomes A.B.Foo
        /// followed by that assembly's full name. The rewritten name is retried against the
        /// full-name table and Type.GetType, and failure throws LoadGameException.
        /// </summary>
        public Type LookupComponentType(string componentTypeName)
        {
            Type type;
            if (this.mAssemblyQualifiedTypeLookup.TryGetValue(componentTypeName, out type))
                return type;
            if (this.mFullNameTypeLookup.TryGetValue(componentTypeName, out type))
                return type;
            type = Type.GetType(componentTypeName);
            if (type != null)
                return type;
            componentTypeName = componentTypeName.Replace("Culture=,", "Culture=neutral,");
            
            // The first assembly whose name prefixes the type name appends its full name.
            foreach (var assemblyName in this.mAssemblies)
            {
                // This is a plain prefix test, so an assembly named A also matches AB.Foo. HashSet
                // order is unspecified, so when several assemblies match, the one chosen is not
                // defined.
                if (componentTypeName.StartsWith(assemblyName.Name))
                {
                    componentTypeName = componentTypeName + string.Format(", {0}", assemblyName.FullName);
                    break;
                }
            }

            if (this.mFullNameTypeLookup.TryGetValue(componentTypeName, out type))
                return type;
            type = Type.GetType(componentTypeName);
            if (type != null)
                return type;
            throw new LoadGameException(string.Format("{0}.{1}: no type {2} found for component", "SavegameLoader", nameof(LookupComponentType), componentTypeName));
        }

        public bool TryGetLoadedObject(int referenceId, out object obj)
        {
            return this.mLoadedObjectReferences.TryGetValue(referenceId, out obj);
        }

        /// <summary>
        /// Throws ArgumentException if the id is already registered, for example by ApplyProperties
        /// for the same __id__.
        /// </summary>
        public void AddObjectReference(int referenceId, object obj)
        {
            this.mLoadedObjectReferences.Add(referenceId, obj);
        }

        /// <summary>
        /// Registers the instance before decoding, so references to it from its own data or from
        /// later decoders resolve at once. The decoder is chosen by the instance's runtime type.
        /// Without a decoder the load aborts with LoadGameException, with the instance already
        /// registered.
        /// </summary>
        public void ApplyProperties(Entity entity, IComponent instance, LoadedObject loadedObject)
        {
            int refId;
            if (loadedObject.TryGet("__id__", out refId))
            {
                this.mLoadedObjectReferences.Add(refId, instance);
            }
            SavegameHelpers.DecodeFunction decodeFunction = this.mHelpers.GetDecodeFunction(instance.GetType());
            if (decodeFunction != null)
            {
                decodeFunction(CurrentLoadGameContext.MetaSystemsContext, entity, this, instance, loadedObject);
            }
            else
            {
                throw new LoadGameException(string.Format("{0}.{1}: Entity {2}: missing decoder for {3}", nameof(SavegameLoaderFunctions), nameof(ApplyProperties), entity.Id, instance.GetType().Name));
            }
        }

        public void ApplyDeactivatedComponentAttribute(Entity entity, IComponent instance, LoadedObject loadedObject)
        {
            bool isDeactivated;
            // Only a stored boolean true deactivates. A missing key or a non-bool value leaves the
            // component active.
            if (loadedObject.TryGet("__deactivated__", out isDeactivated) && isDeactivated)
                entity.DeactivateComponent(instance);
        }

        /// <summary>
        /// An int reference resolves now if its object is registered; otherwise it is queued under
        /// its id for FixReferences. A null reference calls setter(null) at once, and anything else
        /// is only logged. If the object's type does not match T, the callback logs and never calls
        /// the setter.
        /// </summary>
        public void ResolveReference<T>(LoadedValue reference, Action<T> setter) where T : class
        {
            if (reference.TryCast(out int referenceId))
            {
                Action<object> action = v =>
                {
                    if (v is T value)
                    {
                        setter(value);
                    }
                    else
                    {
                        Logger.Default.Error($"Couldn't fix reference {referenceId} because actual type is {v?.GetType().Name} and expected type is {typeof(T).Name}");
                    }
                };

                if (this.mLoadedObjectReferences.TryGetValue(referenceId, out var obj))
                {
                    action(obj);
                }
                else
                {
                    List<Action<object>> list;
                    if (!this.mReferencesToFix.TryGetValue(referenceId, out list))
                    {
                        list = new List<Action<object>>();
                        this.mReferencesToFix.Add(referenceId, list);
                    }
                    list.Add(action);
                }
            }
            else if (reference.IsNull())
            {
                setter(null);
            }
            else
            {
                Logger.Default.Error("reference is has an incorrect type");
            }
        }

        /// <summary>
        /// Resolvers run only in ApplyLateActions, in the order queued, and receive this instance.
        /// </summary>
        public void ResolveLater(Action<ISavegameResolveUtilities> resolver)
        {
            this.mResolveLaterActions.Enqueue(resolver);
        }
        public ITemplateProviderStorage TemplateProviders => this.mHelpers;

        private void ExecuteResolveLater()
        {
            // Loops until the queue is empty, so resolvers queued by other resolvers also run in
            // this pass.
            while (this.mResolveLaterActions.Count > 0)
            {
                var actionDelegate = this.mResolveLaterActions.Dequeue();
                actionDelegate(this);
            }
        }

        /// <summary>
        /// Calls every waiting callback whose id now has an object, then empties that list so a
        /// later pass does not call it again. Ids still missing are logged unless ignoreNotFound is
        /// set. With ignoreNotFound the table is kept so a later call can retry; otherwise it is
        /// cleared and unresolved callbacks are dropped.
        /// </summary>
        private void FixReferences(bool ignoreNotFound)
        {
            foreach (var pair in this.mReferencesToFix)
            {
                if (this.mLoadedObjectReferences.TryGetValue(pair.Key, out var obj))
                {
                    foreach (var action in pair.Value)
                    {
                        action(obj);
                    }
                    pair.Value.Clear();
                }
                else if (!ignoreNotFound)
                {
                    Logger.Default.Warning(
                        $"Couldn't restore reference {pair.Key} because the corresponding object doesn't exist!");
                }
            }

            if (!ignoreNotFound)
                this.mReferencesToFix.Clear();
        }

        /// <summary>
        /// The second pass covers references queued by ResolveLater actions and objects those
        /// actions registered. With ignoreNotFound false, the first pass already logs and clears
        /// missing ids, so the second pass never retries them.
        /// </summary>
        public void ApplyLateActions(bool ignoreNotFound)
        {
            this.FixReferences(ignoreNotFound);
            this.ExecuteResolveLater();
            this.FixReferences(ignoreNotFound);
        }

        /// <summary>
        /// Groups leftover entries by entity and writes an entity header only before its first
        /// reported type. Types marked DontReportNotRestoredComponentsAttribute are skipped. If
        /// every entry is skipped, nothing is logged.
        /// </summary>
        public void ReportComponentsWithoutTemplates()
        {
            if (this.mComponentsWithoutTemplates.Count <= 0)
                return;
            var reportedCount = 0;
            var groups = from c in this.mComponentsWithoutTemplates.Values
                group c by c.TargetEntity;
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine("Remaining ComponentsWithOutTemplate");
            foreach (var entityGroup in groups)
            {
                var isHeaderWritten = false;
                foreach (var withoutTemplateInformation in entityGroup)
                {
                    string typeName;
                    if (!withoutTemplateInformation.LoadedObject.TryGet("__type__", out typeName))
                        typeName = "<unkown>";
                    // An unknown name, including the placeholder, gives a null type and is still
                    // reported.
                    Type type;
                    this.TryGetType(typeName, out type);
                    if (!(type != null) ||
                        !type.IsDefined(typeof(DontReportNotRestoredComponentsAttribute), true))
                    {
                        if (!isHeaderWritten)
                        {
                            isHeaderWritten = true;
                            stringBuilder.AppendLine();
                            // The entity header is the entity's own ToString text.
                            stringBuilder.AppendLine(entityGroup.Key.ToString());
                        }

                        stringBuilder.AppendLine(string.Format("\t{0}", typeName));
                        ++reportedCount;
                    }
                }
            }

            if (reportedCount <= 0)
                return;
            Logger.Default.Error(stringBuilder.ToString());
        }
    }
}
