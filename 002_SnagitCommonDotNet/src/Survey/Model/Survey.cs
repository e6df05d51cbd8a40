/*
 * Holds one survey question with localized and English text, parallel answer arrays, audience
 * flags and the chosen answer index; IsValid checks only that there is question text and at least
 * one answer.
 */
namespace SnagitCommonDotNet.Survey.Model
{
    public class Survey
    {
        private string _question;
        private string _questionEn;
        private string _id;
        private string[] _answers;
        private string[] _answersEn;
        private string[] _answersUserAnalytics;
        private string _userAnalyticsQuestionId;
        /// <summary>
        /// Both audience flags and SendToApiServer start true and stay so unless a caller clears
        /// them.
        /// </summary>
        private bool _showTrialUser = true;
        private bool _showPaidUser = true;
        /// <summary>
        /// The value -1 means no answer is chosen; the survey window's save check requires every
        /// question to move off -1.
        /// </summary>
        private int _selected = -1;
        private bool _sendToApiServer = true;

        public string Question
        {
            get => _question;
            set => _question = value;
        }

        public string QuestionEn
        {
            get => _questionEn;
            set => _questionEn = value;
        }

        public string Id
        {
            get => _id;
            set => _id = value;
        }

        public string[] Answers
        {
            get => _answers;
            set => _answers = value;
        }

        public string[] AnswersEn
        {
            get => _answersEn;
            set => _answersEn = value;
        }

        public string[] AnswersUserAnalytics
        {
            get => _answersUserAnalytics;
            set => _answersUserAnalytics = value;
        }

        public bool ShowTrialUser
        {
            get => _showTrialUser;
            set => _showTrialUser = value;
        }

        public bool ShowPaidUser
        {
            get => _showPaidUser;
            set => _showPaidUser = value;
        }

        public int Selected
        {
            get => _selected;
            set => _selected = value;
        }

        public bool SendToApiServer
        {
            get => _sendToApiServer;
            set => _sendToApiServer = value;
        }

        public string UserAnalyticsQuestionId
        {
            get => _userAnalyticsQuestionId;
            set => _userAnalyticsQuestionId = value;
        }

        public bool IsValid()
        {
            // Id, AnswersEn and AnswersUserAnalytics are not checked, so a question with text and
            // one answer passes even if those are null.
            return !string.IsNullOrEmpty(Question) && Answers != null && Answers.Length > 0;
        }
    }
}
