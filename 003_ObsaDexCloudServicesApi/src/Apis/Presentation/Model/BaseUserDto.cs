/*
 * Represents a user's identity and display data, with value equality over all four members. It
 * applies the same null, identity and exact-type checks as the other DTOs before it compares
 * ObsaDexId, EmailAddress, DisplayName and FirstAccess. Hashing covers those same members, so
 * equal users always hash alike, and ToString emits the user as indented JSON.
 */
using System;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model {
    /// <summary>
    /// This Model contains information being shared with the Presentation that
    /// </summary>
    public class BaseUserDto : IEquatable<BaseUserDto> {
        public string ObsaDexId { get; set; }

        public string EmailAddress { get; set; }

        public string DisplayName { get; set; }

        /// <summary>
        /// First create date, or date that user first logged on using ObsaDexId,  all times are in UTC.
        /// </summary>
        public DateTime? FirstAccess { get; set; }

        public bool Equals(BaseUserDto other) {
            return string.Equals(ObsaDexId, other.ObsaDexId)
                   && string.Equals(EmailAddress, other.EmailAddress)
                   && string.Equals(DisplayName, other.DisplayName)
                   && FirstAccess.Equals(other.FirstAccess);
        }

        public override bool Equals(object obj) {
            if ( obj == null ) {
                return false;
            }

            if ( ReferenceEquals(this, obj) ) {
                return true;
            }

            if ( obj.GetType() != GetType() ) {
                return false;
            }

            return Equals((BaseUserDto) obj);
        }

        public override int GetHashCode() {
            unchecked {
                int hashCode = (ObsaDexId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (EmailAddress?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (DisplayName?.GetHashCode() ?? 0);
                // An unset FirstAccess contributes 0, and a set one contributes the hash of its
                // DateTime.
                hashCode = (hashCode * 397) ^ FirstAccess.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
