/*
 * Wraps an internal implementation object and adapts it to the public
 * IMetaGameplayCommunicationObject surface. The constructor takes that object from the APlay
 * initializer when one exists, otherwise from the object factory, and registers itself as its
 * handler. Outgoing requests such as SendMessage, StartPvEMission and PreparePvPMatch are
 * forwarded unchanged. Incoming notifications enter through the onIntern methods, and each one
 * reaches exactly one target: the per-instance event if it has subscribers, else the static event
 * with this object as sender, else the abstract on method a subclass must implement. Subscriptions
 * to the events are updated with lock-free compare-and-swap loops, so handlers can be added or
 * removed from several threads.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
  using PrilaVik.Generated.Intern.Client;
  using TormeTo;
  using System;
  using System.Threading;
  
  /// <summary>
  ///  Skeleton class which handles all the internal handling,  e.g. conversion from internal types to exported ones and 
  ///  handling of serverside controller objects. Needs to be inherited from, to implement the IMetaGameplayCommunicationObject
  ///  functionality.
  /// </summary>
  public abstract class MetaGameplayCommunicationObjectSkeleton : IMetaGameplayCommunicationObjectSkeleton, IMetaGameplayCommunicationObjectImpl, IMetaGameplayCommunicationObjectEvents,__IMetaGameplayCommunicationObjectAPEvents
  {
    /// <summary>
    /// The implementation field is filled before the handler assignment that follows, because that
    /// assignment reads it back through the getter. Both casts are checked at run time, so an
    /// initializer that is not an __IMetaGameplayCommunicationObjectAPImpl, or a resulting object
    /// that is not a __MetaGameplayCommunicationObject, throws InvalidCastException.
    /// </summary>
    public  MetaGameplayCommunicationObjectSkeleton()
    {
      // GetInitializer is called twice, once for the test and once for the value, and the
      // initializer wins over the factory whenever it is non-null.
      if (APlayInitializer.GetInitializer() != null)
      {
        setMetaGameplayCommunicationObjectObject((__IMetaGameplayCommunicationObjectAPImpl)APlayInitializer.GetInitializer());
      }
      else
      {
        // The factory is used only when no initializer is set.
        setMetaGameplayCommunicationObjectObject(APlayObjectFactory.CreateMetaGameplayCommunicationObjectImpl());
      }
      ((__MetaGameplayCommunicationObject)getMetaGameplayCommunicationObjectObject()).MetaGameplayCommunicationObjectHandler = this; 
    }
    
    /// <summary>
    ///  This is the event you need to implement to handle the StartMissionAccepted event of MetaGameplayComunicationObject.
    /// </summary>
    public abstract void onStartMissionAccepted (MissionInfo missionInfo__) ;
    /// <summary>
    ///  This is the event you need to implement to handle the StartMissionCancelled event of MetaGameplayComunicationObject.
    /// </summary>
    public abstract void onStartMissionCancelled (string Reason__) ;
    /// <summary>
    ///  This is the event you need to implement to handle the MadeMatch event of MetaGameplayComunicationObject.
    /// </summary>
    public abstract void onMadeMatch (string serializedMissionSpec__) ;
    /// <summary>
    ///  This is the event you need to implement to handle the RespontToMessage event of MetaGameplayComunicationObject.
    /// </summary>
    public abstract void onRespontToMessage (string responseData__, System.UInt64 responseId__) ;
    
    /// <summary>
    ///  Gets the AccountHash
    /// </summary>
    public virtual System.String AccountHash
    {
      get
      {
        // Read through on every access instead of cached, so the value follows whatever object the
        // setter last installed.
        return implMetaGameplayCommunicationObject.AccountHash;
      }
    }
    /// <summary>
    ///  Gets the APlayEntityId
    /// </summary>
    public virtual System.UInt64 APlayEntityId
    {
      get
      {
        // Same pass-through as AccountHash; this class stores no id of its own.
        return implMetaGameplayCommunicationObject.APlayEntityId;
      }
    }
    /// <summary>
    ///  This is the internally used event handler
    /// </summary>
    public void onInternStartMissionAccepted (__MissionInfo missionInfo__)
    {
      // Dispatch priority: when the instance event has any subscriber, neither the static event
      // nor the abstract override runs for this call.
      if (StartMissionAcceptedEvent != null)
      {
        // Converts the internal __MissionInfo to the public MissionInfo: MatchConfiguration is
        // passed as is, and each of the three channels stays null when null or is replaced by its
        // external wrapper. For example, with no gameworld channel but the other two set, the
        // result is MissionInfo(config, null, instanceExt, commandExt).
        StartMissionAcceptedEvent(new MissionInfo(missionInfo__.MatchConfiguration, ((missionInfo__.GameworldChannel == null)?
              null:(IGameworldCommunicationObject)missionInfo__.GameworldChannel.__GetExternGameworldCommunicationObject()), ((missionInfo__.MissionInstanceChannel == null)?
              null:(IMissionInstanceCommunicationObject)missionInfo__.MissionInstanceChannel.__GetExternMissionInstanceCommunicationObject()), ((missionInfo__.MissionCommandChannel == null)?
              null:(IMissionCommandCommunicationObject)missionInfo__.MissionCommandChannel.__GetExternMissionCommandCommunicationObject())));
      }
      else if (StaticStartMissionAcceptedEvent != null)
      {
        // The static event is shared by all instances, so the sender argument is what lets one
        // subscriber tell which instance raised it.
        StaticStartMissionAcceptedEvent(new MissionInfo(missionInfo__.MatchConfiguration, ((missionInfo__.GameworldChannel == null)?
              null:(IGameworldCommunicationObject)missionInfo__.GameworldChannel.__GetExternGameworldCommunicationObject()), ((missionInfo__.MissionInstanceChannel == null)?
              null:(IMissionInstanceCommunicationObject)missionInfo__.MissionInstanceChannel.__GetExternMissionInstanceCommunicationObject()), ((missionInfo__.MissionCommandChannel == null)?
              null:(IMissionCommandCommunicationObject)missionInfo__.MissionCommandChannel.__GetExternMissionCommandCommunicationObject())), (IMetaGameplayCommunicationObject)this);
      }
      else
      {
        // Reached only when no handler is subscribed at either level; the MissionInfo is built
        // here by the same conversion as in the other branches.
        onStartMissionAccepted(new MissionInfo(missionInfo__.MatchConfiguration, ((missionInfo__.GameworldChannel == null)?
              null:(IGameworldCommunicationObject)missionInfo__.GameworldChannel.__GetExternGameworldCommunicationObject()), ((missionInfo__.MissionInstanceChannel == null)?
              null:(IMissionInstanceCommunicationObject)missionInfo__.MissionInstanceChannel.__GetExternMissionInstanceCommunicationObject()), ((missionInfo__.MissionCommandChannel == null)?
              null:(IMissionCommandCommunicationObject)missionInfo__.MissionCommandChannel.__GetExternMissionCommandCommunicationObject())));
      }
    }
    /// <summary>
    ///  This is the internally used event handler
    /// </summary>
    public void onInternStartMissionCancelled (System.String Reason__)
    {
      // Same three-way priority as onInternStartMissionAccepted; the reason string is passed on
      // without conversion.
      if (StartMissionCancelledEvent != null)
      {
        StartMissionCancelledEvent(Reason__);
      }
      else if (StaticStartMissionCancelledEvent != null)
      {
        // Sender added so static subscribers can identify the instance.
        StaticStartMissionCancelledEvent(Reason__, (IMetaGameplayCommunicationObject)this);
      }
      else
      {
        // Fallback to the subclass override.
        onStartMissionCancelled(Reason__);
      }
    }
    /// <summary>
    ///  This is the internally used event handler
    /// </summary>
    public void onInternMadeMatch (System.String serializedMissionSpec__)
    {
      // The serialized spec is forwarded untouched; this class does not parse it.
      if (MadeMatchEvent != null)
      {
        MadeMatchEvent(serializedMissionSpec__);
      }
      else if (StaticMadeMatchEvent != null)
      {
        // Static subscribers receive the raising instance as the last argument.
        StaticMadeMatchEvent(serializedMissionSpec__, (IMetaGameplayCommunicationObject)this);
      }
      else
      {
        // Subclass fallback when no event subscriber exists.
        onMadeMatch(serializedMissionSpec__);
      }
    }
    /// <summary>
    ///  This is the internally used event handler
    /// </summary>
    public void onInternRespontToMessage (System.String responseData__, System.UInt64 responseId__)
    {
      // Both the response data and its id reach the receiver unchanged, whichever of the three
      // targets is chosen.
      if (RespontToMessageEvent != null)
      {
        RespontToMessageEvent(responseData__, responseId__);
      }
      else if (StaticRespontToMessageEvent != null)
      {
        // Sender appended after the two payload arguments.
        StaticRespontToMessageEvent(responseData__, responseId__, (IMetaGameplayCommunicationObject)this);
      }
      else
      {
        // Fallback to the abstract onRespontToMessage.
        onRespontToMessage(responseData__, responseId__);
      }
    }
    
    #region internal MetaGameplayCommunicationObject functions
    /// <summary>
    ///  Dummyfunction
    /// </summary>
    public bool RequiresInit ()
    {
      // Answered by the implementation object alone.
      return implMetaGameplayCommunicationObject.RequiresInit();
    }
    /// <summary>
    ///   Sends a message from the gameclient to the server
    /// </summary>
    /// <param name="serializedMessage">
    ///   the Message
    /// </param>
    /// <param name="responseId">
    ///   the responseId
    /// </param>
    public void SendMessage (System.String serializedMessage__, System.UInt64 responseId__)
    {
      // No checking happens here; null or empty strings and any id go straight to the
      // implementation.
      implMetaGameplayCommunicationObject.SendMessage(serializedMessage__, responseId__);
    }
    /// <summary>
    ///   Starts a Mission on gameplay server
    /// </summary>
    /// <param name="opponent1">
    ///   Opponent username
    /// </param>
    /// <param name="map">
    ///   Map identifier
    /// </param>
    public void StartPvEMission (System.String opponent1__, System.String map__, System.String loadout__)
    {
      // Forwarded as is, including loadout, which the summary above does not list.
      implMetaGameplayCommunicationObject.StartPvEMission(opponent1__, map__, loadout__);
    }
    /// <summary>
    ///   Starts a Mission on gameplay server
    /// </summary>
    /// <param name="opponent1">
    ///   Opponent username 1
    /// </param>
    /// <param name="opponent2">
    ///   Opponent username 2
    /// </param>
    /// <param name="map">
    ///   Map identifier
    /// </param>
    public void StartPvPMission (System.String opponent1__, System.String opponent2__, System.String map__, System.String loadout__)
    {
      // Both opponent names, the map and the loadout are passed in the same order they are
      // received.
      implMetaGameplayCommunicationObject.StartPvPMission(opponent1__, opponent2__, map__, loadout__);
    }
    /// <summary>
    ///   Starts a PVE match on gameplay server. When the match is ready an event will be triggered.
    /// </summary>
    public void PreparePvEMatch (System.String request__)
    {
      // The request string is passed through opaque.
      implMetaGameplayCommunicationObject.PreparePvEMatch(request__);
    }
    /// <summary>
    ///   Starts a PVP match asycronously on the gameplay server. When the possible staring times for the match have been found the event MadeMatch
    ///   is triggered, which contains a serialized MissionSpecList. You should then ask the user which of the possible starting times he/she wants
    ///   to select and then start the mission using the StartMission() method.
    /// </summary>
    public void PreparePvPMatch (System.String opponent1__, System.String opponent2__, System.String request__)
    {
      // Only forwards the call; this class keeps no record of the request.
      implMetaGameplayCommunicationObject.PreparePvPMatch(opponent1__, opponent2__, request__);
    }
    /// <summary>
    ///  Internal function to get internal object of Skeleton object.
    /// </summary>
    public PrilaVik.Generated.Intern.Client.__IMetaGameplayCommunicationObjectAPImpl getMetaGameplayCommunicationObjectObject()
    {
      // Returns whatever object the constructor or the setter last stored.
      return this.implMetaGameplayCommunicationObject;
    }
    /// <summary>
    ///  Internal function to set internal object of skeleton object.
    /// </summary>
    public void setMetaGameplayCommunicationObjectObject(PrilaVik.Generated.Intern.Client.__IMetaGameplayCommunicationObjectAPImpl  impl)
    {
      // Only replaces the reference: the handler registration done in the constructor is not
      // repeated, so an object installed here is not given this instance as its handler by this
      // code.
      this.implMetaGameplayCommunicationObject = impl;
    }
    #endregion
    #region eventhandling
    /// <summary>
    /// Target of every forwarded call and property read; a null here makes each of them throw
    /// NullReferenceException.
    /// </summary>
    private PrilaVik.Generated.Intern.Client.__IMetaGameplayCommunicationObjectAPImpl implMetaGameplayCommunicationObject;
    #endregion
    
    #region event declarations
    /// <summary>
    /// Backing delegate for the per-instance event; null means no subscribers, which is exactly
    /// what onInternStartMissionAccepted tests.
    /// </summary>
    private Delegates.void_MissionInfo StartMissionAcceptedEvent;
    public event Delegates.void_MissionInfo StartMissionAcceptedEventHandler
    {
      add
      {
        // Compare-and-swap loop: read the current list, build a combined copy, and store it only
        // if the field still holds the value read. If another thread changed it meanwhile,
        // CompareExchange returns that other value and the loop retries with it, so no
        // subscription is lost.
        Delegates.void_MissionInfo initialValue, newValue;
        do
        {
          initialValue = this.StartMissionAcceptedEvent;
          newValue = (Delegates.void_MissionInfo)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_MissionInfo>(ref this.StartMissionAcceptedEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_MissionInfo initialValue, newValue;
        do
        {
          initialValue = this.StartMissionAcceptedEvent;
          // Delegate.Remove returns the list unchanged when value is not subscribed, and null when
          // the last handler is removed, which sends dispatch on to the static event or the
          // override.
          newValue = (Delegates.void_MissionInfo)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_MissionInfo>(ref this.StartMissionAcceptedEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Static field, so subscribers here see events from every instance that has no instance-level
    /// subscriber of its own.
    /// </summary>
    private static Delegates.void_MissionInfo_IMetaGameplayCommunicationObject StaticStartMissionAcceptedEvent;
    public static event Delegates.void_MissionInfo_IMetaGameplayCommunicationObject StaticStartMissionAcceptedEventHandler
    {
      add
      {
        Delegates.void_MissionInfo_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionAcceptedEvent;
          newValue = (Delegates.void_MissionInfo_IMetaGameplayCommunicationObject)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_MissionInfo_IMetaGameplayCommunicationObject>(ref StaticStartMissionAcceptedEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_MissionInfo_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionAcceptedEvent;
          newValue = (Delegates.void_MissionInfo_IMetaGameplayCommunicationObject)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_MissionInfo_IMetaGameplayCommunicationObject>(ref StaticStartMissionAcceptedEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Per-instance backing for the cancellation event, tested first by
    /// onInternStartMissionCancelled.
    /// </summary>
    private Delegates.void_WString StartMissionCancelledEvent;
    public event Delegates.void_WString StartMissionCancelledEventHandler
    {
      add
      {
        Delegates.void_WString initialValue, newValue;
        do
        {
          initialValue = this.StartMissionCancelledEvent;
          newValue = (Delegates.void_WString)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString>(ref this.StartMissionCancelledEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString initialValue, newValue;
        do
        {
          initialValue = this.StartMissionCancelledEvent;
          newValue = (Delegates.void_WString)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString>(ref this.StartMissionCancelledEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Class-wide cancellation handlers, used only when the instance has none.
    /// </summary>
    private static Delegates.void_WString_IMetaGameplayCommunicationObject StaticStartMissionCancelledEvent;
    public static event Delegates.void_WString_IMetaGameplayCommunicationObject StaticStartMissionCancelledEventHandler
    {
      add
      {
        Delegates.void_WString_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionCancelledEvent;
          newValue = (Delegates.void_WString_IMetaGameplayCommunicationObject)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_IMetaGameplayCommunicationObject>(ref StaticStartMissionCancelledEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionCancelledEvent;
          newValue = (Delegates.void_WString_IMetaGameplayCommunicationObject)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_IMetaGameplayCommunicationObject>(ref StaticStartMissionCancelledEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Per-instance backing for MadeMatch; its null state selects the next fallback.
    /// </summary>
    private Delegates.void_WString MadeMatchEvent;
    public event Delegates.void_WString MadeMatchEventHandler
    {
      add
      {
        Delegates.void_WString initialValue, newValue;
        do
        {
          initialValue = this.MadeMatchEvent;
          newValue = (Delegates.void_WString)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString>(ref this.MadeMatchEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString initialValue, newValue;
        do
        {
          initialValue = this.MadeMatchEvent;
          newValue = (Delegates.void_WString)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString>(ref this.MadeMatchEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Shared MadeMatch handlers across all instances.
    /// </summary>
    private static Delegates.void_WString_IMetaGameplayCommunicationObject StaticMadeMatchEvent;
    public static event Delegates.void_WString_IMetaGameplayCommunicationObject StaticMadeMatchEventHandler
    {
      add
      {
        Delegates.void_WString_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticMadeMatchEvent;
          newValue = (Delegates.void_WString_IMetaGameplayCommunicationObject)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_IMetaGameplayCommunicationObject>(ref StaticMadeMatchEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticMadeMatchEvent;
          newValue = (Delegates.void_WString_IMetaGameplayCommunicationObject)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_IMetaGameplayCommunicationObject>(ref StaticMadeMatchEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Per-instance backing for the response event.
    /// </summary>
    private Delegates.void_WString_uint64 RespontToMessageEvent;
    public event Delegates.void_WString_uint64 RespontToMessageEventHandler
    {
      add
      {
        Delegates.void_WString_uint64 initialValue, newValue;
        do
        {
          initialValue = this.RespontToMessageEvent;
          newValue = (Delegates.void_WString_uint64)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_uint64>(ref this.RespontToMessageEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString_uint64 initialValue, newValue;
        do
        {
          initialValue = this.RespontToMessageEvent;
          newValue = (Delegates.void_WString_uint64)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_uint64>(ref this.RespontToMessageEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Shared response handlers, each receiving the instance as a third argument.
    /// </summary>
    private static Delegates.void_WString_uint64_IMetaGameplayCommunicationObject StaticRespontToMessageEvent;
    public static event Delegates.void_WString_uint64_IMetaGameplayCommunicationObject StaticRespontToMessageEventHandler
    {
      add
      {
        Delegates.void_WString_uint64_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticRespontToMessageEvent;
          newValue = (Delegates.void_WString_uint64_IMetaGameplayCommunicationObject)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_uint64_IMetaGameplayCommunicationObject>(ref StaticRespontToMessageEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_WString_uint64_IMetaGameplayCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticRespontToMessageEvent;
          newValue = (Delegates.void_WString_uint64_IMetaGameplayCommunicationObject)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_WString_uint64_IMetaGameplayCommunicationObject>(ref StaticRespontToMessageEvent, newValue, initialValue) != initialValue);
      }
    }
    #endregion
  }
}
