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
            // Name can differ in case between two instances that Equals treats as equal, so the
            // hash code ignores case the same way Equals does.
            return System.StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
        }

        public override bool Equals(object obj)
        {
            var other = obj as AiAgentStateValueParameterDefinition;
            if ((object)other == null) return false;

            return string.Equals(other.Name, Name, System.StringComparison.InvariantCultureIgnoreCase);
        }

        public static bool operator ==(AiAgentStateValueParameterDefinition a, AiAgentStateValueParameterDefinition b)
        {
            // Two null references are equal; a null and a non-null reference are not.
            if (ReferenceEquals(a, b)) return true;
            if ((object)a == null || (object)b == null) return false;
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
