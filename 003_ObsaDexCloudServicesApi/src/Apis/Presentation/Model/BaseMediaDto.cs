/*
 * Holds one shared media item's identifiers, title, privacy, share and upload times, view count,
 * owner and parent folder, with member-by-member value equality. Equals(object) screens out null,
 * identity and mismatched runtime types before it hands off to the typed Equals. The typed Equals
 * compares strings by value and compares the nested Owner and ParentFolder through their own
 * Equals overrides. GetHashCode mixes the same ten members, so instances that are equal also hash
 * alike, and ToString serializes the item as indented JSON.
 */
using System;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model {
    /// <summary>
    /// model contains the most generic representation of a Media/Resource being shared in Present.
    /// </summary>
    public class BaseMediaDto : IEquatable<BaseMediaDto> {
        public string Hash { get; set; }

        public string StorageFileId { get; set; }

        public string QuizId { get; set; }

        public string Title { get; set; }

        public MediaPrivacy Privacy { get; set; }

        public DateTime ShareDateTime { get; set; }

        public DateTime? UploadDateTime { get; set; }

        public BaseUserDto Owner { get; set; }

        public long ViewCount { get; set; }

        public BaseFolderDto ParentFolder { get; set; }

        /// <summary>
        /// All members are checked for object equality.
        /// </summary>
        public bool Equals(BaseMediaDto other) {
            return string.Equals(Hash, other.Hash)
                   && string.Equals(StorageFileId, other.StorageFileId)
                   && string.Equals(QuizId, other.QuizId)
                   && string.Equals(Title, other.Title)
                   && Equals(Privacy, other.Privacy)
                   && UploadDateTime.Equals(other.UploadDateTime)
                   && ShareDateTime.Equals(other.ShareDateTime)
                   && Equals(Owner, other.Owner)
                   && Equals(ParentFolder, other.ParentFolder)
                   && ViewCount.Equals(other.ViewCount);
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

            // The cast cannot fail here, because the type check above already guarantees an exact
            // BaseMediaDto.
            return Equals((BaseMediaDto) obj);
        }

        public override int GetHashCode() {
            unchecked {
                int hashCode = (Hash?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (StorageFileId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (QuizId?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Title?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ Privacy.GetHashCode();
                // An absent UploadDateTime contributes 0, which matches how the null reference
                // members are folded in.
                hashCode = (hashCode * 397) ^ UploadDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ ShareDateTime.GetHashCode();
                hashCode = (hashCode * 397) ^ (Owner?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ParentFolder?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ ViewCount.GetHashCode();
                return hashCode;
            }
        }

        public override string ToString() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
