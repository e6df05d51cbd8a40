/*
 * A named survey whose response list is created once and returned directly, so callers add
 * responses to it in place.
 */
using System.Collections.Generic;


namespace Identity.Product.Services.Model 
{ 
	public sealed class Survey 
	{ 
		private readonly List<SurveyResponse> _responses 
			= new List<SurveyResponse>();

		public string Name { get; set; }

		public List<SurveyResponse> SurveyResponses
		{ 
			get { return _responses; }
		} 
	} 
} 
