namespace SnagitCommonDotNet.Outputs
{
    /// <summary>
    /// Fixed plugin identifiers, written as lowercase hyphenated GUID text. They must match the ids
    /// in the plugin metadata and the update manifest exactly. The updater compares them with
    /// ordinary string equality, which is case-sensitive, so changing the case or the braces breaks
    /// matching. Changing a value also orphans any settings already stored under the old id. Each
    /// property returns a new literal on every call, but the text is always the same, so callers
    /// may cache it.
    /// </summary>
    internal class OutputIdProvider : IOutputIdProvider
    {
        /// <summary>
        /// Gets the email output identifier.
        /// </summary>
        public string EmailId => "fd26ab3d-7554-41f4-8b06-32ee8b2baf16";

        /// <summary>
        /// Gets the FTP output identifier.
        /// </summary>
        public string FtpId => "719a5e71-2ad9-41ad-b5f7-0cb3a716f2c7";

        /// <summary>
        /// Gets the program output identifier.
        /// </summary>
        public string ProgramId => "e208ffc5-8d0d-44bc-910c-13166b9ef1be";

        /// <summary>
        /// Gets the clipboard output identifier.
        /// </summary>
        public string ClipboardId => "5ef263fe-1a70-429f-94db-4d5a843a87c0";

        /// <summary>
        /// Gets the file output identifier.
        /// </summary>
        public string FileId => "8fe220eb-2622-4000-b7b1-8bb07554bfe7";

        /// <summary>
        /// Gets the print output identifier.
        /// </summary>
        public string PrintId => "710f7271-ec23-4eeb-a96b-4bb9ba24b96a";

        /// <summary>
        /// Gets the word output identifier.
        /// </summary>
        public string WordId => "3dfd7a90-cc6f-4a9b-a97b-0f473b2ff694";

        /// <summary>
        /// Gets the powerpoint output identifier.
        /// </summary>
        public string PowerpointId => "46a61317-6ec6-4f81-8642-d3ac497bafd2";

        /// <summary>
        /// Gets the excel output identifier.
        /// </summary>
        public string ExcelId => "65469232-85fa-4667-8dbc-6c4bc923e2ae";

        /// <summary>
        /// Gets the onenote2013 output identifier.
        /// </summary>
        public string Onenote2013Id => "65469232-85fa-4667-8dbc-6c4bc923e2ae";

        /// <summary>
        /// Gets the screencast output identifier.
        /// </summary>
        public string ScreencastId => "11111106-1e86-4138-bb3a-ee99539f13d5";

        /// <summary>
        /// Gets the camtasia output identifier.
        /// </summary>
        public string CamtasiaId => "3b829978-efe4-412b-9906-ca6127e443f3";

        /// <summary>
        /// Gets the YouTube output identifier.
        /// </summary>
        public string YoutubeId => "a55a8cbd-75ef-42b8-9008-990880aa93ca";

        /// <summary>
        /// Gets the GoogleDrive output identifier.
        /// </summary>
        public string GoogleDriveId => "7bc0a5be-4ffb-4e5c-8db7-b2eee0e5eba6";

        /// <summary>
        /// Gets the Evernote output identifier.
        /// </summary>
        public string EvernoteId => "9979aaa0-9f98-11e8-9a94-a6cf71072f73";

        /// <summary>
        /// Gets the Facebook output identifier.
        /// </summary>
        public string FacebookId => "c08f822d-ee8c-4695-b735-c965df4cb1d4";

        /// <summary>
        /// Gets the Twitter output identifier.
        /// </summary>
        public string TwitterId => "3f41a858-cc90-4622-8941-2e93047fd23c";

        /// <summary>
        /// Gets the Dropbox output identifier.
        /// </summary>
        public string DropboxId => "cd04889c-1c97-4cff-be2c-822ce5fe2a54";

        /// <summary>
        /// Gets the Slack output identifier.
        /// </summary>
        public string SlackId => "aa64289c-694d-11e9-a222-10f4abb9dc53";

        /// <summary>
        /// Gets the Box output identifier.
        /// </summary>
        public string BoxId => "ae16db08-9c2f-11ec-9956-6d9e481c9a72";

        /// <summary>
        /// Gets the SharePoint output identifier.
        /// </summary>
        public string SharePointId => "8c0e5c55-0abb-4001-9968-f9c0b38830fc";

        /// <summary>
        /// Gets the Knowmia output identifier.
        /// </summary>
        public string KnowmiaId => "e2ed239c-11f2-4597-8ac9-eb328bb7a903";

        /// <summary>
        /// Gets the Panopto output identifier.
        /// </summary>
        public string PanoptoId => "d7a849b0-6ad4-11ec-b6f8-69eeac1467cf";
    }
}
