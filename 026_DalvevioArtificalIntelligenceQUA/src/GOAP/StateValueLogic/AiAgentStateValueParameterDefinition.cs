namespace Dalvevio.ArtificalIntelligence.QUATAZA.GOAP.StateValueLogic
{
    /// <summary>
    /// Two parameter definitions count as equal when their names match ignoring case, unlike the
    /// base class, which compares by reference.
    /// </summary>
    public class AiAgentStateValueParameterDefinition : AIAgentStateValueDefinition
    {
        public string Name { get; private set; }

        public AiAgentStateValueParameterDefinition(string name)
            : base("<UNNAMEDSTATEVALUEDEFINITION>")
        {
            Name = name;
        }

        public override int GetHashCode()
        {
            // Name can differ in case between two instances that Equals treats as equal, so their
            // hash codes can differ.
            return Name.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            var a = obj as AiAgentStateValueParameterDefinition;
            if ((object)a == null) return false;

            return string.Equals(a.Name, Name, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool operator ==(AiAgentStateValueParameterDefinition a, AiAgentStateValueParameterDefinition b)
        {
            // Either argument being null throws here, because Name is read without a check.
            return string.Equals(a.Name, b.Name, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool operator !=(AiAgentStateValueParameterDefinition a, AiAgentStateValueParameterDefinition b)
        {
            return !(a == b);
        }

        public static bool operator >(AiAgentStateValueParameterDefinition a, AiAgentStateValueParameterDefinition b)
        {
            // Ordering is ordinal and case sensitive, so "a" and "A" are equal under == but not
            // under < or >.
            return (string.CompareOrdinal(a.Name, b.Name) > 0);
        }

        public static bool operator <(AiAgentStateValueParameterDefinition a, AiAgentStateValueParameterDefinition b)
        {
            return (string.CompareOrdinal(a.Name, b.Name) < 0);
        }
    }
}
