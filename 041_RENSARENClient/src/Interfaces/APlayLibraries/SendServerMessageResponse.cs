namespace RENSAREN.Client.Interfaces.APlayLibraries
{
  using PrilaVik.Generated.Intern.Client;
  using TormeTo;
  
  /// <summary>
  ///  Skeleton class which handles all the internal handling,  e.g. conversion from internal types to exported ones and 
  ///  handling of serverside controller objects. Implements the ISendServerMessageResponse
  ///  functionality.
  /// </summary>
  public class SendServerMessageResponse : ISendServerMessageResponseSkeleton, ISendServerMessageResponseImpl, __ISendServerMessageResponseAPEvents
  {
    /// <summary>
    /// Same binding as the other skeletons: registered initializer first, else a factory-created
    /// impl, then this object is registered as the impl's handler.
    /// </summary>
    public  SendServerMessageResponse()
    {
      if (APlayInitializer.GetInitializer() != null)
      {
        // The cast fails with InvalidCastException when the initializer does not implement
        // __ISendServerMessageResponseAPImpl.
        setSendServerMessageResponseObject((__ISendServerMessageResponseAPImpl)APlayInitializer.GetInitializer());
      }
      else
      {
        setSendServerMessageResponseObject(APlayObjectFactory.CreateSendServerMessageResponseImpl());
      }
      ((__SendServerMessageResponse)getSendServerMessageResponseObject()).SendServerMessageResponseHandler = this; 
    }
    
    /// <summary>
    ///  Gets or sets the ISendServerMessageResponseHandler
    /// </summary>
    public virtual ISendServerMessageResponseEvents SendServerMessageResponseHandler
    {
      // The handler is stored only; nothing in this class invokes it.
      get
      {
        return handler_;
      }
      set
      {
        handler_ = value;
      }
    }
    /// <summary>
    ///  Gets the APlayEntityId
    /// </summary>
    public virtual System.UInt64 APlayEntityId
    {
      get
      {
        // Reads through the impl, so it is valid only after construction has set it.
        return implSendServerMessageResponse.APlayEntityId;
      }
    }
    private ISendServerMessageResponseEvents handler_;
    
    #region internal SendServerMessageResponse functions
    /// <summary>
    ///  Dummyfunction
    /// </summary>
    public bool RequiresInit ()
    {
      return implSendServerMessageResponse.RequiresInit();
    }
    /// <summary>
    ///  Internal function to get internal object of Skeleton object.
    /// </summary>
    public __ISendServerMessageResponseAPImpl getSendServerMessageResponseObject()
    {
      return this.implSendServerMessageResponse;
    }
    /// <summary>
    ///  Internal function to set internal object of skeleton object.
    /// </summary>
    public void setSendServerMessageResponseObject(__ISendServerMessageResponseAPImpl  impl)
    {
      this.implSendServerMessageResponse = impl;
    }
    #endregion
    private PrilaVik.Generated.Intern.Client.__ISendServerMessageResponseAPImpl implSendServerMessageResponse;
  }
}
