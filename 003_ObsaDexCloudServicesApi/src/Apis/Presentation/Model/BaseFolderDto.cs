/*
 * Holds a folder's owner, parent folder, hash, name and child counts, and gives the folder value
 * equality so that separately built instances with the same data compare and hash alike. Both
 * equality and hashing descend into Owner and the whole ParentFolder chain, so comparing two
 * folders also compares each of their ancestors. ToString renders this whole graph as indented
 * JSON.
 */
using System;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model {
    public class BaseFolderDto : IEquatable<BaseFolderDto> {
        public BaseFolderDto() {

        }

        /// <summary>
        /// Copies Owner, ParentFolder, Hash and Name, sharing the nested Owner and ParentFolder
        /// references, or leaves them null when the source is null. SubFolderCount and MediaCount
        /// are not copied and start at zero.
        /// </summary>
        public BaseFolderDto(BaseFolderDto baseFolderDto) {
            Owner = baseFolderDto?.Owner;
            ParentFolder = baseFolderDto?.ParentFolder;
            Hash = baseFolderDto?.Hash;
            Name = baseFolderDto?.Name;
        }

        public BaseUserDto Owner { get; set; }
        public BaseFolderDto ParentFolder { get; set; }

        public string Hash { get; set; }

        public string Name { get; set; }

        public int SubFolderCount { get; set; }

        public int MediaCount { get; set; }

        public bool Equals(BaseFolderDto other) {
            if ( other == null ) {
                return false;
            }

            if ( ReferenceEquals(this, other) ) {
                return true;
            }

            return Equals(Owner, other.Owner)
                   && Equals(ParentFolder, other.ParentFolder)
                   && string.Equals(Hash, other.Hash)
                   && string.Equals(Name, other.Name)
                   && SubFolderCount == other.SubFolderCount
                   && MediaCount == other.MediaCount;
        }

        public override bool Equals(object obj) {
            if ( obj == null ) {
                return false;
            }

            if ( ReferenceEquals(this, obj) ) {
                return true;
            }

            // The runtime types must match exactly, so an instance of a derived type never equals
            // a plain BaseFolderDto.
            if ( obj.GetType() != GetType() ) {
                return false;
            }

            return Equals((BaseFolderDto) obj);
        }

        public override int GetHashCode() {
            unchecked {
                // Folds the same six members that Equals uses by multiplying by 397 and XORing,
                // and unchecked lets the product wrap on overflow. For example, with every
                // reference null, SubFolderCount 1 and MediaCount 2, the value goes 0, then
                // 0*397^1 = 1, then 1*397^2 = 399.
                int hashCode = (Owner?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (ParentFolder?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Hash?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode * 397) ^ SubFolderCount;
                hashCode = (hashCode * 397) ^ MediaCount;
                return hashCode;
            }
        }

        public override string ToString() {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
