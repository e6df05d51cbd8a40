/*
 * Loads the survey array from a named file, with trial mode passed in.
 */
using SnagitCommonDotNet.Survey.Model;

namespace SnagitCommonDotNet.Survey.Utils
{
    public interface ISurveyLoader
    {
        Model.Survey[] LoadSurveys(string filename, bool trialMode);
    }
}
