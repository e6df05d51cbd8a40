// Stand-in for the cloud asset and presentation services: asset collections and assets, users,
// media, folders, groups, instance information and survey responses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.StandIn
{
	public partial class StandInServer
	{
		private readonly Dictionary<string, User> _users = new Dictionary<string, User>();
		private readonly Dictionary<string, Collection> _collections = new Dictionary<string, Collection>();
		private readonly Dictionary<string, Media> _media = new Dictionary<string, Media>();
		private readonly Dictionary<string, Folder> _folders = new Dictionary<string, Folder>();
		private readonly Dictionary<string, Group> _groups = new Dictionary<string, Group>();
		private readonly List<(string SurveyId, JObject Response)> _surveyResponses = new List<(string, JObject)>();
		private string _firstClientId;

		private sealed class User
		{
			public string Id;
			public string Email;
			public string DisplayName;
			public DateTime? FirstAccess;
			// Set once the presentation service was asked to provision the user.
			public bool Provisioned;
		}

		private sealed class Collection
		{
			public string Name;
			public string Title;
			public string Description;
			public string Owner;
			public Dictionary<string, JObject> Assets = new Dictionary<string, JObject>();
		}

		private sealed class Media
		{
			public string Hash;
			public string Owner;
			public string FolderHash;
			public JObject Fields;
			public DateTime Shared = DateTime.UtcNow;
			public DateTime? Uploaded;
		}

		private sealed class Folder
		{
			public string Hash;
			public string Owner;
			public string Name;
			public string ParentHash;
		}

		private sealed class Group
		{
			public string Owner;
			public List<JObject> Members = new List<JObject>();
			public List<string> Media = new List<string>();
		}

		private User UserByEmail(string email)
		{
			var user = _users.Values.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase));
			if (user == null)
			{
				user = new User { Id = NewId(), Email = email, DisplayName = email.Split('@')[0] };
				_users[user.Id] = user;
			}
			return user;
		}

		private object UserDto(string id)
		{
			_users.TryGetValue(id, out var user);
			return new { ObsaDexId = id, EmailAddress = user?.Email, DisplayName = user?.DisplayName, user?.FirstAccess };
		}

		private Reply Assets(Call c)
		{
			var p = c.Path;
			if (Is(p, "asset", "collections"))
			{
				if (p.Length == 2 && c.Method == "GET")
				{
					return Json(200, _collections.Values.Select(x => new { x.Name, x.Title, x.Description }));
				}
				if (p.Length == 2 && c.Method == "POST")
				{
					var collection = new Collection { Name = Str(c.Json, "Name"), Title = Str(c.Json, "Title"), Description = Str(c.Json, "Description"), Owner = c.Session.Sub };
					if (string.IsNullOrEmpty(collection.Name) || string.IsNullOrEmpty(collection.Title) || string.IsNullOrEmpty(collection.Description))
					{
						return Error(422, "Name, Title and Description are required.");
					}
					if (_collections.ContainsKey(collection.Name))
					{
						return Error(409, $"Collection {collection.Name} exists.");
					}
					_collections[collection.Name] = collection;
					return Json(201, new { collection.Name, collection.Title, collection.Description });
				}
				if (p.Length == 3 && c.Method == "DELETE")
				{
					var denied = FindOwned(c, _collections, p[2], "collection", r => r.Owner, out var collection);
					if (denied != null)
					{
						return denied;
					}
					_collections.Remove(p[2]);
					return Empty(204);
				}
				return null;
			}

			if (!Is(p, "CollectionAssets", "v1", "Assets"))
			{
				return null;
			}
			if (p.Length == 3 && c.Method == "POST")
			{
				return CreateAsset(c);
			}
			if (p.Length < 4)
			{
				return null;
			}
			if (!_collections.TryGetValue(p[3], out var owner))
			{
				return Error(404, $"No collection {p[3]}.");
			}
			if (p.Length == 4 && c.Method == "GET")
			{
				// The filter keeps the assets whose name contains it.
				var filter = c.Arg("filter");
				return Json(200, owner.Assets.Values.Where(a => filter == null || ((string)a["Name"]).IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0));
			}
			if (p.Length != 5)
			{
				return null;
			}
			if (!owner.Assets.TryGetValue(p[4], out var asset))
			{
				return Error(404, $"No asset {p[4]} in {p[3]}.");
			}
			if (c.Method == "GET")
			{
				return Json(200, asset);
			}
			if (c.Method == "DELETE")
			{
				var denied = NotOwner(c, owner.Owner);
				if (denied != null)
				{
					return denied;
				}
				owner.Assets.Remove(p[4]);
				return Empty(204);
			}
			return null;
		}

		/// <summary>
		/// The asset's name is its key. Start and End arrive as invariant-culture date text and go back
		/// as dates under the same names.
		/// </summary>
		private Reply CreateAsset(Call c)
		{
			var collectionName = Str(c.Json, "CollectionName");
			var name = Str(c.Json, "Name");
			if (string.IsNullOrEmpty(collectionName) || string.IsNullOrEmpty(name) || string.IsNullOrEmpty(Str(c.Json, "Content")))
			{
				return Error(422, "CollectionName, Name and Content are required.");
			}
			var denied = FindOwned(c, _collections, collectionName, "collection", r => r.Owner, out var collection);
			if (denied != null)
			{
				return denied;
			}
			if (collection.Assets.ContainsKey(name))
			{
				return Error(409, $"Asset {name} exists in {collectionName}.");
			}
			DateTime.TryParse(Str(c.Json, "Start"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var start);
			DateTime.TryParse(Str(c.Json, "End"), CultureInfo.InvariantCulture, DateTimeStyles.None, out var end);
			var asset = new JObject
			{
				["AssetKey"] = name,
				["CollectionName"] = collectionName,
				["Content"] = Str(c.Json, "Content"),
				["IsTextContent"] = Str(c.Json, "IsTextContent") == "true",
				["Name"] = name,
				["Start"] = start,
				["End"] = end
			};
			collection.Assets[name] = asset;
			return Json(201, asset);
		}

		private Reply Presentation(Call c)
		{
			var p = c.Path;
			if (Is(p, "users") && p.Length == 1 && c.Method == "POST")
			{
				return ProvisionUser(c);
			}
			if (Is(p, "users", "me", "profile") && c.Method == "GET")
			{
				_users.TryGetValue(c.Session.Sub, out var user);
				return Json(200, new
				{
					ObsaDexId = c.Session.Sub,
					EmailAddress = user?.Email ?? c.Session.Email,
					DisplayName = user?.DisplayName ?? c.Session.Name,
					UserCanCreate = user?.Provisioned == true
				});
			}
			if (Is(p, "media"))
			{
				return MediaCall(c);
			}
			if (Is(p, "v1", "folders"))
			{
				return FolderCall(c);
			}
			if (Is(p, "api", "v0", "groups") && p.Length == 5)
			{
				return GroupCall(c, p[3], p[4]);
			}
			return null;
		}

		private Reply ProvisionUser(Call c)
		{
			var id = Str(c.Json, "obsaDexId");
			var email = Str(c.Json, "emailAddress");
			User user;
			if (!string.IsNullOrEmpty(id))
			{
				if (!_users.TryGetValue(id, out user))
				{
					user = _users[id] = new User { Id = id };
				}
				user.Email = email ?? user.Email;
			}
			else if (!string.IsNullOrEmpty(email))
			{
				user = UserByEmail(email);
			}
			else
			{
				return Error(422, "obsaDexId or emailAddress is required.");
			}
			user.DisplayName = Str(c.Json, "displayName") ?? user.DisplayName;
			user.FirstAccess ??= DateTime.UtcNow;
			user.Provisioned = true;
			return Json(200, new { obsaDexId = user.Id });
		}

		private Reply MediaCall(Call c)
		{
			if (c.Path.Length == 1 && c.Method == "POST")
			{
				var folderHash = Str(c.Json, "parentFolderHash");
				Folder folder;
				if (string.IsNullOrEmpty(folderHash))
				{
					folder = RootFolder(c.Session.Sub);
				}
				else if (FindOwned(c, _folders, folderHash, "folder", r => r.Owner, out folder) is Reply denied)
				{
					return denied;
				}
				var created = new Media { Hash = NewId(), Owner = c.Session.Sub, FolderHash = folder.Hash, Fields = c.Json as JObject ?? new JObject() };
				_media[created.Hash] = created;
				return Json(201, MediaDto(created));
			}
			if (c.Path.Length != 2)
			{
				return null;
			}
			var notOwner = FindOwned(c, _media, c.Path[1], "media", r => r.Owner, out var media);
			if (notOwner != null)
			{
				return notOwner;
			}
			switch (c.Method)
			{
				case "GET":
					return Json(200, MediaDto(media));
				case "PUT":
					// Completing names the uploaded files; each one sent replaces the earlier value.
					foreach (var field in (c.Json as JObject ?? new JObject()).Properties().Where(f => f.Value.Type != JTokenType.Null))
					{
						media.Fields[field.Name] = field.Value;
					}
					media.Uploaded = DateTime.UtcNow;
					return Json(202, MediaDto(media));
				case "DELETE":
					_media.Remove(media.Hash);
					foreach (var group in _groups.Values)
					{
						group.Media.Remove(media.Hash);
					}
					return Empty(204);
			}
			return null;
		}

		/// <summary>
		/// A media's quiz is the assessment made for its storage file; its view count is the number of
		/// times that file's content was fetched.
		/// </summary>
		private JObject MediaDto(Media media)
		{
			var fileId = Str(media.Fields, "mediaFileId");
			var dto = JObject.FromObject(new
			{
				media.Hash,
				StorageFileId = fileId,
				QuizId = _quizzes.Values.FirstOrDefault(q => fileId != null && Str(q.Model, "StorageMediaId") == fileId)?.Id,
				Title = Str(media.Fields, "title"),
				ShareDateTime = media.Shared,
				UploadDateTime = media.Uploaded,
				Owner = UserDto(media.Owner),
				ViewCount = fileId != null && _files.TryGetValue(fileId, out var file) ? file.Views : 0,
				ParentFolder = FolderJson(media.FolderHash, false)
			});
			// The privacy goes back by the name it was sent with; unsent, it is left out.
			if (media.Fields["privacy"]?.Type == JTokenType.String)
			{
				dto["Privacy"] = media.Fields["privacy"];
			}
			return dto;
		}

		private Folder RootFolder(string owner)
		{
			var root = _folders.Values.FirstOrDefault(f => f.Owner == owner && f.ParentHash == null);
			if (root == null)
			{
				root = new Folder { Hash = NewId(), Owner = owner, Name = "root" };
				_folders[root.Hash] = root;
			}
			return root;
		}

		/// <summary>
		/// POST v1/folders/[{parentHash}] creates a folder (under the caller's root when no parent is
		/// named); GET v1/folders/?obsaDexId= gives that user's root with everything under it.
		/// </summary>
		private Reply FolderCall(Call c)
		{
			var rest = c.Path.Skip(2).ToArray();
			if (c.Method == "GET" && rest.Length == 0)
			{
				var id = c.Arg("obsaDexId") ?? c.Session.Sub;
				return NotOwner(c, id) ?? Json(200, FolderJson(RootFolder(id).Hash, true));
			}
			if (c.Method != "POST" || rest.Length > 1)
			{
				return null;
			}
			var owner = Str(c.Json, "ObsaDexId") ?? c.Session.Sub;
			var name = Str(c.Json, "Name");
			var denied = NotOwner(c, owner);
			if (denied != null)
			{
				return denied;
			}
			if (string.IsNullOrEmpty(name))
			{
				return Error(422, "Name is required.");
			}
			Folder parent;
			if (rest.Length == 0)
			{
				parent = RootFolder(owner);
			}
			else if ((denied = FindOwned(c, _folders, rest[0], "folder", r => r.Owner, out parent)) != null)
			{
				return denied;
			}
			var folder = new Folder { Hash = NewId(), Owner = owner, Name = name, ParentHash = parent.Hash };
			_folders[folder.Hash] = folder;
			return Json(201, FolderJson(folder.Hash, true));
		}

		/// <summary>
		/// A folder with its chain of parents; with contents, also its subfolders (recursively) and media.
		/// </summary>
		private JObject FolderJson(string hash, bool withContents)
		{
			if (hash == null || !_folders.TryGetValue(hash, out var folder))
			{
				return null;
			}
			var children = _folders.Values.Where(f => f.ParentHash == hash).ToList();
			var media = _media.Values.Where(m => m.FolderHash == hash).ToList();
			var json = JObject.FromObject(new
			{
				Owner = UserDto(folder.Owner),
				ParentFolder = FolderJson(folder.ParentHash, false),
				folder.Hash,
				folder.Name,
				SubFolderCount = children.Count,
				MediaCount = media.Count
			});
			if (withContents)
			{
				json["SubFolders"] = new JArray(children.Select(f => FolderJson(f.Hash, true)));
				json["Media"] = new JArray(media.Select(MediaDto));
			}
			return json;
		}

		/// <summary>
		/// A group is made by the first member its owner adds. Its owner and members may read it and
		/// share media into it; only its owner adds members.
		/// </summary>
		private Reply GroupCall(Call c, string groupId, string kind)
		{
			_groups.TryGetValue(groupId, out var group);
			if (kind == "users" && c.Method == "POST")
			{
				var email = Str(c.Json, "email");
				if (string.IsNullOrEmpty(email))
				{
					return Error(422, "email is required.");
				}
				group ??= _groups[groupId] = new Group { Owner = c.Session.Sub };
				var denied = NotOwner(c, group.Owner);
				if (denied != null)
				{
					return denied;
				}
				if (group.Members.Any(m => string.Equals((string)m["EmailAddress"], email, StringComparison.OrdinalIgnoreCase)))
				{
					return Error(409, $"{email} is already in group {groupId}.");
				}
				var member = new JObject
				{
					["Id"] = NewId(),
					["ObsaDexId"] = _users.Values.FirstOrDefault(u => string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase))?.Id,
					["EmailAddress"] = email,
					["Role"] = Str(c.Json, "role")
				};
				group.Members.Add(member);
				return Json(201, member);
			}
			if (group == null)
			{
				return Error(404, $"No group {groupId}.");
			}
			if (group.Owner != c.Session.Sub && !group.Members.Any(m => (string)m["ObsaDexId"] == c.Session.Sub))
			{
				return Error(403, $"Not a member of group {groupId}.");
			}
			if (kind == "users" && c.Method == "GET")
			{
				return Json(200, group.Members);
			}
			if (kind != "media" || (c.Method != "POST" && c.Method != "DELETE"))
			{
				return null;
			}
			var hash = Str(c.Json, "id");
			if (c.Method == "POST")
			{
				if (hash == null || !_media.ContainsKey(hash))
				{
					return Error(404, $"No media {hash}.");
				}
				if (!group.Media.Contains(hash))
				{
					group.Media.Add(hash);
				}
				return Json(200, group.Media);
			}
			return group.Media.Remove(hash) ? Json(200, group.Media) : Error(404, $"Media {hash} is not in group {groupId}.");
		}

		/// <summary>
		/// Anonymous. The client id is the first one this server issued a token to.
		/// </summary>
		private Reply Instance(Call c)
		{
			if (c.Method != "GET" || c.Path.Length != 3)
			{
				return Error(404, "Only GET api/v0/instance is served here.");
			}
			return Json(200, new { InstanceDescription = "Cloud services stand-in at " + BaseUrl, TenantId = "loopback", ClientId = _firstClientId });
		}

		/// <summary>
		/// GET surveys/{surveyId}/users/{obsaDexId}?product= reads a user's answers; POST to the same
		/// path records one answer (the stand-in's way in for them). Only the user may do either.
		/// </summary>
		private Reply Surveys(Call c)
		{
			var p = c.Path;
			if (!Is(p, "surveys") || p.Length != 4 || p[2] != "users")
			{
				return null;
			}
			var denied = NotOwner(c, p[3]);
			if (denied != null)
			{
				return denied;
			}
			if (c.Method == "GET")
			{
				var product = c.Arg("product");
				var answers = _surveyResponses
					.Where(r => r.SurveyId == p[1] && (string)r.Response["ObsaDexId"] == p[3])
					.Where(r => product == null || string.Equals((string)r.Response["Product"], product, StringComparison.OrdinalIgnoreCase))
					.Select(r => r.Response).ToList();
				return answers.Count == 0 ? Error(404, "No answers.") : Json(200, new { SurveyId = p[1], SurveyResponses = answers });
			}
			if (c.Method != "POST")
			{
				return null;
			}
			if (!(c.Json is JObject answer))
			{
				return Error(422, "The body must be one answer.");
			}
			var missing = new[] { "AnswerText", "QuestionText", "Language", "Platform", "Product", "DownloadSource" }.Where(f => Str(answer, f) == null).ToList();
			if (missing.Count > 0)
			{
				return Error(422, "Missing: " + string.Join(", ", missing));
			}
			answer["ObsaDexId"] = p[3];
			answer["ClientId"] = Str(answer, "ClientId") ?? c.Session.ClientId;
			answer["Email"] = answer["Email"] ?? (c.Session.Email != null ? new JValue(c.Session.Email) : JValue.CreateNull());
			answer["DownloadDate"] = answer["DownloadDate"] ?? DateTime.UtcNow;
			answer["IsUserOptedInForEmailMarketing"] = answer["IsUserOptedInForEmailMarketing"] ?? false;
			_surveyResponses.Add((p[1], answer));
			return Json(201, answer);
		}
	}
}
