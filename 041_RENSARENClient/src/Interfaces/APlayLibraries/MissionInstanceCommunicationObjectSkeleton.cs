/*
 * Adapts an internal mission-instance object to the public interface and routes its single
 * notification, StartMissionForClients. The constructor obtains the implementation from the APlay
 * initializer when set, otherwise from the object factory, and registers itself as its handler.
 * onInternStartMissionForClients delivers to the instance event if subscribed, else to the static
 * event with this as sender, else to the abstract onStartMissionForClients. Event subscriptions
 * use lock-free compare-and-swap loops.
 */
namespace RENSAREN.Client.Interfaces.APlayLibraries
{
  using PrilaVik.Generated.Intern.Client;
  using TormeTo;
  using System;
  using System.Threading;
  
  /// <summary>
  ///  Skeleton class which handles all the internal handling,  e.g. conversion from internal types to exported ones and 
  ///  handling of serverside controller objects. Needs to be inherited from, to implement the IMissionInstanceCommunicationObject
  ///  functionality.
  /// </summary>
  public abstract class MissionInstanceCommunicationObjectSkeleton : IMissionInstanceCommunicationObjectSkeleton, IMissionInstanceCommunicationObjectImpl, IMissionInstanceCommunicationObjectEvents,__IMissionInstanceCommunicationObjectAPEvents
  {
    /// <summary>
    /// The field is set before the handler assignment, which reads it through the getter; a
    /// mismatched initializer type fails the cast with InvalidCastException.
    /// </summary>
    public  MissionInstanceCommunicationObjectSkeleton()
    {
      if (APlayInitializer.GetInitializer() != null)
      {
        setMissionInstanceCommunicationObjectObject((__IMissionInstanceCommunicationObjectAPImpl)APlayInitializer.GetInitializer());
      }
      else
      {
        setMissionInstanceCommunicationObjectObject(APlayObjectFactory.CreateMissionInstanceCommunicationObjectImpl());
      }
      ((__MissionInstanceCommunicationObject)getMissionInstanceCommunicationObjectObject()).MissionInstanceCommunicationObjectHandler = this; 
    }
    
    /// <summary>
    ///  This is the event you need to implement to handle the StartMissionForClients event of MissionInstanceCommunicationObject.
    /// </summary>
    public abstract void onStartMissionForClients () ;
    
    /// <summary>
    ///  Gets the APlayEntityId
    /// </summary>
    public virtual System.UInt64 APlayEntityId
    {
      get
      {
        return implMissionInstanceCommunicationObject.APlayEntityId;
      }
    }
    /// <summary>
    ///  This is the internally used event handler
    /// </summary>
    public void onInternStartMissionForClients ()
    {
      // Only one target runs: instance subscribers suppress both the static event and the
      // override.
      if (StartMissionForClientsEvent != null)
      {
        StartMissionForClientsEvent();
      }
      else if (StaticStartMissionForClientsEvent != null)
      {
        // The static event carries no payload, so the sender is its only argument.
        StaticStartMissionForClientsEvent((IMissionInstanceCommunicationObject)this);
      }
      else
      {
        // Reached only when neither event has subscribers.
        onStartMissionForClients();
      }
    }
    
    #region internal MissionInstanceCommunicationObject functions
    /// <summary>
    ///  Dummyfunction
    /// </summary>
    public bool RequiresInit ()
    {
      // Forwarded to the implementation without any local state.
      return implMissionInstanceCommunicationObject.RequiresInit();
    }
    /// <summary>
    ///  Internal function to get internal object of Skeleton object.
    /// </summary>
    public PrilaVik.Generated.Intern.Client.__IMissionInstanceCommunicationObjectAPImpl getMissionInstanceCommunicationObjectObject()
    {
      return this.implMissionInstanceCommunicationObject;
    }
    /// <summary>
    ///  Internal function to set internal object of skeleton object.
    /// </summary>
    public void setMissionInstanceCommunicationObjectObject(PrilaVik.Generated.Intern.Client.__IMissionInstanceCommunicationObjectAPImpl  impl)
    {
      // Replacing the object here does not repeat the handler registration from the constructor.
      this.implMissionInstanceCommunicationObject = impl;
    }
    #endregion
    #region eventhandling
    private PrilaVik.Generated.Intern.Client.__IMissionInstanceCommunicationObjectAPImpl implMissionInstanceCommunicationObject;
    #endregion
    
    #region event declarations
    /// <summary>
    /// Null means no subscribers, which sends dispatch on to the static event.
    /// </summary>
    private Delegates.void_ StartMissionForClientsEvent;
    public event Delegates.void_ StartMissionForClientsEventHandler
    {
      add
      {
        Delegates.void_ initialValue, newValue;
        do
        {
          initialValue = this.StartMissionForClientsEvent;
          // Combined copy is stored only if the field is unchanged since it was read; otherwise
          // the loop retries, so concurrent subscriptions are not lost.
          newValue = (Delegates.void_)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_>(ref this.StartMissionForClientsEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_ initialValue, newValue;
        do
        {
          initialValue = this.StartMissionForClientsEvent;
          newValue = (Delegates.void_)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_>(ref this.StartMissionForClientsEvent, newValue, initialValue) != initialValue);
      }
    }
    /// <summary>
    /// Shared by all instances, hence the sender parameter.
    /// </summary>
    private static Delegates.void_IMissionInstanceCommunicationObject StaticStartMissionForClientsEvent;
    public static event Delegates.void_IMissionInstanceCommunicationObject StaticStartMissionForClientsEventHandler
    {
      add
      {
        Delegates.void_IMissionInstanceCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionForClientsEvent;
          newValue = (Delegates.void_IMissionInstanceCommunicationObject)System.Delegate.Combine(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_IMissionInstanceCommunicationObject>(ref StaticStartMissionForClientsEvent, newValue, initialValue) != initialValue);
      }
      remove
      {
        Delegates.void_IMissionInstanceCommunicationObject initialValue, newValue;
        do
        {
          initialValue = StaticStartMissionForClientsEvent;
          // Removing a handler that is not subscribed leaves the list as it was and ends the loop
          // after one pass.
          newValue = (Delegates.void_IMissionInstanceCommunicationObject)System.Delegate.Remove(initialValue, value);
        } while (System.Threading.Interlocked.CompareExchange<Delegates.void_IMissionInstanceCommunicationObject>(ref StaticStartMissionForClientsEvent, newValue, initialValue) != initialValue);
      }
    }
    #endregion
  }
}
