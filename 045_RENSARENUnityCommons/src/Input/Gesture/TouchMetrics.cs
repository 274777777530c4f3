/*
 * Tracks one touch by id, holding its latest and prior position, and Update shifts current into
 * previous before storing the new one.
 */
using RENSAREN.Core.Compability.Interfaces.Math;
using RENSAREN.UnityCommons.Interfaces.Input.Gesture;
using UnityEngine;

namespace RENSAREN.UnityCommons.Input.Gesture
{
	public class TouchMetrics : IModifyableTouchMetrics
	{
		 public Vector2D CurrentPosition {
             get;
             private set;
         }
 
         public Vector2D PreviousPosition {
             get;
             private set;
         }
		 
		 public int Id {
             get;
             private set;
		 }
		
		 public TouchMetrics(Vector2D position, int id)
		 {
		 	// Both positions start equal, so the movement between them is zero until the first
		 	// Update.
		 	CurrentPosition = PreviousPosition = position;
		 	Id = id;
		 }
		
		 public void Update(Vector2D position)
		 {
            PreviousPosition = CurrentPosition;
            CurrentPosition = position;
 		 }
		
		 /// <summary>
		 /// Only ever goes from true to false; nothing here re-enables it.
		 /// </summary>
		 private bool mEnabled = true;
		
		 public void Disable()
		 {
		 	mEnabled = false;
		 }
		
		 public bool Enabled
		 {
		 	get
		 	{
		 		return mEnabled;
		 	}
		 } 
	}
}
