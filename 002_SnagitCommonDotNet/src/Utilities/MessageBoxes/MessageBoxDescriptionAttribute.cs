/*
 * Tags a field with a message-box category and resource keys. GetSearchData joins the localized
 * strings for those keys into one searchable text.
 */
using System;
using System.Linq;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MessageBoxDescriptionAttribute : Attribute
    {
        private readonly MessageBoxCategory _category;
        private readonly string[] _resources;

        public MessageBoxCategory Category => _category;

        public MessageBoxDescriptionAttribute(MessageBoxCategory category, params string[] resources)
        {
            _category = category;
            _resources = resources;
        }
        /// <summary>
        /// Without a category, the field is filed as Uncategorized.
        /// </summary>
        public MessageBoxDescriptionAttribute(params string[] resources) : this(MessageBoxCategory.Uncategorized, resources)
        { }

        public string GetSearchData()
        {
            // This guard is needed because Aggregate throws on an empty sequence.
            if (_resources.Any())
            {
                // For example, two keys whose strings are "Save" and "Image" yield "Save Image".
                return _resources.Select(x => SnagitCommonDotNetRes.Resources.ResourceManager.GetString(x))
                    .Aggregate((x, y) => x + " " + y);
            }

            return string.Empty;
        }
    }
}
