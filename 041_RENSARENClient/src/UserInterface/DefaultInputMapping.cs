/*
 * Translates mouse and keyboard events from an input controller into named interaction events for
 * cells and the camera. The constructor subscribes each Invoke method to one controller event.
 * Mouse moves drive cell drags, the wheel drives zoom, and a left-button release fires the default
 * action. The right button drives camera drag, and the arrow keys drive camera movement. Each
 * Invoke method re-raises to the handlers stored in its private delegate field, and each public
 * event's add and remove accessors change that field. Subscriptions are made once in the
 * constructor, and nothing in this class removes them.
 */
using System;
using RENSAREN.Client.Interfaces.Visualization;
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input;
using RENSAREN.UnityCommons.Interfaces.Input.Mouse;
using RENSAREN.UnityCommons.Visualization;
using Dalvevio.Unity.Interfaces.LogicConnection.LogicElements.Eventhandling;
using UnityEngine;

namespace RENSAREN.Client.UserInterface
{
public class DefaultInputMapping : IInputMapping
{
  /// <summary>
  /// Kept for the object's lifetime, but its Mouse and Keyboard members are only read in the
  /// constructor.
  /// </summary>
  private readonly IInputController mInputController;

  /// <summary>
  /// Wires all controller events at once; a null controller or a null Mouse throws
  /// NullReferenceException during this wiring.
  /// </summary>
  public DefaultInputMapping( IInputController inputController )
  {
    mInputController = inputController;
    mInputController.Mouse.OnMouseMove += InvokeCellDrag;
    mInputController.Mouse.OnMouseMoveStart += InvokeCellDragStart;
    mInputController.Mouse.OnMouseMoveEnd += InvokeCellDragEnd;
    mInputController.Mouse.OnMouseWheel += InvokeCameraZoom;
    // Hooked to button release rather than press, so the default action is raised only once the
    // left button is let go.
    mInputController.Mouse.LeftButton.OnButtonUp += InvokeDefaultAction;
    // The right button gives camera drag a full start, drag and end sequence across these three
    // subscriptions.
    mInputController.Mouse.RightButton.OnButtonDown += InvokeCameraDragStart;
    mInputController.Mouse.RightButton.OnButtonUp += InvokeCameraDragEnd;
    mInputController.Mouse.RightButton.OnButtonDrag += InvokeCameraDrag;
    // Each arrow key turns its OnIsActive event into a camera move that carries a fixed unit
    // direction and that event's DeltaTime, so handlers can scale movement by elapsed time; the
    // sender passed on is this mapping, not the key object o.
    mInputController.Keyboard[KeyCode.UpArrow].OnIsActive += ( o, e ) => InvokeCameraMove( this, new DragEventArgs( Vector2D.Up, e.DeltaTime ) );
    mInputController.Keyboard[KeyCode.LeftArrow].OnIsActive += ( o, e ) => InvokeCameraMove( this, new DragEventArgs( Vector2D.Left, e.DeltaTime ) );
    mInputController.Keyboard[KeyCode.DownArrow].OnIsActive += ( o, e ) => InvokeCameraMove( this, new DragEventArgs( Vector2D.Down, e.DeltaTime ) );
    mInputController.Keyboard[KeyCode.RightArrow].OnIsActive += ( o, e ) => InvokeCameraMove( this, new DragEventArgs( Vector2D.Right, e.DeltaTime ) );
  }

  /// <summary>
  /// The delegate field is read when the event fires, so subscribers added after construction still
  /// receive it; with no subscribers the field is null and nothing is called.
  /// </summary>
  private void InvokeCellDragStart( object sender, MouseActionEventArgs e )
  {
    if( OnCellDragStartDelegate != null )
      OnCellDragStartDelegate( sender, e );
  }

  private void InvokeCellDragEnd( object sender, MouseActionEventArgs e )
  {
    if( OnCellDragEndDelegate != null )
      OnCellDragEndDelegate( sender, e );
  }

  private void InvokeCellDrag( object sender, DragEventArgs e )
  {
    if( OnCellDragDelegate != null )
      OnCellDragDelegate( sender, e );
  }

  private void InvokeCameraSnap( object sender, DragEventArgs e )
  {
    if( OnCameraSnapDelegate != null )
      OnCameraSnapDelegate( sender, e );
  }

  private void InvokeCameraZoom( object sender, DragEventArgs e )
  {
    if( OnCameraZoomDelegate != null )
      OnCameraZoomDelegate( sender, e );
  }

  private void InvokeCameraDrag( object sender, DragEventArgs e )
  {
    if( OnCameraDragDelegate != null )
      OnCameraDragDelegate( sender, e );
  }

  private void InvokeCameraDragStart( object sender, MouseActionEventArgs mouseActionEventArgs )
  {
    if( OnCameraDragStartDelegate != null )
      OnCameraDragStartDelegate( sender, mouseActionEventArgs );
  }

  private void InvokeCameraDragEnd( object sender, MouseActionEventArgs mouseActionEventArgs )
  {
    if( OnCameraDragEndDelegate != null )
      OnCameraDragEndDelegate( sender, mouseActionEventArgs );
  }

  private void InvokeDefaultAction( object sender, MouseActionEventArgs mouseActionEventArgs )
  {
    if( OnDefaultActionDelegate != null )
      OnDefaultActionDelegate( sender, mouseActionEventArgs );
  }

  /// <summary>
  /// All four arrow-key lambdas end here, so one OnCameraMove subscriber receives movement from
  /// every arrow key.
  /// </summary>
  private void InvokeCameraMove( object sender, DragEventArgs dragEventArgs )
  {
    if( OnCameraMoveDelegate != null )
      OnCameraMoveDelegate( sender, dragEventArgs );
  }

  private EventHandler<DragEventArgs> OnCameraRotateDelegate;

  /// <summary>
  /// For this event and the other camera and default-action events, subscription changes run under
  /// a lock on this instance, so concurrent add or remove calls are serialized instead of racing on
  /// the delegate field.
  /// </summary>
  public event EventHandler<DragEventArgs> OnCameraRotate
  {
    add
    {
      lock( this ) { OnCameraRotateDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraRotateDelegate -= value; }
    }
  }

  private EventHandler<DragEventArgs> OnCameraZoomDelegate;

  public event EventHandler<DragEventArgs> OnCameraZoom
  {
    add
    {
      lock( this ) { OnCameraZoomDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraZoomDelegate -= value; }
    }
  }

  private EventHandler<DragEventArgs> OnCameraSnapDelegate;

  public event EventHandler<DragEventArgs> OnCameraSnap
  {
    add
    {
      lock( this ) { OnCameraSnapDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraSnapDelegate -= value; }
    }
  }

  private EventHandler<MouseActionEventArgs> OnDefaultActionDelegate;

  public event EventHandler<MouseActionEventArgs> OnDefaultAction
  {
    add
    {
      lock( this ) { OnDefaultActionDelegate += value; }
    }
    remove
    {
      lock( this ) { OnDefaultActionDelegate -= value; }
    }
  }

  private EventHandler<MouseActionEventArgs> OnCameraDragEndDelegate;

  public event EventHandler<MouseActionEventArgs> OnCameraDragEnd
  {
    add
    {
      lock( this ) { OnCameraDragEndDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraDragEndDelegate -= value; }
    }
  }

  private EventHandler<MouseActionEventArgs> OnCameraDragStartDelegate;

  public event EventHandler<MouseActionEventArgs> OnCameraDragStart
  {
    add
    {
      lock( this ) { OnCameraDragStartDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraDragStartDelegate -= value; }
    }
  }

  private EventHandler<DragEventArgs> OnCameraDragDelegate;

  public event EventHandler<DragEventArgs> OnCameraDrag
  {
    add
    {
      lock( this ) { OnCameraDragDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraDragDelegate -= value; }
    }
  }

  private EventHandler<DragEventArgs> OnCameraMoveDelegate;

  public event EventHandler<DragEventArgs> OnCameraMove
  {
    add
    {
      lock( this ) { OnCameraMoveDelegate += value; }
    }
    remove
    {
      lock( this ) { OnCameraMoveDelegate -= value; }
    }
  }

  private EventHandler<DragEventArgs> OnCellDragDelegate;

  /// <summary>
  /// Unlike the camera events, the cell drag events change their delegate fields without taking a
  /// lock.
  /// </summary>
  public event EventHandler<DragEventArgs> OnCellDrag
  {
    add
    {
      OnCellDragDelegate += value;
    }

    remove
    {
      OnCellDragDelegate -= value;
    }
  }

  private EventHandler<MouseActionEventArgs> OnCellDragStartDelegate;

  public event EventHandler<MouseActionEventArgs> OnCellDragStart
  {
    add
    {
      OnCellDragStartDelegate += value;
    }

    remove
    {
      OnCellDragStartDelegate -= value;
    }
  }

  private EventHandler<MouseActionEventArgs> OnCellDragEndDelegate;

  public event EventHandler<MouseActionEventArgs> OnCellDragEnd
  {
    add
    {
      OnCellDragEndDelegate += value;
    }

    remove
    {
      OnCellDragEndDelegate -= value;
    }
  }
}
}
