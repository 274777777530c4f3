/*
 * Defines two message classes for a credential login: a request carrying an email, a Guid app key
 * and a password, and a response carrying a Guid session value.
 */
namespace TeltaTro.AccountSystem.Client.DTOs;

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("TeltaTro.Generator", "1.0.0.0")]
public sealed class LoginWithCredentialsRequest: global::TeltaTro.Common.ServiceCommunication.ISerializableMessage
{
    /// <summary>
    /// String backing fields stay null until assigned, and no accessor validates or trims the
    /// values.
    /// </summary>
    private string mEmail;

    public string Email
    {
        get => mEmail;
        set => mEmail = value;
    }

    private global::System.Guid mAppKey;

    public global::System.Guid AppKey
    {
        get => mAppKey;
        set => mAppKey = value;
    }

    private string mPassword;

    public string Password
    {
        get => mPassword;
        set => mPassword = value;
    }
}

[global::System.CodeDom.Compiler.GeneratedCodeAttribute("TeltaTro.Generator", "1.0.0.0")]
public sealed class LoginWithCredentialsResponse: global::TeltaTro.Common.ServiceCommunication.ISerializableMessage
{
    /// <summary>
    /// The response holds only this one Guid.
    /// </summary>
    private global::System.Guid mSessionHash;

    public global::System.Guid SessionHash
    {
        get => mSessionHash;
        set => mSessionHash = value;
    }
}
