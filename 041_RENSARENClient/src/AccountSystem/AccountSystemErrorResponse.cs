/*
 * Holds one account-system error, naming an element and its error codes, with an emptiness test
 * and a printable form.
 */
namespace RENSAREN.Client.AccountSystem
{
    using System;

    public class AccountSystemErrorResponse
    {
        public bool IsEmpty
        {
            // An empty but non-null code array still counts as non-empty.
            get { return String.IsNullOrEmpty(this.Element) && this.ErrorCodes == null; }
        }

        public string Element { get; set; }
        public string[] ErrorCodes { get; set; }

        public override string ToString()
        {
            // Null codes print as nothing, so an element "email" with no codes gives "email: ".
            return String.Format("{0}: {1}", this.Element, String.Join(", ", this.ErrorCodes ?? new string[0]));
        }
    }
}
