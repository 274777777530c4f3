namespace RENSAREN.Client.Interfaces.Movement
{
    /// <summary>
    /// The displacement of one frame along a path. Empty is the single instance returned once the
    /// path has finished, so callers compare against it by reference.
    /// </summary>
    public class MovementStep
    {
        public static readonly MovementStep Empty = new MovementStep(new Vector2D(0, 0));

        public Vector2D MovementVector { get; private set; }

        public MovementStep(Vector2D movementVector)
        {
            MovementVector = movementVector;
        }
    }
}
