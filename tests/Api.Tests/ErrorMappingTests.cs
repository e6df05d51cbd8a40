/*
 * Checks that each cloud API client turns the server's refusals into its own exception type. The
 * first test calls every client with no token provider. The second creates records owned by
 * client-a and then calls them either as client-b, which is a foreign record, or with ids that no
 * record has, which is an unknown record. Each assertion pairs one call with the exception that
 * client is expected to raise, so a change to one client's error mapping fails on that client's
 * line alone.
 */
using System;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api;
using ObsaDex.CloudServices.Api.Apis;
using ObsaDex.CloudServices.Api.Apis.Assessment;
using ObsaDex.CloudServices.Api.Apis.AssetService;
using ObsaDex.CloudServices.Api.Apis.Errors;
using ObsaDex.CloudServices.Api.Apis.Exceptions;
using ObsaDex.CloudServices.Api.Apis.Presentation;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using ObsaDex.CloudServices.Api.Apis.Profile;
using ObsaDex.CloudServices.Api.Apis.Survey;
using ObsaDex.CloudServices.Api.Apis.Upload;
using ObsaDex.CloudServices.Api.Clients.Account;
using ObsaDex.CloudServices.Api.Models;
using ObsaDex.CloudServices.Api.Models.AssetService;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Xunit;

namespace Api.Tests
{
	public class ErrorMappingTests
	{
		[Fact]
		public async Task CallsWithoutATokenRaiseEachApisUnauthorizedException()
		{
			using var cloud = new Cloud();
			// With a null provider, requests carry no token. The expected type depends on the
			// client. Storage, metadata, thumbnail, collection, asset, profile, survey and
			// assessment clients raise UnauthorizedException. The user, folder and group clients
			// raise UnauthorizedUserException. Media raises MediaApiException, and account raises
			// ProfileApiException.
			IOauth2AccessTokenProvider none = null;
			// Clients differ in how they take the server address: some take an ApiConfig, some a
			// Uri, some the plain URL string. All three point at the same Cloud server.
			var config = new ApiConfig(cloud.Url);
			var root = new Uri(cloud.Url);

			await Assert.ThrowsAsync<UnauthorizedException>(() => new ObsaDexStorageApi(none, cloud.Url, cloud.Http).GetFileMetadataAsync("f"));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new FileMetadataApi(none, root, cloud.Http).GetAsync("f"));
			// The file id "f" exists nowhere, yet UnauthorizedException is expected, not the
			// IdNotFoundException that an owner gets for an unknown id below. A missing token is
			// therefore reported before an unknown id.
			await Assert.ThrowsAsync<UnauthorizedException>(() => new ThumbnailApi(root, root, none, cloud.Http).CreateThumbnailAsync("f", new ThumbnailRequestInfo("t.png")));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new CollectionApi(none, config, cloud.Http).CreateCollectionAsync(new CreateCollectionRequest { Name = "n", Title = "T", Description = "D" }));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new AssetApi(none, config, cloud.Http).DeleteAssetAsync("n", "k"));
			await Assert.ThrowsAsync<UnauthorizedUserException>(() => new UserApi(none, config, cloud.Http).GetProfileAsync());
			await Assert.ThrowsAsync<UnauthorizedUserException>(() => new FolderApi(none, config, cloud.Http).GetRootFolderAsync("client-a"));
			await Assert.ThrowsAsync<UnauthorizedUserException>(() => new GroupApi(none, config, cloud.Http).GetGroupMembersAsync("g"));
			await Assert.ThrowsAsync<MediaApiException>(() => new MediaApi(none, config, cloud.Http).GetAsync("m"));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new ProfileApi(none, cloud.Url, cloud.Http).GetProfileAsync("client-a", "UserProfile"));
			await Assert.ThrowsAsync<ProfileApiException>(() => new AccountClient(none, cloud.Url, cloud.Http).GetUserForObsaDexIdAsync("client-a"));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new SurveyApi(none, config, cloud.Http).GetSurveyResponsesAsync("p", "client-a", "s"));
			await Assert.ThrowsAsync<UnauthorizedException>(() => new AssessmentApi(none, cloud.Url, cloud.Http).GetAssessmentAsync("q"));
		}

		[Fact]
		public async Task ForeignAndUnknownRecordsRaiseEachApisOwnException()
		{
			using var cloud = new Cloud();
			// Each token's subject is its client id, so everything created with owner belongs to
			// client-a and is foreign to other.
			var owner = cloud.Tokens();
			var other = cloud.Tokens("client-b");
			var config = new ApiConfig(cloud.Url);
			var root = new Uri(cloud.Url);
			// Uploads a real three-byte file as client-a, so the storage and metadata checks have
			// a file that exists but belongs to someone else.
			var fileId = (await StorageJobTests.Upload(cloud)).FileId;
			var present = new PresentApiFactory(config, cloud.Http);
			var mediaHash = (await present.CreateMediaApi(owner).CreateAsync(new CreateMediaRequest { Title = "m" })).Hash;
			// Adding a member creates group "g". Client-b's read of it is then a foreign access,
			// while "unknown" gives the not-found case.
			await present.CreateGroupApi(owner).AddMemberToGroupAsync("v@example.com", "Viewer", "g");
			var quizId = (await new AssessmentApi(owner, cloud.Url, cloud.Http).CreateAssessmentAsync(new CreateAssessmentRequestModel { Title = "q" })).Id;

			// A foreign file gives ForbiddenException from both the storage and metadata clients.
			// An id with no file gives IdNotFoundException instead.
			await Assert.ThrowsAsync<ForbiddenException>(() => new ObsaDexStorageApi(other, cloud.Url, cloud.Http).GetFileMetadataAsync(fileId));
			await Assert.ThrowsAsync<ForbiddenException>(() => new FileMetadataApi(other, root, cloud.Http).GetAsync(fileId));
			await Assert.ThrowsAsync<IdNotFoundException>(() => new FileMetadataApi(owner, root, cloud.Http).GetAsync("unknown"));
			await Assert.ThrowsAsync<IdNotFoundException>(() => new ThumbnailApi(root, root, owner, cloud.Http).CreateThumbnailAsync("unknown", new ThumbnailRequestInfo("t.png")));
			// Asset and collection clients report a collection named "none", which was never
			// created, as ResourceDoesNotExistException.
			await Assert.ThrowsAsync<ResourceDoesNotExistException>(() => new AssetApi(owner, config, cloud.Http).GetAssetAsync("none", "k"));
			await Assert.ThrowsAsync<ResourceDoesNotExistException>(() => new CollectionApi(owner, config, cloud.Http).DeleteCollectionAsync("none"));
			await Assert.ThrowsAsync<MediaApiException>(() => present.CreateMediaApi(other).GetAsync(mediaHash));
			// The folder and group clients separate the two cases: a foreign record raises
			// UnauthorizedUserException, and an unknown folder hash or group raises
			// EntityNotFoundException.
			await Assert.ThrowsAsync<UnauthorizedUserException>(() => present.CreateFolderApi(other).GetRootFolderAsync("client-a"));
			await Assert.ThrowsAsync<EntityNotFoundException>(() => present.CreateFolderApi(owner).CreateFolderAsync("client-a", "f", "unknown"));
			await Assert.ThrowsAsync<UnauthorizedUserException>(() => present.CreateGroupApi(other).GetGroupMembersAsync("g"));
			await Assert.ThrowsAsync<EntityNotFoundException>(() => present.CreateGroupApi(owner).GetGroupMembersAsync("unknown"));
			// Reading the profile of a user with none raises ProfileNotFoundException. Client-b
			// writing a profile for client-a raises the general ProfileApiException.
			await Assert.ThrowsAsync<ProfileNotFoundException>(() => new ProfileApi(owner, cloud.Url, cloud.Http).GetProfileAsync("nobody", "UserProfile"));
			await Assert.ThrowsAsync<ProfileApiException>(() => new ProfileApi(other, cloud.Url, cloud.Http).UpsertProfileAsync(new UserProfile("client-a", "UserProfile")));
			await Assert.ThrowsAsync<ProfileApiException>(() => new AccountClient(owner, cloud.Url, cloud.Http).GetUserForObsaDexIdAsync("nobody"));
			await Assert.ThrowsAsync<SurveyApiException>(() => new SurveyApi(other, config, cloud.Http).GetSurveyResponsesAsync("p", "client-a", "s"));
			// Assessments split the same way: a foreign quiz raises AssessmentApiException, and an
			// unknown id raises AssessmentNotFoundException.
			await Assert.ThrowsAsync<AssessmentApiException>(() => new AssessmentApi(other, cloud.Url, cloud.Http).GetAssessmentAsync(quizId));
			await Assert.ThrowsAsync<AssessmentNotFoundException>(() => new AssessmentApi(owner, cloud.Url, cloud.Http).GetAssessmentAsync("unknown"));
		}
	}
}
