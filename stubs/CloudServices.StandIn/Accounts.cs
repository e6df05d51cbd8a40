// Stand-in for the cloud account services: profiles (…/profileapi/v3/…), assessments
// (v3/assessments/) and activation keys (keys/{obsaDexId}).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace CloudServices.StandIn
{
	public partial class StandInServer
	{
		private readonly Dictionary<string, Dictionary<string, JObject>> _profiles = new Dictionary<string, Dictionary<string, JObject>>();
		private readonly Dictionary<string, Quiz> _quizzes = new Dictionary<string, Quiz>();
		private readonly Dictionary<string, List<string>> _keys = new Dictionary<string, List<string>>();

		private sealed class Quiz
		{
			public string Id;
			public string Owner;
			public JObject Model;
			public List<JObject> Responses = new List<JObject>();
		}

		private static List<string> CommaList(string text) =>
			text?.Split(',').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();

		/// <summary>
		/// Any signed-in caller may read profiles; only their owner writes them. The id "profile" means
		/// the caller, and a single profile read that way carries the caller's id as "uniqueID". The
		/// paths are taken after the "profileapi/v3" segments; without "v3/" there is no endpoint.
		/// </summary>
		private Reply Profiles(Call c)
		{
			var at = Array.FindIndex(c.Path, s => s.Equals("profileapi", StringComparison.OrdinalIgnoreCase));
			if (at < 0 || c.Path.ElementAtOrDefault(at + 1) != "v3")
			{
				return null;
			}
			var r = c.Path.Skip(at + 2).ToArray();
			if (c.Method == "POST" && r.Length == 2 && r[1] == "multi-get" && (r[0] == "profiles" || r[0] == "emailprofiles"))
			{
				var ids = r[0] == "profiles"
					? CommaList(Str(c.Json, "obsaDexIds")) ?? new List<string>()
					: (CommaList(Str(c.Json, "emailAddresses")) ?? new List<string>()).SelectMany(IdsByEmail);
				var names = CommaList(Str(c.Json, "profileNames"));
				var keys = CommaList(Str(c.Json, "keys"));
				return Json(200, ids.Distinct().Where(_profiles.ContainsKey).Select(id => Account(id, names, keys)));
			}
			if (r.Length == 0 || r.Length > 2)
			{
				return null;
			}

			var self = r[0].Equals("profile", StringComparison.OrdinalIgnoreCase);
			var obsaDexId = self ? c.Session.Sub : r[0];
			_profiles.TryGetValue(obsaDexId, out var byName);
			if (r.Length == 1)
			{
				return c.Method != "GET" ? null
					: byName == null ? Error(404, $"No profiles for {obsaDexId}.")
					: Json(200, new[] { Account(obsaDexId, CommaList(c.Arg("profiles")), CommaList(c.Arg("keys"))) });
			}

			var name = r[1];
			JObject data = null;
			byName?.TryGetValue(name, out data);
			if (c.Method == "GET")
			{
				if (data == null)
				{
					return Error(404, $"No profile {name} for {obsaDexId}.");
				}
				var copy = (JObject)data.DeepClone();
				if (self)
				{
					copy["uniqueID"] = obsaDexId;
				}
				return Json(200, copy);
			}
			var denied = NotOwner(c, obsaDexId);
			if (denied != null)
			{
				return denied;
			}
			switch (c.Method)
			{
				case "POST":
				case "PATCH":
					if (!(c.Json is JObject body))
					{
						return Error(422, "The profile data must be a JSON object.");
					}
					if (data != null && c.Method == "POST")
					{
						return Error(409, $"Profile {name} exists for {obsaDexId}.");
					}
					if (byName == null)
					{
						byName = _profiles[obsaDexId] = new Dictionary<string, JObject>();
					}
					data = byName.TryGetValue(name, out var existing) ? existing : byName[name] = new JObject();
					foreach (var property in body.Properties())
					{
						data[property.Name] = property.Value;
					}
					return Empty(c.Method == "POST" ? 201 : 204);
				case "DELETE":
					if (data == null)
					{
						return Error(404, $"No profile {name} for {obsaDexId}.");
					}
					byName.Remove(name);
					return Empty(204);
			}
			return null;
		}

		/// <summary>
		/// One account in the multi-profile shape: each data key lists the profiles that hold it.
		/// </summary>
		private JObject Account(string obsaDexId, List<string> profileNames, List<string> keys)
		{
			var account = new JObject { ["obsaDexId"] = obsaDexId };
			foreach (var profile in _profiles[obsaDexId].Where(p => profileNames == null || profileNames.Contains(p.Key)))
			{
				foreach (var item in profile.Value.Properties().Where(i => i.Name != "obsaDexId" && (keys == null || keys.Contains(i.Name))))
				{
					if (!(account[item.Name] is JArray holders))
					{
						account[item.Name] = holders = new JArray();
					}
					holders.Add(new JObject { ["profileName"] = profile.Key, ["data"] = item.Value.DeepClone() });
				}
			}
			return account;
		}

		/// <summary>
		/// Accounts whose profiles hold the address under "Email", or known here by it.
		/// </summary>
		private IEnumerable<string> IdsByEmail(string email)
		{
			bool Same(string other) => string.Equals(other, email, StringComparison.OrdinalIgnoreCase);
			return _profiles.Where(a => a.Value.Values.Any(p => Same(Str(p, "Email")))).Select(a => a.Key)
				.Concat(_users.Values.Where(u => Same(u.Email)).Select(u => u.Id));
		}

		/// <summary>
		/// Only an assessment's owner reads or changes it. Anyone signed in may record a response with
		/// POST v3/assessments/{id}/responses (the stand-in's way in for viewers' answers); the
		/// responses feed the response list, the analytics and the CSV exports.
		/// </summary>
		private Reply Assessments(Call c)
		{
			if (!Is(c.Path, "v3", "assessments"))
			{
				return null;
			}
			var r = c.Path.Skip(2).ToArray();
			if (c.Method == "POST" && r.Length == 1 && r[0] == "create")
			{
				return CreateQuiz(c, null);
			}
			var idAt = (r.Length == 2 && ((c.Method == "POST" && r[0] == "copy") || (c.Method == "DELETE" && r[0] == "remove-assessment-data-only"))) ? 1 : 0;
			if (r.Length == 0)
			{
				return null;
			}
			var denied = FindOwned(c, _quizzes, r[idAt], "assessment", q => q.Owner, out var quiz);
			if (quiz != null && c.Method == "POST" && r.Length == 2 && r[1] == "responses")
			{
				return AddResponse(c, quiz);
			}
			if (denied != null)
			{
				return denied;
			}
			if (idAt == 1)
			{
				if (r[0] == "copy")
				{
					return CreateQuiz(c, quiz);
				}
				quiz.Responses.Clear();
				return Empty(204);
			}

			var route = c.Method + " " + string.Join("/", r.Skip(1));
			switch (route)
			{
				case "GET ":
					var model = (JObject)quiz.Model.DeepClone();
					model["ObsaDexId"] = quiz.Owner;
					return Json(200, model);
				case "GET responses/all":
					return Json(200, quiz.Responses.GroupBy(Viewer).Select(g => new { Identifier = g.Key, Instances = g }));
				case "GET responses/analytics":
					return Json(200, Analytics(quiz, c.Arg("includeObsaDexUsersOnly") != "False"));
				case "GET export/assessmentdetails.csv":
					return Text(200, Csv(new[]
					{
						new[] { "Id", "Title", "Owner", "Email", "MediaUrl", "CreateDate", "RequireUserId", "Responses" },
						new[] { quiz.Id, Str(quiz.Model, "Title"), quiz.Owner, Str(quiz.Model, "Email"), Str(quiz.Model, "MediaUrl"),
							Str(quiz.Model, "CreateDate"), Str(quiz.Model, "RequireUserId"), quiz.Responses.Count.ToString() }
					}), "text/csv");
				case "GET export/assessmentanalytics.csv":
					var fields = new[] { "ObsaDexId", "Email", "DisplayName", "FirstName", "LastName", "Grade", "StartTime", "QuizFinishTime" };
					return Text(200, Csv(new[] { new[] { "Identifier" }.Concat(fields).ToArray() }
						.Concat(quiz.Responses.Select(i => new[] { Viewer(i) }.Concat(fields.Select(f => Str(i, f))).ToArray()))), "text/csv");
				case "DELETE ":
					_quizzes.Remove(quiz.Id);
					return Json(200, true);
				case "PUT ":
					var newOwner = FirstString(c.Json);
					if (string.IsNullOrEmpty(newOwner))
					{
						return Error(422, "The body must be the new owner's id as a JSON string.");
					}
					quiz.Owner = newOwner;
					return Empty(204);
				case "PATCH requireUserId":
					if (c.Json["requireUserId"]?.Type != JTokenType.Boolean)
					{
						return Error(422, "requireUserId must be true or false.");
					}
					quiz.Model["RequireUserId"] = c.Json["requireUserId"];
					return Empty(204);
			}
			return null;
		}

		/// <summary>
		/// A copy keeps the source's questions and settings, takes the fields the request sets, and
		/// starts with no responses.
		/// </summary>
		private Reply CreateQuiz(Call c, Quiz source)
		{
			var body = c.Json as JObject ?? new JObject();
			var model = source == null ? new JObject() : (JObject)source.Model.DeepClone();
			foreach (var field in new[] { "Title", "Email", "StorageMediaId", "EmbedUrl" })
			{
				model[field] = Str(body, field) ?? Str(model, field);
			}
			model["MediaUrl"] = Str(body, "ShareUrl") ?? Str(model, "MediaUrl");
			model["RequireUserId"] = body["GatherViewersIdentity"]?.Type == JTokenType.Boolean ? body["GatherViewersIdentity"] : model["RequireUserId"] ?? false;
			model["Email"] = Str(model, "Email") ?? c.Session.Email;
			if (string.IsNullOrEmpty(Str(model, "Title")))
			{
				return Error(422, "Title is required.");
			}
			var quiz = new Quiz { Id = NewId(), Owner = c.Session.Sub, Model = model };
			var editUrl = BaseUrl + "v3/assessments/" + quiz.Id;
			model["Id"] = quiz.Id;
			model["EditUrl"] = editUrl;
			model["ResultsUrl"] = editUrl + "/responses/all";
			model["CreateDate"] = DateTime.UtcNow.ToString("O");
			model["HasBeenPublished"] = false;
			_quizzes[quiz.Id] = quiz;
			return Json(200, new { EditUrl = editUrl, ResultsUrl = editUrl + "/responses/all", quiz.Id });
		}

		private Reply AddResponse(Call c, Quiz quiz)
		{
			if (!(c.Json is JObject instance) || (Str(instance, "ObsaDexId") == null && Str(instance, "Email") == null))
			{
				return Error(422, "A response needs an ObsaDexId or an Email.");
			}
			instance["StartTime"] = instance["StartTime"] ?? DateTime.UtcNow.ToString("O");
			quiz.Responses.Add(instance);
			return Json(201, instance);
		}

		private static string Viewer(JObject instance) => Str(instance, "ObsaDexId") ?? Str(instance, "Email");

		private static bool Finished(JObject instance) =>
			DateTime.TryParse(Str(instance, "QuizFinishTime"), out var finished) && finished > DateTime.MinValue;

		/// <summary>
		/// A viewer who finished counts as a complete view (100%); any other response as a view (0%).
		/// </summary>
		private static object Analytics(Quiz quiz, bool obsaDexUsersOnly)
		{
			var viewers = quiz.Responses.Where(i => !obsaDexUsersOnly || Str(i, "ObsaDexId") != null).GroupBy(Viewer)
				.Select(g => new
				{
					Finished = g.Any(Finished),
					Viewer = new
					{
						ObsaDexId = Str(g.First(), "ObsaDexId"),
						FirstName = Str(g.First(), "FirstName"),
						LastName = Str(g.First(), "LastName"),
						PercentViewed = g.Any(Finished) ? 100m : 0m,
						ViewCount = g.Count()
					}
				}).ToList();
			return new
			{
				UsersWithCompleteView = viewers.Where(v => v.Finished).Select(v => v.Viewer),
				UsersWithAnyView = viewers.Select(v => v.Viewer),
				MediaDuration = Str(quiz.Model, "Duration") ?? "00:00:00"
			};
		}

		private static string Csv(IEnumerable<string[]> rows) => string.Concat(rows.Select(row => string.Join(",", row.Select(field =>
			field != null && field.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + field.Replace("\"", "\"\"") + "\"" : field)) + "\r\n"));

		/// <summary>
		/// A user's product keys. The stand-in cannot verify a key, so each one goes back as an unknown
		/// license type for no product at version 0: it never unlocks anything.
		/// </summary>
		private Reply Keys(Call c)
		{
			if (!Is(c.Path, "keys") || c.Path.Length != 2)
			{
				return null;
			}
			var denied = NotOwner(c, c.Path[1]);
			if (denied != null)
			{
				return denied;
			}
			if (!_keys.TryGetValue(c.Path[1], out var keys))
			{
				keys = _keys[c.Path[1]] = new List<string>();
			}
			if (c.Method == "GET")
			{
				return Json(200, keys.Select(key => new
				{
					Key = key,
					KeyItem = new { LicenseType = "Unknown", Product = "", Version = "0", IsCounterfeitKey = false }
				}));
			}
			if (c.Method != "POST")
			{
				return null;
			}
			var added = Str(c.Json, "key") ?? FirstString(c.Json);
			if (string.IsNullOrWhiteSpace(added))
			{
				return Error(422, "key is required.");
			}
			if (!keys.Contains(added))
			{
				keys.Add(added);
			}
			return Empty(201);
		}
	}
}
