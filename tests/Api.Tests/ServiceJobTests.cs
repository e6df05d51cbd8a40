/*
 * Runs each service client through a whole job against a fresh Cloud: assets and collections,
 * presentation media with folders and groups, profiles with the account lookup, survey responses,
 * and assessments. Calls run in order and assertions come at the end, so each read sees every
 * earlier write. Where a client has no write call, such as survey answers or assessment responses,
 * Seed posts the data straight to the server.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Assessment;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Apis.Survey;
using ObsaDex.CloudServices.Api.Clients.Account;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using Xunit;

namespace Api.Tests
{
	public class ServiceJobTests
	{
		[Fact]
		public async Task CollectionsAndAssetsAreCreatedListedReadAndDeleted()
		{
			using var cloud = new Cloud();
			// AssetClient is built from the server URL, the client id, the secret and the
			// CollectionsModify scope, not from a token provider.
			var assets = new AssetClient(new AssetConfig(cloud.Url, "client-a", "secret", null, cloud.Url, ApiScopes.CollectionsModify), cloud.Http);
			var start = new DateTime(2024, 1, 2, 3, 4, 5);

			var culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");

			await assets.CreateCollectionAsync("news", "News", "Messages");
			await assets.CreateAssetAsync("news", "hello", start, start.AddDays(1), "Hi");
			CultureInfo.CurrentCulture = culture;
			var collections = await assets.GetAllCollectionsAsync();
			// The filter "hel" is expected to return the asset keyed "hello".
			var filtered = await assets.GetAssetsInCollectionAsync("news", "hel");
			var asset = await assets.GetAssetAsync("news", "hello");
			await assets.DeleteAssetAsync("news", "hello");
			await assets.DeleteCollectionAsync("news");

			Assert.Equal("News", collections.Single().Title);
			Assert.Equal("hello", filtered.Single().AssetKey);
			Assert.Equal(("Hi", start), (asset.Content, asset.StartDate));
			// After the asset and then its collection are deleted, no collections remain.
			Assert.Empty(await assets.GetAllCollectionsAsync());
		}

		[Fact]
		public async Task PresentationProvisionsPublishesGroupsAndDeletesMedia()
		{
			using var cloud = new Cloud();
			var tokens = cloud.Tokens();
			var present = new PresentApiFactory(new ApiConfig(cloud.Url), cloud.Http);
			var media = present.CreateMediaApi(tokens);
			var groups = present.CreateGroupApi(tokens);

			// Provisioning client-a is expected to return true. The profile read next then shows
			// the token's client id as ObsaDexId, with UserCanCreate set to true.
			Assert.True(await present.CreateUserApi(tokens).EnsureUserIsProvisionedByObsaDexIdAsync("client-a"));
			var profile = await present.CreateUserApi(tokens).GetProfileAsync();
			var folder = await present.CreateFolderApi(tokens).CreateFolderAsync("client-a", "Talks");
			// The media is created inside folder "Talks". CompleteAsync attaches storage file
			// "f1", which is read back as StorageFileId.
			var made = await media.CreateAsync(new CreateMediaRequest { Title = "Intro", ParentFolderHash = folder.Hash, Privacy = MediaPrivacy.Public });
			await media.CompleteAsync(made.Hash, new CompleteMediaRequest { MediaFileId = "f1" });
			await groups.AddMemberToGroupAsync("viewer@example.com", "Viewer", "team");
			await groups.AddMediaToGroupAsync(made.Hash, "team");
			// The media is added to the group and removed again. Only the membership list is
			// checked afterwards.
			await groups.RemoveMediaFromGroupAsync(made.Hash, "team");
			var members = await groups.GetGroupMembersAsync("team");
			var got = await media.GetAsync(made.Hash);
			var root = await present.CreateFolderApi(tokens).GetRootFolderAsync("client-a");
			await media.DeleteAsync(made.Hash);
			await media.DeleteAsync(made.Hash);
			// Instance information is read without tokens. Its ClientId is still expected to be
			// client-a.
			var instance = await present.CreateInstanceInformationApi().GetInstanceInformationAsync();

			Assert.Equal(("client-a", true), (profile.ObsaDexId, profile.UserCanCreate));
			Assert.Equal(("Intro", MediaPrivacy.Public, "f1", "Talks"), (got.Title, got.Privacy, got.StorageFileId, got.ParentFolder.Name));
			Assert.Equal("Intro", root.SubFolders.Single().Media.Single().Title);
			Assert.Equal(("viewer@example.com", "Viewer"), (members.Single().EmailAddress, members.Single().Role));
			Assert.Equal("client-a", instance.ClientId);
			await Assert.ThrowsAsync<MediaNotFoundException>(() => media.GetAsync(made.Hash));
		}

		[Fact]
		public async Task ProfileIsWrittenAndReadAsTheAccountUser()
		{
			using var cloud = new Cloud();
			var tokens = cloud.Tokens();
			var profiles = new ProfileApi(tokens, cloud.Url, cloud.Http);
			var data = new Dictionary<string, ProfileItem>
			{
				[UserProfile.DefaultKeys.Email] = new ProfileItem("a@example.com"),
				[UserProfile.DefaultKeys.DisplayName] = new ProfileItem("Ann"),
				[UserProfile.DefaultKeys.IsActivated] = new ProfileItem("true")
			};

			// Values are stored as strings under UserProfile.DefaultKeys. AccountClient reads
			// IsActivated "true" back as the bool true.
			await profiles.UpsertProfileAsync(new UserProfile("client-a", UserProfile.DefaultProfileName, data));
			var all = await profiles.GetProfilesAsync("client-a");
			// Called with "Profile" instead of a user id, the read is still expected to return
			// client-a's profile under the default name.
			var mine = await profiles.GetProfilesAsync("Profile");
			var byEmail = await profiles.GetProfileByEmailAsync("a@example.com", UserProfile.DefaultProfileName);
			var user = await new AccountClient(tokens, cloud.Url, cloud.Http).GetUserForObsaDexIdAsync("client-a");

			Assert.Equal("Ann", all[UserProfile.DefaultProfileName].Data[UserProfile.DefaultKeys.DisplayName].RawValue);
			Assert.Equal("client-a", mine[UserProfile.DefaultProfileName].ObsaDexId);
			Assert.Equal("client-a", byEmail.ObsaDexId);
			Assert.Equal(("a@example.com", "Ann", true), (user.EmailAddress, user.DisplayName, user.IsActivated));
		}

		[Fact]
		public async Task SurveyResponsesAreReadForTheUserAndProduct()
		{
			using var cloud = new Cloud();
			var tokens = cloud.Tokens();
			var answer = new { QuestionText = "Why?", AnswerText = "Work", Language = "en", Platform = "Windows", Product = "Editor", DownloadSource = "web" };
			// Only survey s1 gets an answer. Survey s2 is expected to come back with its id and an
			// empty response list, not as an error.
			await cloud.Seed("surveys/s1/users/client-a", answer, tokens);
			var surveys = new SurveyApi(tokens, new ApiConfig(cloud.Url), cloud.Http);

			var answered = await surveys.GetSurveyResponsesAsync("Editor", "client-a", "s1");
			var unanswered = await surveys.GetSurveyResponsesAsync("Editor", "client-a", "s2");

			Assert.Equal(("Work", "client-a"), (answered.SurveyResponses.Single().AnswerText, answered.SurveyResponses.Single().ObsaDexId));
			Assert.Equal("s2", unanswered.SurveyId);
			Assert.Empty(unanswered.SurveyResponses);
		}

		[Fact]
		public async Task AssessmentIsCreatedAnsweredReportedCopiedHandedOverClearedAndDeleted()
		{
			using var cloud = new Cloud();
			var tokens = cloud.Tokens();
			var assessments = new AssessmentApi(tokens, cloud.Url, cloud.Http);

			var id = (await assessments.CreateAssessmentAsync(new CreateAssessmentRequestModel { Title = "Quiz" })).Id;
			await assessments.SetRequireUserIdAsync(id, true);
			// Seeds one response by "viewer". RequireUserId was set just before, so the model
			// reads it back as true.
			await cloud.Seed($"v3/assessments/{id}/responses", new { ObsaDexId = "viewer", QuizFinishTime = DateTime.UtcNow }, tokens);
			var model = await assessments.GetAssessmentAsync(id);
			var responses = await assessments.GetAssessmentResponsesAsync(id);
			var analytics = await assessments.GetAnalyticsReportAsync(id);
			var details = await assessments.GetAssessmentDetailsCsvAsync(id);
			var viewers = await assessments.GetAssessmentAnalyticsCsvAsync(id);
			var copyId = (await assessments.CopyAssessmentAsync(id, new CopyAssessmentRequestModel { Title = "Copy" })).Id;
			await assessments.TransferAssessmentOwnershipAsync(copyId, "client-b");
			// Clearing returns true and leaves the responses without identifiers. The original
			// quiz stays, so the first delete returns true and the second returns false.
			Assert.True(await assessments.ClearAssessmentDataAsync(id));
			var cleared = await assessments.GetAssessmentResponsesAsync(id);

			Assert.Equal(("Quiz", true), (model.Title, model.RequireUserId));
			Assert.Single(responses.GetResponsesByObsaDexId("viewer"));
			Assert.Equal("viewer", analytics.UsersWithCompleteView.Single().ObsaDexId);
			// The details CSV is expected to hold the quiz id and title side by side. The
			// analytics CSV is expected to hold a CRLF-started row for the viewer.
			Assert.Contains($"{id},Quiz", details);
			Assert.Contains("\r\nviewer,viewer,", viewers);
			Assert.Equal("client-b", (await new AssessmentApi(cloud.Tokens("client-b"), cloud.Url, cloud.Http).GetAssessmentAsync(copyId)).ObsaDexId);
			Assert.Empty(cleared.GetIdentifiers());
			Assert.True(await assessments.DeleteAssessmentAsync(id, false));
			Assert.False(await assessments.DeleteAssessmentAsync(id, false));
		}
	}
}
