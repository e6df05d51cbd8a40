/*
 * Defines the profile types: a user's named profile holds a string-keyed map of items, and each
 * item is a raw string tagged as a plain string or a JSON array. AsType reads an item back, and
 * DataAsJson turns the whole map into one JSON object according to each item's tag.
 * ProfileNotFoundException derives from StorageApiException, so handlers for that type also catch
 * it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.CloudServices.Api.Apis.Upload;

namespace ObsaDex.CloudServices.Api.Apis.Profile
{
	public class ProfileApiException : Exception
	{
		public ProfileApiException() { }
		public ProfileApiException(string message) : base(message) { }
		public ProfileApiException(string message, Exception inner) : base(message, inner) { }
	}

	public class ProfileItem
	{
		public ProfileItemType Type { get; set; }
		public string RawValue { get; set; }
		public ProfileItem(string value, ProfileItemType type)
		{
			RawValue = value;
			Type = type;
		}

		public ProfileItem(string value)
		{
			RawValue = value;
			Type = ProfileItemType.String;
		}

		/// <summary>
		/// A string target gets RawValue unchanged, with no parsing. Any other T is deserialized
		/// from RawValue as JSON, so a plain word like "hello" will not parse for a non-string T.
		/// </summary>
		public T AsType<T>() where T : class
		{
			if (typeof(T) == typeof(string))
			{
				return RawValue as T;
			}
			return JsonConvert.DeserializeObject<T>(RawValue);
		}

	}

	public class ProfileNotFoundException : StorageApiException
	{
		public ProfileNotFoundException() { }
		public ProfileNotFoundException(string message) : base(message) { }
		public ProfileNotFoundException(string message, Exception inner) : base(message, inner) { }
	}

	public class UserProfile
	{
		private string _obsaDexId;
		private string _profileName;
		private IDictionary<string, ProfileItem> _data;

		public string ObsaDexId
		{
			get => _obsaDexId;
			private set=> _obsaDexId = value;
		}
		public string ProfileName
		{
			get => _profileName;
			private set=> _profileName = value;
		}
		public IDictionary<string, ProfileItem> Data
		{
			get => _data;
			set=> _data = value;
		}

		public UserProfile(string obsaDexId, string profileName):
			this(obsaDexId, profileName, new Dictionary<string, ProfileItem>()) {}

		/// <summary>
		/// The entries are copied into a new Dictionary, so later additions to the passed
		/// collection don't reach Data. A repeated key makes ToDictionary throw ArgumentException.
		/// </summary>
		public UserProfile(string obsaDexId, string profileName, IEnumerable<KeyValuePair<string, ProfileItem>> data)
		{
			ObsaDexId = obsaDexId;
			ProfileName = profileName;
			Data = data.ToDictionary(i => i.Key, i=> i.Value);
		}

		/// <summary>
		/// String items are written as JSON strings, and Array items are parsed and written as JSON
		/// arrays. For example, a "Tags" item tagged Array with raw value ["a","b"] gives
		/// {"Tags":["a","b"]} rather than a quoted string. Any other tag throws
		/// InvalidOperationException.
		/// </summary>
		public string DataAsJson()
		{
			return JsonConvert.SerializeObject(Data.ToDictionary(kvp => kvp.Key, a => a.Value switch
			{
				_ when a.Value.Type == ProfileItemType.String => (object)a.Value.AsType<string>(),
				_ when a.Value.Type == ProfileItemType.Array => a.Value.AsType<IEnumerable<string>>(),
				_ => throw new InvalidOperationException($"Unsupported type: {a.Value.Type}")
			}));
		}

		public static readonly string DefaultProfileName = "UserProfile";
		/// <summary>
		/// Key names for entries in Data.
		/// </summary>
		public static class DefaultKeys
		{
			public static readonly string Email = "Email";
			public static readonly string IsActivated = "IsActivated";
			public static readonly string TwitterId = "TwitterId";

			public static readonly string DisplayName = "DisplayName";
			public static readonly string FirstName = "FirstName";
			public static readonly string LastName = "LastName";
			public static readonly string ProfilePictureUrl = "ProfilePictureUrl";
		}

	}


}
