// Stand-in for the cloud storage services: files uploaded in chunks (v1/files/), their metadata
// (files/), thumbnails (v1/thumbnails) and the content URLs (content/{fileId}/...) they point to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.StandIn
{
	public partial class StandInServer
	{
		private static readonly string[] SupportingFileTypes = { "Thumbnail", "XMP", "EncodedMedia" };

		private readonly Dictionary<string, StoredFile> _files = new Dictionary<string, StoredFile>();

		private sealed class StoredFile
		{
			public string Id;
			public string Name;
			public string Owner;
			public string SharedStorageId;
			public string ParentId;
			public string SupportingFileType;
			public string ContentType;
			public string SourceUrl;
			public DateTime Created = DateTime.UtcNow;
			public long Views;
			public SortedDictionary<long, byte[]> Chunks = new SortedDictionary<long, byte[]>();
			// Set when the upload is completed: the expected chunks joined in index order.
			public byte[] Content;
			public Dictionary<string, string> Metadata = new Dictionary<string, string>();
			public List<JObject> Thumbnails = new List<JObject>();
			public List<JToken> ProcessRequests = new List<JToken>();
		}

		private Reply Storage(Call c)
		{
			if (!Is(c.Path, "v1", "files"))
			{
				return Is(c.Path, "v1", "thumbnails") && c.Method == "POST" ? Thumbnails(c) : null;
			}
			var rest = c.Path.Skip(2).ToArray();

			if (c.Method == "POST" && rest.Length == 0)
			{
				return CreateFile(c, null, null);
			}
			if (rest.Length == 0)
			{
				return null;
			}
			var denied = FindOwned(c, _files, rest[0], "file", r => r.Owner, out var file);
			if (denied != null)
			{
				return denied;
			}

			switch (c.Method)
			{
				case "POST" when rest.Length == 2 && rest[1] == "complete":
					return Complete(c, file);
				case "POST" when rest.Length == 2 && rest[1] == "process":
					file.ProcessRequests.Add(c.Json);
					return Empty(202);
				case "POST" when rest.Length == 2 && SupportingFileTypes.Contains(rest[1], StringComparer.OrdinalIgnoreCase):
					return CreateFile(c, file.Id, rest[1]);
				case "PUT" when rest.Length == 1 && c.ContentType.StartsWith("multipart/form-data", StringComparison.OrdinalIgnoreCase):
					return PutChunks(c, file);
				case "PUT" when rest.Length == 1:
					return ChangeOwner(c, file);
				case "GET" when rest.Length == 1:
					return Json(200, FileMetadata(file));
				case "DELETE" when rest.Length == 1:
					_files.Remove(file.Id);
					return Empty(204);
			}
			return null;
		}

		/// <summary>
		/// One POST creates a new upload, an upload from a URL or a copy; the body's fields tell which.
		/// </summary>
		private Reply CreateFile(Call c, string parentId, string supportingFileType)
		{
			var body = c.Json;
			var file = new StoredFile { Id = NewId(), Owner = c.Session.Sub, ParentId = parentId, SupportingFileType = supportingFileType };
			var existingId = Str(body, "existingFileId");
			var fileUrl = Str(body, "fileUrl");
			if (existingId != null)
			{
				var denied = FindOwned(c, _files, existingId, "file", r => r.Owner, out var source);
				if (denied != null)
				{
					return denied;
				}
				file.Name = source.Name;
				file.ContentType = source.ContentType;
				file.Chunks = new SortedDictionary<long, byte[]>(source.Chunks);
				file.Content = source.Content;
				file.Metadata = new Dictionary<string, string>(source.Metadata);
			}
			else if (fileUrl != null)
			{
				if (!Uri.TryCreate(fileUrl, UriKind.Absolute, out var url))
				{
					return Error(422, "fileUrl must be an absolute URL.");
				}
				file.SourceUrl = url.AbsoluteUri;
				file.ContentType = Str(body, "contentType");
				file.Name = string.IsNullOrEmpty(Str(body, "fileName")) ? Uri.UnescapeDataString(url.Segments.Last()) : Str(body, "fileName");
			}
			else
			{
				file.Name = Str(body, "filename");
				file.SharedStorageId = Str(body, "sharedStorageId");
				if (string.IsNullOrEmpty(file.Name))
				{
					return Error(422, "filename is required.");
				}
			}
			_files[file.Id] = file;
			return Json(201, new { fileId = file.Id, fileUri = BaseUrl + "v1/files/" + file.Id });
		}

		/// <summary>
		/// A single chunk carries its index in the query (chunkIndex); a multipart batch names each part
		/// chunk_&lt;index&gt;. A part's size is its byte count.
		/// </summary>
		private Reply PutChunks(Call c, StoredFile file)
		{
			var parts = c.Parts();
			var queryIndex = c.Arg("chunkIndex");
			var chunks = new List<(long, byte[])>();
			foreach (var (name, data) in parts)
			{
				var fromName = Regex.Match(name, @"^chunk_(\d+)$");
				if (queryIndex != null && parts.Count == 1 && long.TryParse(queryIndex, out var index))
				{
					chunks.Add((index, data));
				}
				else if (fromName.Success)
				{
					chunks.Add((long.Parse(fromName.Groups[1].Value), data));
				}
				else
				{
					return Error(422, $"Cannot tell the chunk index of part '{name}'.");
				}
			}
			if (chunks.Count == 0)
			{
				return Error(422, "No chunk in the request.");
			}
			foreach (var (index, data) in chunks)
			{
				file.Chunks[index] = data;
			}
			return Empty(204);
		}

		/// <summary>
		/// 409 lists every expected chunk not received at its expected size; otherwise the file's
		/// content becomes the expected chunks joined in index order.
		/// </summary>
		private Reply Complete(Call c, StoredFile file)
		{
			var expected = (c.Json["expectedChunks"] as JArray ?? new JArray())
				.Select(chunk => (Index: (long)chunk["index"], Size: (int)chunk["sizeInBytes"])).OrderBy(chunk => chunk.Index).ToList();
			var missing = expected.Where(chunk => !file.Chunks.TryGetValue(chunk.Index, out var data) || data.Length != chunk.Size).ToList();
			if (missing.Count > 0)
			{
				return Json(409, new { missingChunks = missing.Select(chunk => new { index = chunk.Index, sizeInBytes = chunk.Size }) });
			}
			file.Content = expected.SelectMany(chunk => file.Chunks[chunk.Index]).ToArray();
			return Empty(200);
		}

		private Reply ChangeOwner(Call c, StoredFile file)
		{
			var newOwner = Str(c.Json, "newObsaDexId");
			var bodyFileId = Str(c.Json, "fileId");
			if (string.IsNullOrEmpty(newOwner) || (bodyFileId != null && bodyFileId != file.Id))
			{
				return Error(422, "newObsaDexId is required and fileId must match the path.");
			}
			file.Owner = newOwner;
			return Json(200, FileMetadata(file));
		}

		private object FileMetadata(StoredFile file) => new
		{
			fileName = file.Name,
			fileId = file.Id,
			isComplete = file.Content != null,
			contentUri = file.Content != null ? ContentUrl(file) : null,
			sourceUri = file.SourceUrl,
			uploadedChunks = file.Chunks.Select(chunk => new { index = chunk.Key, sizeInBytes = chunk.Value.Length }),
			ownerObsaDexId = file.Owner
		};

		private static string ContentName(StoredFile file) => string.IsNullOrEmpty(file.Name) ? "content" : file.Name;

		private string ContentUrl(StoredFile file) =>
			BaseUrl + "content/" + file.Id + "/" + Uri.EscapeDataString(ContentName(file));

		private Reply Metadata(Call c)
		{
			if (!Is(c.Path, "files") || c.Path.Length < 2)
			{
				return null;
			}
			if (c.Method == "POST" && c.Path.Length == 2 && c.Path[1] == "search")
			{
				return Search(c);
			}
			var denied = FindOwned(c, _files, c.Path[1], "file", r => r.Owner, out var file);
			if (denied != null)
			{
				return denied;
			}

			switch (c.Method)
			{
				case "GET" when c.Path.Length == 2:
					return Json(200, MetadataResponse(file));
				case "PUT" when c.Path.Length == 3 && c.Path[2] == "metadata":
					foreach (var entry in c.Json as JArray ?? new JArray { c.Json })
					{
						var name = Str(entry, "Name");
						if (string.IsNullOrEmpty(name))
						{
							return Error(422, "Every metadata entry needs a Name.");
						}
						file.Metadata[name] = Str(entry, "Value");
					}
					return Empty(204);
				case "PUT" when c.Path.Length == 3 && c.Path[2] == "xmpMetadata":
					return FromXmp(c, file);
			}
			return null;
		}

		/// <summary>
		/// The batch names its ids as one "|"-joined string, whatever the field is called. Each id gets
		/// a result: "Ok" with its metadata, or the HTTP status that a single GET would have given.
		/// </summary>
		private Reply Search(Call c)
		{
			var joined = FirstString(c.Json) ?? "";
			return Json(200, joined.Split('|').Where(id => id.Length > 0).Select(id =>
				!_files.TryGetValue(id, out var file) ? new JObject { ["StatusCode"] = 404 }
				: file.Owner != c.Session.Sub ? new JObject { ["StatusCode"] = 403 }
				: new JObject { ["Result"] = JObject.FromObject(MetadataResponse(file)), ["StatusCode"] = "Ok" }));
		}

		/// <summary>
		/// Reads the XMP packet stored as another (completed) file and sets one metadata entry per
		/// simple property of its rdf:Description elements, named prefix:localName.
		/// </summary>
		private Reply FromXmp(Call c, StoredFile file)
		{
			var xmpId = FirstString(c.Json);
			if (xmpId == null || !_files.TryGetValue(xmpId, out var xmp))
			{
				return Error(404, $"No XMP file {xmpId}.");
			}
			if (xmp.Content == null)
			{
				return Error(422, "The XMP file is not complete.");
			}
			XDocument document;
			try
			{
				document = XDocument.Parse(Encoding.UTF8.GetString(xmp.Content).TrimStart('\uFEFF'));
			}
			catch (System.Xml.XmlException e)
			{
				return Error(422, "The XMP file is not XML: " + e.Message);
			}
			XNamespace rdf = "http://www.w3.org/1999/02/22-rdf-syntax-ns#";
			foreach (var description in document.Descendants(rdf + "Description"))
			{
				string NameOf(XName name)
				{
					var prefix = description.GetPrefixOfNamespace(name.Namespace);
					return prefix == null ? name.LocalName : prefix + ":" + name.LocalName;
				}
				foreach (var attribute in description.Attributes().Where(a => !a.IsNamespaceDeclaration && a.Name.Namespace != rdf))
				{
					file.Metadata[NameOf(attribute.Name)] = attribute.Value;
				}
				foreach (var element in description.Elements())
				{
					file.Metadata[NameOf(element.Name)] = element.HasElements
						? string.Join(", ", element.Descendants(rdf + "li").Select(li => li.Value))
						: element.Value;
				}
			}
			return Json(200, new[] { new { Result = MetadataResponse(file), StatusCode = "Ok" } });
		}

		private object MetadataResponse(StoredFile file) => new
		{
			Metadata = file.Metadata.Select(entry => new { Name = entry.Key, entry.Value }),
			file.Thumbnails,
			file.Id,
			IsReady = file.Content != null,
			UploadDateTime = file.Created,
			ViewCount = file.Views,
			ContentUrl = ContentUrl(file),
			SourceUrl = file.SourceUrl
		};

		/// <summary>
		/// Records the thumbnails asked for. Rendering is not rebuilt: a thumbnail is an empty image
		/// whose URL answers once it has been asked for.
		/// </summary>
		private Reply Thumbnails(Call c)
		{
			var fileId = Str(c.Json, "FileId");
			if (string.IsNullOrEmpty(fileId) || !(c.Json["Thumbnails"] is JArray requested))
			{
				return Error(422, "FileId and Thumbnails are required.");
			}
			var denied = FindOwned(c, _files, fileId, "file", r => r.Owner, out var file);
			if (denied != null)
			{
				return denied;
			}
			var baseUrl = ContentUrl(file).Substring(0, ContentUrl(file).LastIndexOf('/') + 1);
			foreach (var request in requested)
			{
				var folder = Str(request, "Folder") ?? "";
				var fileName = Str(request, "FileName");
				if (string.IsNullOrEmpty(fileName))
				{
					return Error(422, "Every thumbnail needs a FileName.");
				}
				file.Thumbnails.RemoveAll(t => (string)t["Folder"] == folder && (string)t["FileName"] == fileName);
				file.Thumbnails.Add(new JObject
				{
					["Url"] = new Uri(new Uri(baseUrl), folder.Length > 0 ? folder + "/" + fileName : fileName).AbsoluteUri,
					["FileId"] = file.Id,
					["Folder"] = folder,
					["FileName"] = fileName,
					["TimeOffsetInSeconds"] = (double?)request["TimeOffsetInSeconds"] ?? 0,
					["MinDimension"] = (int?)request["MinDimension"] ?? 0
				});
			}
			return Json(201, file.Thumbnails);
		}

		/// <summary>
		/// Anonymous: content/{fileId}/{fileName} gives a completed file's bytes (and counts a view);
		/// content/{fileId}/[{folder}/]{thumbnail} answers for each thumbnail made; any other name is 404.
		/// </summary>
		private Reply Content(Call c)
		{
			if ((c.Method != "GET" && c.Method != "HEAD") || c.Path.Length < 3 || !_files.TryGetValue(c.Path[1], out var file))
			{
				return Error(404, "No such content.");
			}
			var folder = string.Join("/", c.Path.Skip(2).Take(c.Path.Length - 3));
			var fileName = c.Path.Last();
			if (file.Thumbnails.Any(t => (string)t["Folder"] == folder && (string)t["FileName"] == fileName))
			{
				return new Reply { Status = 200, ContentType = "image/png" };
			}
			if (file.Content == null || folder.Length > 0 || fileName != ContentName(file))
			{
				return Error(404, "No such content.");
			}
			if (c.Method == "GET")
			{
				file.Views++;
			}
			return new Reply { Status = 200, ContentType = file.ContentType ?? "application/octet-stream", Body = file.Content };
		}
	}
}
