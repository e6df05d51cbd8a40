/*
 * Folder tree node that extends BaseFolderDto with child folder and media lists, and gives value
 * equality and hashing over the base fields and both lists in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace ObsaDex.CloudServices.Api.Apis.Presentation.Model
{
    public class FolderDto : BaseFolderDto, IEquatable<FolderDto>
    {
        public FolderDto() : this(null)
        {
        }

        /// <summary>
        /// Both lists start empty, and the parameterless constructor passes null to the base.
        /// </summary>
        public FolderDto(BaseFolderDto baseFolderDto) : base(baseFolderDto)
        {
            SubFolders = new List<FolderDto>();
            Media = new List<BaseMediaDto>();
        }

        public ICollection<FolderDto> SubFolders { get; set; }

        public ICollection<BaseMediaDto> Media { get; set; }

        public bool Equals(FolderDto other)
        {
            if (other == null) return false;
            if (ReferenceEquals(this, other)) return true;
            // SequenceEqual pairs elements in order, so the same children in another order are
            // unequal; child folders compare recursively.
            return base.Equals(other) && SubFolders.SequenceEqual(other.SubFolders) && Media.SequenceEqual(other.Media);
        }

        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact type check, so a derived-type instance never equals a plain FolderDto.
            if (obj.GetType() != GetType()) return false;
            return Equals((FolderDto) obj);
        }

        public override int GetHashCode()
        {
            var hashCode = base.GetHashCode();
            unchecked
            {
                // Each list folds in order: element hashes 1 then 2 give 1, then 1*397 xor 2 =
                // 399; a null list or element adds 0.
                hashCode = (hashCode * 397) ^ (SubFolders?.Aggregate(0, (h, f) => (h * 397) ^ (f?.GetHashCode() ?? 0)) ?? 0);
                hashCode = (hashCode * 397) ^ (Media?.Aggregate(0, (h, m) => (h * 397) ^ (m?.GetHashCode() ?? 0)) ?? 0);
            }
            return hashCode;
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this, Formatting.Indented);
        }
    }
}
