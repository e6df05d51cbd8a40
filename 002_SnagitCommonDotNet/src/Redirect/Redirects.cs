/*
 * Holds named, opaque page-identifier strings grouped by feature area. A name can be used in code
 * or XAML and its value given as a redirect target. FromTarget, for example, puts it unchanged
 * into the "target" query parameter. Every value is made only of letters, digits, '-' and '_',
 * which URL encoding leaves as they are.
 */
using System.Diagnostics.CodeAnalysis;

namespace SnagitCommonDotNet.Redirect
{
    /// <summary>
    /// Strings to identify specific pages that the user is trying to view at the website
    /// We don't specify URLs in this code on purpose.  That way, the code doesn't break if
    /// we change the URLs on the website.  How the calling program interprets & launches
    /// the strings is up to the calling program.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public static class Redirects
    {
        #region Snagit (Help)
        /// <summary>
        /// The fields are static readonly rather than const. Each value is read from this class at
        /// run time, and XAML can reach it through x:Static for a Target property.
        /// </summary>
        public static readonly string HelpPreset = "sh32zgiwtqm1";
        public static readonly string HelpOneClick = "601cAcYT4a0cJle2";
        public static readonly string HelpWhatsNew = "c8lB9f8qridJs66n";
        public static readonly string HelpAllInOneTab = "nuxIQeKaN-59Bqxl";

        // some help redirects for tooltips
        public static readonly string HelpImageTab = "NNVx-x3_L78cCkNY";
        public static readonly string HelpVideoTab = "q4B9_BJkyEathStr";
        public static readonly string HelpDelay = "cdmV0GTMC2vHzL2U";
        public static readonly string HelpSchedule = "7l0wy-6OM96PK6rp";
        /// <summary>
        /// Same value as NotificationsLearnMore, so both names lead to the same destination.
        /// </summary>
        public static readonly string HelpInterval = "CQVCKdIMj0OjECdq";
        public static readonly string HelpCreateTheme = "0TZVaGD6KOvQek-A";
        public static readonly string HelpEditTheme = "MghZHOGlAgpy8d7l";
        public static readonly string HelpTutorialFirstCapture = "P-95v3K5RODHFMTX";
        public static readonly string HelpTutorialSimplify = "_UsT76sIxVLIanHU";
        public static readonly string HelpTutorialMarkup = "7a4X1m0l1dL3tgBO";
        public static readonly string HelpTutorialShare = "SNnw-IqBZNsvx4cX";
        public static readonly string HelpTutorialRecord = "43ZU398SbGwpV20X";
        public static readonly string HelpTutorialMagnify = "qP5OFgQtT4B0Mmw-";
        public static readonly string HelpTutorialCloudLibrary = "YplnQjDATForW0T-";
        public static readonly string HelpTutorialSnagx = "DutpzEBZlvOH_i8C";
        public static readonly string HelpGrabText = "IcieRU-FzDsT1WLJ";

        /// <summary>
        /// Targets for the pages of the editor options dialog, one per options page name.
        /// </summary>
        public static readonly string HelpEditorOptionsGeneral = "pFs_NZHAR_4esAZf";
        public static readonly string HelpEditorOptionsEditor = "3mvbf1zb4TnnaCFC";
        public static readonly string HelpEditorOptionsOutputs = "hi5Q4Oj7E5YdlZEE";
        public static readonly string HelpEditorOptionsLibrary = "6QoHGsMmAOD1octg";
        public static readonly string HelpEditorOptionsAdvanced = "xW7xisD4K2kqOOV3";
        #endregion

        #region Snagit (Other)
        /// <summary>
        /// Non-help targets for general product, support, privacy and product-list pages, going by
        /// the field names.
        /// </summary>
        public static readonly string SnagitLearningCenter = "HNRFiU8P4jjH-g25";
        public static readonly string TSSupport = "5zvSQrl3-sWhxEmK";
        public static readonly string TSPrivacy = "vAJDvg8M9yGost_L";
        public static readonly string TSProducts = "9-WoFmjn5WB7NSy1";

        /// <summary>
        /// Target looked up only by its value. The odd name is used here as it stands.
        /// </summary>
        public static readonly string TudiMoreInfo = "_hs6Y4K9-tE2kQfV";
        #endregion

        #region Notifications
        /// <summary>
        /// Shares its value with HelpInterval. The server sees only the string, so it cannot tell
        /// the two apart.
        /// </summary>
        public static readonly string NotificationsLearnMore = "CQVCKdIMj0OjECdq";
        #endregion

        #region Errors
        /// <summary>
        /// Targets for error messages from webcam, audio and video recording failures, going by the
        /// field names.
        /// </summary>
        public static readonly string NoWebcamSamplesReceived = "q9cZRbodMk_vTF5C";
        public static readonly string AudioDeviceAccessDenied = "6peV-10QFaTRE_-R";
        public static readonly string UnableToInitializeAudio = "3xIOqpsCUB95U6NU";
        public static readonly string MFAudioWriteFailed = "ioy2weWGAYf-EIeG";
        public static readonly string VideoRecordingFailed = "8Gfh8MC3sUvwtD5k";
        #endregion

        #region Ideas
        /// <summary>
        /// Targets for the Ideas area, covering outputs, combining and templates, going by the
        /// field names.
        /// </summary>
        public static readonly string GetMoreOutputs = "-gpyw47lJaom8szc";
        public static readonly string HelpCombine = "4OCRQ3AZVrWdfdFr";
        public static readonly string AssetStoreTemplates = "6pUCNT_ugjcLoSpY";
        #endregion

        #region Library
        /// <summary>
        /// Targets for help on the library's location and on converting it, including after
        /// conversion.
        /// </summary>
        public static readonly string HelpLibraryLocation = "fcQNgZFnxg45Lw2Y";
        public static readonly string HelpLibraryConvert = "l1Cp9AgPgMmHDkmC";
        public static readonly string HelpLibraryPostConvert = "E5_Z3f26-1dgPcC9";
        #endregion

        #region .snag Error Resolution Panel
        /// <summary>
        /// Targets for help about .snag and .snagx files that cannot be saved or opened compatibly.
        /// </summary>
        public static readonly string HelpSnagIncompatibleSave = "gO8rGDW2OXl20U_Z";
        public static readonly string HelpSnagxIncompatibleOpen = "4BpBHehn5f7_Y0Nj";
        #endregion

        #region selection tool
        /// <summary>
        /// Targets for the selection tool's help about Windows Search and indexing.
        /// </summary>
        public static readonly string HelpWindowsSearch = "JsFeay6XMW5vnARR";
        public static readonly string HelpIndexing = "fY64TIbZOH0m1l_2";
        #endregion

        #region Recordings
        /// <summary>
        /// Targets for recording help about datastore errors and video recovery.
        /// </summary>
        public static readonly string HelpDatastoreError = "e4jdvPzf-5r8EoCa";
        public static readonly string HelpRecoverVideo = "ZDbElc1FdMutpIVf";
        #endregion
        #region Snagit (Settings)
        /// <summary>
        /// Settings-area targets for feedback, newsletter, purchase, key, uninstall, trial and
        /// account pages, going by the field names.
        /// </summary>
        public static readonly string SnagitFeedback = "sxQBu8H88wYZEE4C";
        public static readonly string SnagitNewsletter = "MXhqKVzhM3drRbcV";
        public static readonly string SnagitPurchaseUpgrade = "H-IpLwJfsxn-p67i";
        public static readonly string SnagitKeyHelp = "fBVOecj0IO1R947-";
        public static readonly string SnagitUninstallHelp = "HZ0im5wPyguTZFAv";
        public static readonly string SnagitAnnotateHelp = "-qqpQ7J3t4lDhCSN";
        public static readonly string SnagitOldVersion = "f_GQlzQ7DCQupJ__";
        public static readonly string SnagitVideoHelp = "lk3Ez23TtXuuU9hc";
        public static readonly string SnagitTrialEndSurvey = "4V2p3KsAd_IwEtJH";
        public static readonly string SnagitTrialEndHelp = "DU23baAaE38cVNS9";
        public static readonly string SnagitFuseHelp = "NG_uJR0l1UCbN8Q1";
        public static readonly string SnagitVideoGoogleDrive = "CeUcXeXBHWkIWa0m";
        public static readonly string SnagitHelp = "e0vQW1Xx5wAk95G3";
        public static readonly string SnagitHome = "6lkxUhjsIvgh3Fxh";
        public static readonly string SnagitAuthentication = "USu6dKz62wPFDVWn";
        #endregion

        #region Licensing errors
        /// <summary>
        /// Targets for licensing errors, one per failure named: soft limit, hard limit, invalid
        /// version, invalid key and unreachable host.
        /// </summary>
        public static readonly string LicensingSoftLimit = "COF2sWD0DJ6Thkf8";
        public static readonly string LicensingHardLimit = "XJoAeScAcF_FOzos";
        public static readonly string LicensingInvalidVersion = "0ue7t8WtrzwyuM0-";
        public static readonly string LicensingInvalidKey = "Q7Cj6xAbFHqcbIr-";
        public static readonly string LicensingHostUnreachable = "QE2fs7_n7DQLXZg7";
        #endregion

        #region Snagit Messages
        /// <summary>
        /// Target for the video tour shown in Snagit messages.
        /// </summary>
        public static readonly string SnagitVideoTour = "qE2Gj9a1EFM31spW";
        #endregion

        #region Snagit Identity
        /// <summary>
        /// Targets for identity pages: about, my account and the sign-in-complete page.
        /// </summary>
        public static readonly string IdentityAbout = "MIV63Df14fivEwPv";
        public static readonly string IdentityMyAccount = "NRj2juH6_H4HuSx6";
        public static readonly string IdentitySignInComplete = "gM_YNsjZ2To2F3TB";

        #endregion
    }
}
