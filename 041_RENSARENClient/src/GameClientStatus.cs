/*
 * Keeps a client's connection state and permits only two moves, Disconnected to Connected and
 * Connected to Disconnected; any other request, including staying in the same state, throws.
 */
namespace RENSAREN.Client {
    public class GameClientStatus {
        public GameClientState Value { get; private set; }

        public bool IsValidStartState {
            get { return Value == GameClientState.Disconnected; }
        }
        
        public void TransitionTo(GameClientState newState) {
            switch (Value) {
                case GameClientState.Disconnected:
                    if (newState != GameClientState.Connected) {
                        throw new GameClientStateTransistionException(newState);
                    }
                    break;
                case GameClientState.Connected:
                    if (newState != GameClientState.Disconnected) {
                        throw new GameClientStateTransistionException(newState);
                    }
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
            // Reached only when the switch accepted the move, so a rejected request leaves Value
            // unchanged.
            Value = newState;
        }
    }
}
