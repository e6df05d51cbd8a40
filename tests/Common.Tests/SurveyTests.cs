using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.Survey.Model;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.Trackerbird;
using Xunit;
using Survey = SnagitCommonDotNet.Survey.Model.Survey;

namespace Common.Tests
{
    public class SurveyTests : IDisposable
    {
        // The host side: analytics and the identity wrapper, recording what reaches them.
        private sealed class Host : ITrackerbirdController, IObsaDexIdentityWrapperController
        {
            public readonly List<string> Calls = new List<string>();
            public bool PostWorks = true;

            public void SetCustomProperty( int index, string propertyValue ) => Calls.Add( index + "=" + propertyValue );

            public bool PostSurveyAnswer( string surveyId, string questionText, string answerText, bool optUserIntoEmailMarketing )
            {
                Calls.Add( $"post {surveyId}: {questionText} {answerText} {optUserIntoEmailMarketing}" );
                return PostWorks;
            }

            public bool HasSurveyAnswer() => false;
            public void TrackEventUnderGroup( TrackerGroup g, TrackerEvent e ) => throw new NotSupportedException();
            public void TrackEventUnderGroupNum( TrackerGroup g, TrackerEvent e, double num ) => throw new NotSupportedException();
            public string GetNextManualReachOutMessage() => throw new NotSupportedException();
            public bool SyncWithServer( bool forceSync ) => throw new NotSupportedException();
            public void RestartTracking() => throw new NotSupportedException();
            public string GetUserFullName => throw new NotSupportedException();
            public string GetUserEmail => throw new NotSupportedException();
            public string GetUserProfilePictureUrl => throw new NotSupportedException();
            public bool IsSignedIn => false;
            public void SignInAsync() => throw new NotSupportedException();
            public void RefuseTrialSurveyCompletion() => throw new NotSupportedException();
        }

        // The answer file: each write keeps the answer as JSON, as it was at that moment.
        private sealed class Store : ILocalSettings
        {
            public readonly Dictionary<string, string> Json = new Dictionary<string, string>();

            public List<SurveyAnswer> GetAnswers() => Json.Values.Select( JsonConvert.DeserializeObject<SurveyAnswer> ).ToList();

            public bool SaveAnswer( SurveyAnswer answer )
            {
                Json[answer.SurveyId] = JsonConvert.SerializeObject( answer );
                return true;
            }

            public AnswerSaveState GetSaveState( string surveyId ) => GetAnswers().FirstOrDefault( a => a.SurveyId == surveyId )?.SaveState ?? AnswerSaveState.Undefined;

            public bool SetSaveState( SurveyAnswer answer, AnswerSaveState saveState )
            {
                var stored = JsonConvert.DeserializeObject<SurveyAnswer>( Json[answer.SurveyId] );
                stored.SaveState = saveState;
                return SaveAnswer( stored );
            }

            public bool Clear()
            {
                Json.Clear();
                return true;
            }
        }

        private readonly string _resources = Path.Combine( Path.GetDirectoryName( typeof( SurveyLoader ).Assembly.Location ), "resources" );
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentUICulture;
        private readonly Host _host = new Host();
        private readonly Store _store = new Store();
        private readonly ISurveyPersistence _persistence;

        public SurveyTests()
        {
            _persistence = new SurveyPersistence( _store, new UserAnalytics( _host ), new WebApi( _host ) );
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentUICulture = _culture;
            File.Delete( Path.Combine( _resources, "test-surveys.json" ) );
        }

        private static Survey ShippedSurvey( int selected )
        {
            var survey = new SurveyLoader().LoadSurveys( "surveys.json", true )[0];
            survey.Selected = selected;
            return survey;
        }

        [Fact]
        public void ShippedSurveysArePickedForTrialOrPaidUsers()
        {
            var loader = new SurveyLoader();

            Assert.Equal( new[] { "use", "first_use" }, loader.LoadSurveys( "surveys.json", true ).Select( s => s.Id ) );
            Assert.Equal( new[] { "cp_1_use" }, loader.LoadSurveys( "surveys.json", false ).Select( s => s.UserAnalyticsQuestionId ) );
            Assert.Null( loader.LoadSurveys( "missing.json", true ) );
        }

        [Fact]
        public void SurveysAreShownInTheUiLanguageWhenTheLocalizedSetMatches()
        {
            File.WriteAllText( Path.Combine( _resources, "test-surveys.json" ),
                "{'en':[{'Id':'q1','Question':'Role?','Answers':['Dev','PM']},{'Id':'q2','Question':'Size?','Answers':['1','2'],'ShowTrialUser':false}]," +
                "'de':[{'Id':'q1','Question':'Rolle?','Answers':['Entw','PM']},{'Id':'q2','Question':'Größe?','Answers':['1','2']}]," +
                "'fr':[{'Id':'q1','Question':'Rôle?','Answers':['Dev']},{'Id':'q2','Question':'Taille?','Answers':['1','2']}]}" );
            var loader = new SurveyLoader();

            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "de-DE" );
            var german = Assert.Single( loader.LoadSurveys( "test-surveys.json", true ) );
            Assert.Equal( ( "Rolle?", "Role?", "PM" ), ( german.Question, german.QuestionEn, german.AnswersEn[1] ) );
            Assert.Equal( "Größe?", loader.LoadSurveys( "test-surveys.json", false )[1].Question );

            Thread.CurrentThread.CurrentUICulture = new CultureInfo( "fr-FR" );
            Assert.Equal( "Role?", loader.LoadSurveys( "test-surveys.json", true )[0].Question );
        }

        [Fact]
        public void AnswerIsTrackedThenPostedToTheHostOnce()
        {
            var answer = new SurveyAnswer( ShippedSurvey( 1 ), false, true );

            Assert.Equal( AnswerSaveState.Complete, _persistence.SaveAnswer( answer ) );
            Assert.Equal( AnswerSaveState.Complete, _persistence.SaveAnswer( answer ) );
            Assert.Equal( new[] { "1=school", "post use: How will you use the app? School True" }, _host.Calls );
            Assert.Equal( AnswerSaveState.Complete, _store.GetSaveState( "use" ) );
        }

        [Fact]
        public void SkippedAnswerIsStoredAsSavedLocallyAndSentNowhere()
        {
            Assert.Equal( AnswerSaveState.SavedLocally, _persistence.SaveAnswer( new SurveyAnswer( ShippedSurvey( -1 ), true ) ) );

            Assert.Equal( AnswerSaveState.SavedLocally, _store.GetSaveState( "use" ) );
            Assert.True( _persistence.IsQuestionAnswered( "use" ) && _persistence.IsQuestionSkipped( "use" ) );
            Assert.Empty( _host.Calls );
        }

        [Fact]
        public void AnswerNotForTheServerStopsAtAnalytics()
        {
            var survey = ShippedSurvey( 0 );
            survey.SendToApiServer = false;

            Assert.Equal( AnswerSaveState.SkippedToUserAnalytics, _persistence.SaveAnswer( new SurveyAnswer( survey ) ) );
            Assert.Equal( new[] { "1=work" }, _host.Calls );
            Assert.Contains( "\"SaveState\":\"SkippedToUserAnalytics\"", _store.Json["use"] );
        }

        [Fact]
        public void FailedPostIsRetriedBySync()
        {
            _host.PostWorks = false;
            Assert.Equal( AnswerSaveState.SavedToUserAnalytics, _persistence.SaveAnswer( new SurveyAnswer( ShippedSurvey( 2 ) ) ) );

            _host.PostWorks = true;
            Assert.True( _persistence.SyncToRemote() );
            Assert.Equal( AnswerSaveState.Complete, _store.GetSaveState( "use" ) );
            Assert.Equal( new[] { "1=personal", "post use: How will you use the app? Personal False", "post use: How will you use the app? Personal False" }, _host.Calls );
        }
    }
}
