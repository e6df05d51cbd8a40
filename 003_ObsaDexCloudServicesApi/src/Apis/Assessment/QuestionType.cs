namespace ObsaDex.CloudServices.Api.Apis.Assessment
{
	/// <summary>
	/// Kind of an assessment question. Sent by name.
	/// </summary>
	public enum QuestionType
	{
		MultipleChoice,
		TrueFalse,
		ShortAnswer
	}
}
