/*
 * Turns a component of type T into a SavedObject by reflection and writes the saved data back onto
 * an existing instance on load. Save and Load both get a cached TypeInformation for the instance's
 * runtime type, which lists its instance fields and its readable and writable properties. Save
 * passes each member to SaveMember, which stores members marked with IncludeInSavegameAttribute by
 * name and stores a member marked with SavegameComponentIdAttribute under a fixed key.
 * CreateSavedValue encodes values recursively, and ApplyLoadedMember decodes them recursively
 * through setter and getter delegates. IsSupportedMember applies the same type rules ahead of time
 * to say whether a member can be encoded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENSAREN.Client.Savegames.Loading;
using RENSAREN.Client.Savegames.Saving;
using RENSAREN.Client.Savegames.TemplateProviders;
using RENSAREN.Core.Compatibility.Components;
using RENSAREN.Core.Compatibility.Logging;
using RENSAREN.Core.Compatibility.Math;
using RENSAREN.Core.Compatibility.Serialization;
using Dalvevio.RENSAREN.ServerClientCommons.GameLogic.Systems;
using Dalvevio.RENSAREN.ServerClientCommons.Gameworld.Entities;
using Dalvevio.RENSAREN.ServerClientCommons.Savegames;
using Logger = RENSAREN.Core.Compatibility.Logging.Logger;

namespace RENSAREN.Client.Savegames.Encoders
{
	/// <summary>
	///     Generic encoder for a savegame delta.
	/// </summary>
	public class DefaultComponentDeltaEncoder<T> : AComponentDeltaEncoder<T> where T : class, IComponent
	{
		/// <summary>
		///     Types that are supported by the implementation of this DefaultComponentDeltaEncoder.
		/// </summary>
		private static readonly Type[] sSupportedTypes = new Type[]
		{
			typeof ( int ),
			typeof ( string ),
			typeof ( bool ),
			typeof ( float ),
			typeof ( Guid ),
			typeof ( IComponent ),
			typeof ( Entity ),
			typeof ( IntVector2D ),
			typeof ( SerializableVector2 ),
			typeof ( SerializableIntVector2 ),
		};
		/// <summary>
		///     Cache containing the type infomation for each type.
		/// </summary>
		private static readonly Dictionary<Type, TypeInformation> sTypeInformationCache = new Dictionary<Type, TypeInformation>();
		/// <summary>
		///     Type information for a type consisting out of it's fields and properties with reflection information.
		/// </summary>
		class TypeInformation
		{
			/// <summary>
			///     Information about a field or property.
			/// </summary>
			public abstract class MemberInformation
			{
				/// <summary>
				///     Name of the field, property.
				/// </summary>
				public readonly string Name;
				/// <summary>
				///     Type of the field, property.
				/// </summary>
				public readonly Type Type;
				/// <summary>
				///     Whether or not the object has an attribute called IncludeInSavegameAttribute
				/// </summary>
				public readonly bool HasIncludeInSavegameAttribute;
				/// <summary>
				///     Whether or not the object has an attribute called SavegameContainerIdAttribute.
				///     The instances type needs to have a template provider
				///     and one property need to be marked with the SavegameContainerIdAttribute for this to work.
				/// </summary>
				public readonly bool HasSavegameComponentIdAttribute;
				/// <summary>
				///     Constructor for the MemberInformation.
				/// </summary>
				protected MemberInformation ( MemberInfo memberInfo, Type memberType )
				{
					Type = memberType;
					Name = memberInfo.Name;
					DeclaringType = memberInfo.DeclaringType;

					// Both flags are read once, when the member is first cached. SaveMember checks
					// the include flag first, so a member marked with both attributes is saved
					// only under its own name and never as the component id.
					HasIncludeInSavegameAttribute = memberInfo.IsDefined ( typeof ( IncludeInSavegameAttribute ), inherit: true );
					HasSavegameComponentIdAttribute =
						memberInfo.IsDefined ( typeof ( SavegameComponentIdAttribute ), inherit: true );
				}
				/// <summary>
				///     Gets the type the declaring type (The type the field or property is declared on).
				/// </summary>
				public Type DeclaringType
				{
					// In the shown code this is used only in Load's error messages. It names the
					// class that declares the member, which can be a base class of the instance's
					// type.
					get;
				}
				/// <summary>
				///     Abstract getter for the value of the field, property.
				/// </summary>
				public abstract object GetValue ( object obj );
				/// <summary>
				///     Abstract setter for the value of the field, property.
				/// </summary>
				public abstract void SetValue ( object obj, object value );
			}
			/// <summary>
			///     Type information for a field.
			/// </summary>
			public class FieldInformation : MemberInformation
			{
				/// <summary>
				///     Cached old school field info for faster access on first learn.
				/// </summary>
				readonly FieldInfo fieldInfo;
				/// <summary>
				///     Constructor for the FieldInformation.
				/// </summary>
				public FieldInformation ( FieldInfo fieldInfo ) : base ( fieldInfo, fieldInfo.FieldType )
				{
					this.fieldInfo = fieldInfo;
				}
				/// <summary>
				///     Get the value of the field using reflection.
				/// </summary>
				public override object GetValue ( object obj )
				{
					return fieldInfo.GetValue ( obj );
				}
				/// <summary>
				///     Set the value of the field using reflection.
				/// </summary>
				public override void SetValue ( object obj, object value )
				{
					fieldInfo.SetValue ( obj, value );
				}
			}

			/// <summary>
			///     Type information for a property.
			/// </summary>
			public class PropertyInformation : MemberInformation
			{
				/// <summary>
				///     Cached old school property for faster access on first learn.
				/// </summary>
				readonly PropertyInfo propertyInfo;

				/// <summary>
				///     Constructor for the PropertyInformation.
				/// </summary>
				public PropertyInformation ( PropertyInfo propertyInfo ) : base ( propertyInfo, propertyInfo.PropertyType )
				{
					this.propertyInfo = propertyInfo;
				}
				/// <summary>
				///     Get the value of the property using reflection.
				/// </summary>
				public override object GetValue ( object obj )
				{
					return propertyInfo.GetValue ( obj, null );
				}
				/// <summary>
				///     Set the value of the property using reflection.
				/// </summary>
				public override void SetValue ( object obj, object value )
				{
					propertyInfo.SetValue ( obj, value, null );
				}
			}
			/// <summary>
			///     Whether or not this type has an attribute called added component at runtime.
			/// </summary>
			public readonly bool HasRuntimeAddedComponent;
			/// <summary>
			///     List containing all field information.
			/// </summary>
			public readonly List<FieldInformation> Fields;
			/// <summary>
			///     List containing all property information.
			/// </summary>
			public readonly List<PropertyInformation> Properties;
			/// <summary>
			///     Constructor for a type information object.
			/// </summary>
			public TypeInformation ( Type type )
			{
				// Save reads this flag to decide whether a component with no template and nothing
				// stored can be dropped entirely.
				HasRuntimeAddedComponent =
					type.IsDefined ( typeof ( SavegameRuntimeAddedComponentAttribute ), inherit: true );

				// Only instance members are taken, so static fields are never saved. Non-public
				// fields are included so that private fields carrying the attribute are handled.
				// Every field is kept here, and the attribute filtering happens later in
				// SaveMember and Load.
				FieldInfo[] fields = type.GetFields ( BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance );
				Fields = new List<FieldInformation> ( fields.Length );
				foreach ( FieldInfo field in fields )
				{
					Fields.Add ( new FieldInformation ( field ) );
				}

				PropertyInfo[] properties = type.GetProperties ( BindingFlags.Public | BindingFlags.NonPublic |
																 BindingFlags.Instance );
				Properties = new List<PropertyInformation> ( properties.Length );
				foreach ( PropertyInfo property in properties )
				{
					// Properties that cannot be read, or that have no setter, are skipped, so a
					// read-only or write-only property is never saved or restored even when it
					// carries IncludeInSavegameAttribute.
					if ( property.CanRead && property.CanWrite )
					{
						Properties.Add ( new PropertyInformation ( property ) );
					}
				}
			}
		}
		/// <summary>
		///     Saves the type specific data based on the reflection of the instance and an template.
		/// </summary>
		public override SavedObject Save ( Entity entity, ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, T instance,
										   T template )
		{
			// The information comes from the runtime type of instance rather than T, so members
			// declared on a subclass are saved as well.
			TypeInformation typeInformation = GetTypeInformation ( instance.GetType() );

			// The object is created first and is then filled in place by every SaveMember call
			// below. Fields are processed before properties.
			SavedObject componentObject = valueFactory.CreateObject <T> ( instance );

			// SaveMember updates these through ref. The id flag is set only when T has a template
			// provider, and the counter counts members that carry the include attribute.
			bool hasComponentIdAttribute = false;
			int dynamicAttributes = 0;
			foreach ( TypeInformation.FieldInformation fieldInformation in typeInformation.Fields )
			{
				SaveMember ( valueFactory, utilities, instance, template, fieldInformation, componentObject, ref dynamicAttributes,
							 ref hasComponentIdAttribute );
			}
			foreach ( TypeInformation.PropertyInformation propertyInformation in typeInformation.Properties )
			{
				SaveMember ( valueFactory, utilities, instance, template, propertyInformation, componentObject, ref dynamicAttributes,
							 ref hasComponentIdAttribute );
			}
			// Example: the type is marked as runtime-added, template is null, no member carries
			// the include attribute (count 0), and either T has no template provider or no id
			// member exists. Save then returns null and the component is not written. A single
			// include member raises the count to 1, and the object is returned.
			if ( template == null && !hasComponentIdAttribute && dynamicAttributes == 0 && typeInformation.HasRuntimeAddedComponent)
			{
				// We're in a new component and we don't need runtime added components without identifier attribute. 
				return null;
			}
			return componentObject;
		}
		/// <summary>
		///     Gets the type information for and type.
		/// </summary>
		private static TypeInformation GetTypeInformation ( Type type )
		{
			TypeInformation typeInformation;
			// The cache is filled lazily with one entry per runtime type. It is static on the
			// generic class, so each constructed DefaultComponentDeltaEncoder<T> has its own
			// dictionary.
			if ( !sTypeInformationCache.TryGetValue ( type, out typeInformation ) )
			{
				typeInformation = new TypeInformation ( type );
				sTypeInformationCache [ type ] = typeInformation;
			}
			return typeInformation;
		}
		/// <summary>
		///     Saves the member if it needs to be saved (Based on different stuff).
		/// </summary>
		private void SaveMember ( ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, T instance, T template,
								  TypeInformation.MemberInformation memberInfo, SavedObject componentObject, ref int dynamicAttributes,
								  ref bool hasComponentIdAttribute )
		{
			// This branch takes precedence, so a member carrying both attributes is handled only
			// here.
			if ( memberInfo.HasIncludeInSavegameAttribute )
			{
				object value = memberInfo.GetValue ( instance );
				// The counter is raised for each included member before it is encoded. The base
				// Diff either returns a value or throws, so every counted member is stored unless
				// an override returns null.
				dynamicAttributes++;
				ISavedValue diffedValue = Diff ( valueFactory, utilities, instance, template, memberInfo.Name, memberInfo.Type, value );
				if ( diffedValue != null )
				{
					componentObject.Store ( memberInfo.Name, diffedValue );
				}
			}
			else if ( memberInfo.HasSavegameComponentIdAttribute )
			{
				// The check uses typeof(T), not the instance's runtime type. The id is stored
				// either way, but only a provider for T keeps a runtime-added component from being
				// dropped in Save.
				if ( utilities.TemplateProviders.HasTemplateProvider ( typeof ( T ) ) )
				{
					hasComponentIdAttribute = true;
				}
				// Save this id always. The template will fill it with the correct value.
				object value = memberInfo.GetValue ( instance );
				// The value is written under a fixed key whatever the member's name. Load restores
				// only members that carry the include attribute, so this entry is not applied by
				// Load.
				componentObject.Store ( "__componentid__",
										CreateSavedValue ( valueFactory, utilities, memberInfo.Type, value ) );
			}
		}

		/// <summary>
		///     Supported types are basic int, bool, string, etc and IComponent as well as IntVector2D.
		/// </summary>
		public override DeltaEncoderSupportedMemberResult IsSupportedMember ( ITemplateProviderStorage templateStorage, MemberInfo memberInfo,
																 Type memberType )
		{
			DeltaEncoderSupportedMemberResult result;
			// IsSupportedType can return true together with a failed result, which happens for an
			// enum whose underlying type is not int. That specific reason is passed on unchanged
			// rather than replaced by the generic not-supported result.
			if ( DefaultComponentDeltaEncoder<T>.IsSupportedType ( templateStorage, memberType, out result ) )
			{
				return result;
			}
			return CreateNotSupportedMemberResult ( memberInfo, memberType );
		}
		/// <summary>
		///     Verifies that the type is supported. If the type is supported it's possible to encode/decode that kind of
		///     data.
		/// </summary>
		private static bool IsSupportedType ( ITemplateProviderStorage templateStorage, Type memberType, out DeltaEncoderSupportedMemberResult deltaEncoderSupportedMemberResult )
		{
			// The result starts as Success and is overwritten only on the paths that report a
			// reason or fall through.
			deltaEncoderSupportedMemberResult = DeltaEncoderSupportedMemberResult.Success;
			if ( DefaultComponentDeltaEncoder<T>.IsSupportedSimpleType ( memberType ) )
			{
				return true;
			}
			// Example: an enum based on byte is not accepted as an int enum. The method returns
			// true, but the result carries the "Only int enums" reason, which IsSupportedMember
			// returns as is.
			if ( memberType.IsEnum )
			{
				if ( Enum.GetUnderlyingType ( memberType ) == typeof ( int ) )
				{
					return true;
				}
				// It's not an int based enum.
				deltaEncoderSupportedMemberResult =
					new DeltaEncoderSupportedMemberResult ( $"Only int enums are supported at this time!" );
				return true;
			}
			if ( memberType.IsGenericType )
			{
				Type genericTypeDefinition = memberType.GetGenericTypeDefinition();
				// Only the exact Dictionary<,> definition is matched here. Its key and value types
				// are checked recursively, so Dictionary<string, int> passes on both arguments.
				if ( genericTypeDefinition == typeof ( Dictionary<,> ) )
				{
					// We have a dictionary.
					Type[] arguments = memberType.GetGenericArguments();
					Type keyType = arguments [ 0 ];
					Type valueType = arguments [ 1 ];

					DeltaEncoderSupportedMemberResult keyResult;
					bool keySupported = DefaultComponentDeltaEncoder<T>.IsSupportedType ( templateStorage, keyType, out keyResult );
					DeltaEncoderSupportedMemberResult valueResult;
					bool valueSupported = DefaultComponentDeltaEncoder<T>.IsSupportedType ( templateStorage, valueType, out valueResult );
					// Both the return flag and Succeeded are tested, because a non-int enum
					// argument returns true with a failed result.
					if ( keySupported && valueSupported && keyResult.Succeeded && valueResult.Succeeded )
					{
						return true;
					}
					// Example: if both the key and the value fail, the message reads "key: K:
					// reason", a newline, then "value: V: reason". If only one fails, only that
					// part appears.
					string msg = string.Empty;
					if ( !keyResult.Succeeded )
					{
						msg += $"key: {keyType.Name}: {keyResult.Reason}";
					}
					if ( !keyResult.Succeeded && !valueResult.Succeeded )
					{
						msg += $"\n";
					}
					if ( !valueResult.Succeeded )
					{
						msg += $"value: {valueType.Name}: {valueResult.Reason}";
					}
					deltaEncoderSupportedMemberResult = new DeltaEncoderSupportedMemberResult ( msg );
					return false;
				}
				// A type qualifies when it implements ICollection<E> with a simple element type E
				// and also the non-generic ICollection, which the load path casts to. For example,
				// List<int> matches through ICollection<int>.
				Type iCollectionType =
					memberType.GetInterfaces ().FirstOrDefault (
						i =>
						i.IsGenericType && i.GetGenericTypeDefinition () == typeof ( ICollection<> ) &&
						DefaultComponentDeltaEncoder<T>.IsSupportedSimpleType ( i.GetGenericArguments () [ 0 ] ) && typeof ( ICollection ).IsAssignableFrom ( memberType ) );
				if ( iCollectionType != null )
				{
					// GetMethod by name alone throws AmbiguousMatchException when there are
					// several public overloads. A null result or a Clear that takes parameters is
					// reported with the reason below.
					MethodInfo clearMethod = memberType.GetMethod ( "Clear" );
					if ( clearMethod == null || clearMethod.GetParameters().Length != 0 )
					{
						deltaEncoderSupportedMemberResult = new DeltaEncoderSupportedMemberResult ( $"{memberType} has either no 'Clear' method without parameters or more than one clear method. Please think about how to identify the correct clear method to be called on load!" );
						return false;
					}
					MethodInfo addMethod = memberType.GetMethod ( "Add" );
					// The single Add parameter must be exactly the element type E.
					// ApplyLoadedCollection later reads this parameter type to decode each saved
					// element.
					if ( addMethod == null || addMethod.GetParameters().Length != 1 || addMethod.GetParameters()[0].ParameterType != iCollectionType.GetGenericArguments()[0] )
					{
						deltaEncoderSupportedMemberResult = new DeltaEncoderSupportedMemberResult ( $"{memberType} has either no 'Add' method with {iCollectionType.GetGenericArguments()[0]} parameter or more than one add method. Please think about how to identify the correct add method to be called on load!" );
						return false;
					}
					return true;
				}
			}
			// Any other type with a registered template provider is supported, and its values are
			// saved as the provider's int id.
			if ( templateStorage.HasTemplateProvider ( memberType ) )
			{
				return true;
			}
			// The result is reset to its default here. IsSupportedMember then replaces it with
			// CreateNotSupportedMemberResult for the member.
			deltaEncoderSupportedMemberResult = default(DeltaEncoderSupportedMemberResult);
			return false;
		}
		/// <summary>
		///     Verifies that the simple type is supported.
		/// </summary>
		private static bool IsSupportedSimpleType ( Type memberType )
		{
			// Compare each type, since we need isassignablefrom.
			foreach ( Type t in DefaultComponentDeltaEncoder<T>.sSupportedTypes )
			{
				// IsAssignableFrom also accepts subtypes. A class implementing IComponent or
				// deriving from Entity counts as simple, because
				// typeof(IComponent).IsAssignableFrom(thatClass) is true.
				if ( t.IsAssignableFrom ( memberType ) )
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		///     Create all known values.
		/// </summary>
		protected virtual ISavedValue Diff ( ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, T instance, T template,
											 string fieldName, Type valueType, object instanceValue )
		{
			// CreateSavedValue returns null only for an unknown type and a non-null value, because
			// null values become CreateNull. instanceValue is therefore non-null when the
			// exception message below is built.
			ISavedValue result = CreateSavedValue ( valueFactory, utilities, valueType, instanceValue );
			if ( result != null )
			{
				return result;
			}
			throw new NotImplementedException (
				$"{instanceValue.GetType().Name}.{fieldName}: unsupported type {valueType}" );
		}
		/// <summary>
		///     Creates a saved value out of an types value.
		/// </summary>
		/// <returns>The saved value.</returns>
		protected static ISavedValue CreateSavedValue ( ISavegameValueFactory valueFactory, ISavegameSaveUtilities utilities, Type valueType, object instanceValue )
		{
			// Null is handled before any cast, so the unboxing casts below never see a null value.
			if ( instanceValue == null )
			{
				return valueFactory.CreateNull();
			}
			// These branches compare the declared type exactly. A member declared as object that
			// holds an int matches none of them and reaches the template-provider lookup on the
			// runtime type.
			if ( valueType == typeof ( int ) )
			{
				return valueFactory.CreateInt ( ( int ) instanceValue );
			}
			if ( valueType == typeof ( string ) )
			{
				return valueFactory.CreateString ( ( string ) instanceValue );
			}
			if ( valueType == typeof ( bool ) )
			{
				return valueFactory.CreateBool ( ( bool ) instanceValue );
			}
			if ( valueType == typeof ( float ) )
			{
				return valueFactory.CreateFloat ( ( float ) instanceValue );
			}
			if ( valueType == typeof ( Guid ) )
			{
				// The Guid is stored as its string form, and ApplyLoadedMember parses it back with
				// new Guid(string).
				return valueFactory.CreateString ( ( ( Guid ) instanceValue ).ToString () );
			}
			if ( valueType == typeof ( IntVector2D ) )
			{
				return DefaultComponentDeltaEncoder<T>.CreateSavedIntVector2D ( valueFactory, ( IntVector2D ) instanceValue );
			}
			if ( valueType == typeof ( SerializableIntVector2 ) )
			{
				SerializableIntVector2 serializableIntVector2 = ( SerializableIntVector2 ) instanceValue;
				SavedObject savedObject = valueFactory.CreateObject();
				// The keys "X" and "Y" must match the names read back by ApplyLoadedMember and
				// LoadIntVector2D.
				savedObject.Store ( "X", valueFactory.CreateInt ( serializableIntVector2.X ) );
				savedObject.Store ( "Y", valueFactory.CreateInt ( serializableIntVector2.Y ) );
				return savedObject;
			}
			if ( valueType == typeof ( SerializableVector2 ) )
			{
				SerializableVector2 serializableVector2 = ( SerializableVector2 ) instanceValue;
				SavedObject savedObject = valueFactory.CreateObject();
				savedObject.Store ( "X", valueFactory.CreateFloat ( serializableVector2.X ) );
				savedObject.Store ( "Y", valueFactory.CreateFloat ( serializableVector2.Y ) );
				return savedObject;
			}
			// An enum with an int underlying type unboxes directly to int. ApplyLoadedMember
			// rebuilds it through LoadEnumValue.
			if ( valueType.IsEnum && Enum.GetUnderlyingType ( valueType ) == typeof ( int ) )
			{
				return valueFactory.CreateInt ( ( int ) instanceValue );
			}
			if ( typeof ( IComponent ).IsAssignableFrom ( valueType ) || valueType == typeof ( Entity ) )
			{
				// Components and entities are stored as references rather than copies. On load
				// they are handed to ResolveReference.
				return valueFactory.CreateReference <object> ( instanceValue );
			}
			// This branch must come before the ICollection branch because Dictionary<,> also
			// implements ICollection. The collection branch would otherwise enumerate KeyValuePair
			// entries instead of storing separate key and value objects.
			if ( typeof ( IDictionary ).IsAssignableFrom ( valueType ) )
			{
				SavedArray savedArray = valueFactory.CreateArray();
				IDictionary instanceDictionary = ( IDictionary ) instanceValue;
				IDictionaryEnumerator de = instanceDictionary.GetEnumerator ();
				while ( de.MoveNext () )
				{
					SavedObject savedObject = valueFactory.CreateObject();
					savedObject.Store ( "key", DefaultComponentDeltaEncoder<T>.CreateSavedValue ( valueFactory, utilities, de.Key.GetType (), de.Key ) );
					// For a null value the type argument is null too. CreateSavedValue returns
					// CreateNull before it uses valueType.
					savedObject.Store ( "value", DefaultComponentDeltaEncoder<T>.CreateSavedValue ( valueFactory, utilities, de.Value?.GetType (), de.Value ) );
					savedArray.Add ( savedObject );
				}
				return savedArray;
			}
			if ( typeof ( ICollection ).IsAssignableFrom ( valueType ) )
			{
				SavedArray savedArray = valueFactory.CreateArray();
				ICollection instanceCollection = ( ICollection ) instanceValue;
				foreach ( object o in instanceCollection )
				{
					// Each element is encoded by its runtime type. An int element in a List<int>
					// reaches the int branch, and a null element becomes CreateNull.
					savedArray.Add ( DefaultComponentDeltaEncoder<T>.CreateSavedValue ( valueFactory, utilities, o?.GetType (), o ) );
				}
				return savedArray;
			}
			// Check for Template provider.
			Type type = instanceValue.GetType ();
			if ( utilities.TemplateProviders.HasTemplateProvider ( type ) )
			{
				int id = utilities.TemplateProviders.GetTemplateProvider ( type ).GetId <object> ( instanceValue );
				return valueFactory.CreateInt ( id );
			}
			// A null result here makes Diff throw NotImplementedException for included members.
			return null;
		}
		/// <summary>
		///     Creates a saved value from an IntVector2D.
		/// </summary>
		protected static ISavedValue CreateSavedIntVector2D ( ISavegameValueFactory valueFactory, IntVector2D value )
		{
			SavedObject saved = valueFactory.CreateObject();

			saved.Store ( "X", valueFactory.CreateInt ( value.X ) );
			saved.Store ( "Y", valueFactory.CreateInt ( value.Y ) );

			return saved;
		}
		/// <summary>
		///     Loading the instance based on savegame information.
		/// </summary>
		public override void Load ( MetaSystemsContext metaSystemsContext, Entity entity, ISavegameLoadUtilities utilities, T instance,
									LoadedObject loadedObject )
		{
			// The same cache as in Save is used, keyed by the runtime type, so the member set
			// matches what Save wrote.
			TypeInformation typeInformation = GetTypeInformation ( instance.GetType() );

			foreach ( TypeInformation.FieldInformation field in typeInformation.Fields )
			{
				LoadedValue value;
				// A member without the include attribute, or with no entry under its name, is
				// skipped and keeps its current value.
				if ( field.HasIncludeInSavegameAttribute && loadedObject.TryGet ( field.Name, out value ) )
				{
					if ( !ApplyLoadedMember ( instance, v => field.SetValue ( instance, v ), () => field.GetValue ( instance ), field.Name,
											  field.Type, value, utilities ) )
					{
						// ApplyLoadedMember returns false only when it does not recognise the
						// type. The error is logged, and loading carries on with the next member.
						Logger.Default.Error ( $"Couldn't apply data for {field.DeclaringType.Name}.{field.Name}" );
					}
				}
			}
			foreach ( TypeInformation.PropertyInformation property in typeInformation.Properties )
			{
				LoadedValue value;
				if ( property.HasIncludeInSavegameAttribute && loadedObject.TryGet ( property.Name, out value ) )
				{
					if ( !ApplyLoadedMember ( instance, v => property.SetValue ( instance, v ), () => property.GetValue ( instance ),
											  property.Name, property.Type, value, utilities ) )
					{
						Logger.Default.Error ( $"Couldn't apply data for {property.DeclaringType.Name}.{property.Name}" );
					}
				}
			}
			// The hook runs after both loops even when some members logged errors. Subclasses
			// override it for extra work after the members are set.
			OnAllPropertiesLoaded ( metaSystemsContext, entity, instance, loadedObject, utilities );
		}
		/// <summary>
		///     Called when all properties were successfully loaded.
		/// </summary>
		protected virtual void OnAllPropertiesLoaded ( MetaSystemsContext metaSystemsContext, Entity entity, T instance, LoadedObject loadedObject,
													   ISavegameLoadUtilities utilities )
		{
		}
		/// <summary>
		///     Applies the load member based on reflection information.
		/// </summary>
		protected virtual bool ApplyLoadedMember ( T instance, Action<object> setValue, Func<object> getValue, string fieldName, Type memberType,
												   LoadedValue loadedValue,
												   ISavegameLoadUtilities utilities )
		{
			// The method returns true for every recognised type, even when TryCast fails and
			// nothing is set. Example: an int member whose saved value cannot be cast to int stays
			// unchanged, and the call still reports true.
			if ( memberType == typeof ( int ) )
			{
				int value;
				if ( loadedValue.TryCast ( out value ) )
				{
					setValue ( value );
				}
			}
			else if ( memberType == typeof ( bool ) )
			{
				bool value;
				if ( loadedValue.TryCast ( out value ) )
				{
					setValue ( value );
				}
			}
			else if ( memberType == typeof ( float ) )
			{
				float value;
				if ( loadedValue.TryCast ( out value ) )
				{
					setValue ( value );
				}
			}
			else if ( memberType == typeof ( string ) )
			{
				string value;
				if ( loadedValue.TryCast ( out value ) )
				{
					setValue ( value );
				}
			}
			else if ( memberType == typeof ( Guid ) )
			{
				string value;
				if ( loadedValue.TryCast ( out value ) )
				{
					// This reverses Save's Guid-to-string encoding.
					setValue ( new Guid ( value ) );
				}
			}
			else if ( memberType == typeof ( IntVector2D ) )
			{
				IntVector2D result;
				if ( LoadIntVector2D ( loadedValue, out result ) )
				{
					setValue ( result );
				}
			}
			else if ( memberType == typeof ( SerializableIntVector2 ) )
			{
				LoadedObject loadedObj;
				if ( loadedValue.TryCast ( out loadedObj ) )
				{
					int x;
					// Missing coordinates throw LoadGameException rather than returning false, so
					// the member is never left half-set.
					if ( !loadedObj.TryGet ( "X", out x ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {nameof ( SerializableIntVector2 )}.X doesn't exist in data" );
					}
					int y;
					if (
						!loadedObj.TryGet ( "Y",
											out y ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {nameof ( SerializableIntVector2 )}.Y doesn't exist in data" );
					}
					setValue ( new SerializableIntVector2
					{
						X = x,
						Y = y
					} );
				}
			}
			else if ( memberType == typeof ( SerializableVector2 ) )
			{
				LoadedObject loadedObj;
				if ( loadedValue.TryCast ( out loadedObj ) )
				{
					float x;
					if ( !loadedObj.TryGet ( "X", out x ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {nameof ( SerializableVector2 )}.X doesn't exist in data" );
					}
					float y;
					if (
						!loadedObj.TryGet ( "Y",
											out y ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {nameof ( SerializableVector2 )}.Y doesn't exist in data" );
					}
					setValue ( new SerializableVector2
					{
						X = x,
						Y = y
					} );
				}
			}
			else if ( memberType.IsEnum && Enum.GetUnderlyingType ( memberType ) == typeof ( int ) )
			{
				// LoadEnumValue throws if the saved value is not an int, so nothing is set in that
				// case.
				object value = LoadEnumValue ( fieldName, memberType, loadedValue );
				setValue ( value );
			}
			else if ( memberType == typeof ( Entity ) || typeof ( IComponent ).IsAssignableFrom ( memberType ) )
			{
				// The setter is handed to ResolveReference, and when it is invoked depends on that
				// utility.
				utilities.ResolveReference<object> ( loadedValue, setValue );
			}
			else if ( typeof ( IDictionary ).IsAssignableFrom ( memberType ) )
			{
				// The member must already hold a dictionary, because it is cleared and refilled in
				// place rather than replaced. The clear happens only after the saved value is
				// confirmed to be an array.
				IDictionary dictionary = ( IDictionary ) getValue ();
				LoadedArray loadedArray;
				if ( loadedValue.TryCast ( out loadedArray ) )
				{
					dictionary.Clear();
					// The key and value types come from the runtime dictionary type, and each
					// entry is decoded recursively with them.
					Type[] args = dictionary.GetType().GetGenericArguments();
					Type keyType = args [ 0 ];
					Type valueType = args [ 1 ];
					foreach ( LoadedValue entry in loadedArray )
					{
						LoadedObject entryValue;
						if ( !entry.TryCast ( out entryValue ) )
						{
							throw new LoadGameException (
								$"DefaultComponentDeltaEncoder.Load: {nameof ( IDictionary )}: Couldn't cast entry to object" );
						}
						LoadedValue key;
						if ( !entryValue.TryGet ( "key", out key ) )
						{
							throw new LoadGameException (
								$"DefaultComponentDeltaEncoder.Load: {nameof ( IDictionary )}: Couldn't retrieve 'key'" );
						}
						LoadedValue value;
						if ( !entryValue.TryGet ( "value", out value ) )
						{
							throw new LoadGameException (
								$"DefaultComponentDeltaEncoder.Load: {nameof ( IDictionary )}: Couldn't retrieve 'value'" );
						}

						object actualKey = null;
						bool keySet = false;
						object actualValue = null;
						bool valueSet = false;

						// An entry is added only after both its key and its value are set, and
						// whichever setter runs second performs the Add. Example: with an int key
						// and a component value, the key is set at once and the pair is added when
						// the reference resolves.
						Action addToDictionary = () =>
						{
							if ( keySet && valueSet )
							{
								dictionary.Add ( actualKey, actualValue );
							}
						};
						// The key is decoded through the same method. A false result means the key
						// type is unsupported, and that aborts the whole load with an exception.
						if (
							!ApplyLoadedMember ( instance, v =>
													{
														actualKey = v;
														keySet = true;
														addToDictionary ();
													}, () => actualKey, "key", keyType, key,
												utilities ) )
						{
							throw new LoadGameException ( $"DefaultComponentDeltaEncoder.Load: {nameof ( IDictionary )}: Couldn't parse 'key'" );
						}
						if (
							!ApplyLoadedMember ( instance, v =>
													{
														actualValue = v;
														valueSet = true;
														addToDictionary ();
													}, () => actualValue, "value", valueType, value,
												utilities ) )
						{
							throw new LoadGameException ( $"DefaultComponentDeltaEncoder.Load: {nameof ( IDictionary )}: Couldn't parse 'value'" );
						}
					}
				}
			}
			else if ( typeof ( ICollection ).IsAssignableFrom ( memberType ) )
			{
				// Like the dictionary branch, this needs an existing collection instance, which
				// ApplyLoadedCollection clears and refills.
				ICollection collection = ( ICollection ) getValue ();
				ApplyLoadedCollection ( instance, fieldName, memberType, loadedValue, utilities, collection );
			}
			else if ( utilities.TemplateProviders.HasTemplateProvider ( memberType ) )
			{
				ITemplateProvider templateProvider = utilities.TemplateProviders.GetTemplateProvider ( memberType );
				// A saved null leaves the member unchanged rather than setting it to null.
				if ( !loadedValue.IsNull() )
				{
					int id;
					if ( !loadedValue.TryCast ( out id ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: TemplateProvider: value is not an int!" );
					}
					object templateValue;
					// An id the provider does not know throws LoadGameException instead of leaving
					// the old value in place.
					if ( templateProvider.TryGet ( id, out templateValue ) )
					{
						setValue ( templateValue );
					}
					else
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {templateProvider.GetType().Name}: No value for {id} exists!" );
					}
				}
			}
			else
			{
				// This is the only path that returns false, reached when no branch recognises the
				// member type.
				return false;
			}
			return true;
		}
		/// <summary>
		///     Applies a collection onto an instance.
		/// </summary>
		protected void ApplyLoadedCollection ( T instance, string fieldName, Type memberType,
											   LoadedValue loadedValue, ISavegameLoadUtilities utilities, ICollection collection )
		{
			LoadedArray loadedArray;
			if ( loadedValue.TryCast ( out loadedArray ) )
			{
				// Clear and Add are found by name on the runtime type. IsSupportedType checks when
				// deciding support that each is a single method of the right shape.
				collection.GetType().GetMethod ( "Clear" ).Invoke ( collection, null );
				MethodInfo addMethod = collection.GetType().GetMethod ( "Add" );
				// Each element is decoded as the Add parameter's type. Example: for List<int> this
				// is int, so every array entry goes through the int branch.
				Type geneirctype = addMethod.GetParameters()[0].ParameterType;
				foreach ( LoadedValue value in loadedArray )
				{
					object currentValue = null;
					// The setter adds each decoded element to the collection, so elements keep the
					// order of the saved array. Any element of an unsupported type throws.
					if ( !ApplyLoadedMember ( instance, v => addMethod.Invoke ( collection, new [] { v } ), () => currentValue, memberType.Name,
											  geneirctype, value, utilities ) )
					{
						throw new LoadGameException (
							$"DefaultComponentDeltaEncoder.Load: {nameof ( ICollection )}: collection member couldn't be parsed field '{fieldName}' expectedType: {geneirctype.Name}" );
					}
				}
			}
		}
		/// <summary>
		///     Loads an enum's value.
		/// </summary>
		protected object LoadEnumValue ( string fieldName, Type memberType, LoadedValue loadedValue )
		{
			int value;
			// Enums are saved as int, so any other data ends the load with an exception.
			if ( !loadedValue.TryCast ( out value ) )
			{
				throw new LoadGameException (
					$"DefaultComponentDeltaEncoder.Load: Data for '{memberType.Name} {fieldName}' isn't an int!" );
			}
			// Enum.ToObject also accepts values that have no named member. Example: saved 7
			// becomes the enum value 7 even if no member is defined with that value.
			return Enum.ToObject ( memberType, value );
		}
		/// <summary>
		///     Loads an int vector2d.
		/// </summary>
		protected bool LoadIntVector2D ( LoadedValue loadedValue, out IntVector2D result )
		{
			LoadedObject loadedObj;
			if ( loadedValue.TryCast ( out loadedObj ) )
			{
				// False is returned only when the data is not an object. Missing X or Y throws
				// inside the overload.
				return LoadIntVector2D ( loadedObj, out result );
			}
			// The out parameter must be assigned on every path, so a default vector is returned
			// alongside false.
			result = new IntVector2D();
			return false;
		}
		private bool LoadIntVector2D ( LoadedObject data, out IntVector2D result )
		{
			int x;
			if ( !data.TryGet ( "X", out x ) )
			{
				throw new LoadGameException (
					$"DefaultComponentDeltaEncoder.Load: {nameof ( IntVector2D )}.X doesn't exist in data" );
			}
			int y;
			if ( !data.TryGet ( "Y", out y ) )
			{
				throw new LoadGameException (
					$"DefaultComponentDeltaEncoder.Load: {nameof ( IntVector2D )}.Y doesn't exist in data" );
			}
			result = new IntVector2D ( x, y );
			return true;
		}
	}
}
