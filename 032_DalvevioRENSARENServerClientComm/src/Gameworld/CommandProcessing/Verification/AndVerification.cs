/*
 * Combines verifications with a logical AND. Verify checks them in list order and returns false at
 * the first one that fails, so later ones do not run; an empty list passes. Add together with
 * IEnumerable lets instances be filled using collection-initializer syntax.
 */
using System.Collections;
using System.Collections.Generic;
using FullSerializer;

namespace Dalvevio.RENSAREN.ServerClientCommons.Gameworld.CommandProcessing.Verification
{
    [fsIgnoreIEnumberable]
    public class AndVerification<T> : IVerification<T>, IEnumerable
    {
        public List<IVerification<T>> Verifications { get; set; } = new List<IVerification<T>>();

        public bool Verify(T value, VerificationContext context)
        {
            foreach (var verification in Verifications)
            {
                if (!verification.Verify(value, context))
                    return false;
            }
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return Verifications.GetEnumerator();
        }

        public void Add(IVerification<T> verification)
        {
            Verifications.Add(verification);
        }
    }
}
