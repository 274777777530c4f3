/*
 * Profile details for a user, held in UserData: two free-text strings, Tag and Mood.
 */
using System;
using Dalvevio.Core.Compatibility.Annotations;

namespace Dalvevio.ChatAndFriends.Interfaces.DTOs
{
    [DataOnlyObject]
    public sealed class ProfileData
    {
        public String Tag { get; set; }
        public String Mood { get; set; }
    }
}
