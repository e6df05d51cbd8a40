/*
 * Builds the application's dependency container. Initialize installs a new adapter as the global
 * Dependency.DependencyContainer and fills it through RegisterCommon, which can also be run
 * against any other IDependencyContainer. Most shared services are registered as a concrete type
 * with ContainerControlledLifetimeManager, which gives one instance per container, and are then
 * mapped from one or more interfaces onto that type. Unity resolves a mapping through the target
 * type's own registration, so every mapped interface, the Interop ones included, yields that one
 * shared object. Registrations with no lifetime manager get Unity's default transient lifetime, a
 * new object per resolve.
 */
using System.IO;
using DynamicResources;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.DynamicResources;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Outputs.Resolver;
using SnagitCommonDotNet.Outputs.Updater;
using SnagitCommonDotNet.Outputs.Utilities;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Redirect;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Survey;
using SnagitCommonDotNet.Survey.Utils;
using SnagitCommonDotNet.ObsaDexServerEnvironment;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.VideoFromImages;
using ObsaDex.CloudServices.Api.Clients.AssetService;
using ObsaDex.DependencyInjection;
using SystemInterface.IO;
using SystemWrapper.IO;
using Unity.Injection;
using Unity.Lifetime;
using ObsaDex.ExtensibilityFramework.Plugins;
using ObsaDex.Logging;

namespace SnagitCommonDotNet.Utilities
{
    public static class DependencyInjection
    {
        public static void Initialize()
        {
            // Replaces whatever container was set before, so a second call installs a fresh
            // adapter and registers everything again.
            Dependency.DependencyContainer = new SnagitDependencyContainerAdapter();
            RegisterCommon( Dependency.DependencyContainer );
        }

        /// <summary>
        /// Only records mappings and constructs nothing. The order of calls inside this method
        /// therefore does not decide what resolves, as long as all of them run before the first
        /// Resolve.
        /// </summary>
        public static void RegisterCommon( IDependencyContainer container )
        {
            container.RegisterType<ICultureRetriever, CultureRetriever>();

            container.RegisterType<IServerEnvironmentManager, ServerEnvironmentManager>();
            // The lifetime manager sits directly on the interface mapping, so repeated resolves of
            // IUrlParserInterop return one instance.
            container.RegisterType<IUrlParserInterop, UrlParserInterop>( new ContainerControlledLifetimeManager() );

            container.RegisterType<ProgramOutputManager>( new ContainerControlledLifetimeManager() );

            container.RegisterType<IAboutDialog, AboutDialogViewModel>( new ContainerControlledLifetimeManager() );

            // This is the shared-service pattern. The concrete type carries the singleton lifetime
            // and the next line maps the interface onto it without one, so resolving the interface
            // reuses that instance instead of building a transient.
            container.RegisterType<SupportedLanguageProvider>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISupportedLanguageProvider, SupportedLanguageProvider>();

            container.RegisterType<IObsaDexOutputUtils, ObsaDexOutputUtils>( new ContainerControlledLifetimeManager() );
            container.RegisterType<SnagitCommonDotNet.Utilities.Wrappers.TaskbarManagerWrapper>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ITaskbarManager, SnagitCommonDotNet.Utilities.Wrappers.TaskbarManagerWrapper>();
            // OutputManager is reachable through three keys: the concrete type, IOutputManager and
            // IOutputManagerInterop. All three return the same instance, so state set through the
            // interop interface is visible to managed callers.
            container.RegisterType<OutputManager>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IOutputManager, OutputManager>();
            container.RegisterType<IOutputManagerInterop, OutputManager>();
            container.RegisterType<IFeatureResolver, FeatureResolver>( new ContainerControlledLifetimeManager() );
            // No lifetime manager: each resolve of IOutputUpdater or IOutputDownloader builds a
            // new object.
            container.RegisterType<IOutputUpdater, OutputUpdater>();
            container.RegisterType<IOutputDownloader, OutputDownloader>();
            container.RegisterType<Outputter>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IOutputter, Outputter>();
            container.RegisterType<IOutputterInterop, Outputter>();

            container.RegisterType<ParentWindowWrapper>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IParentWindowWrapper, ParentWindowWrapper>();
            container.RegisterType<IParentWindowWrapperInterop, ParentWindowWrapper>();

            container.RegisterType<Licensing.ILicensingInterop, SnagitCommonDotNet.Licensing.MaintenanceExhibitor>( new ContainerControlledLifetimeManager() );
            container.RegisterType<Licensing.IMaintenanceInfoCache, Licensing.MaintenanceInfoCache>();
            container.RegisterType<PluginContext>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ObsaDex.ExtensibilityFramework.Plugins.IPluginContext, PluginContext>();
            container.RegisterType<SignInContext>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISignInContext<OAuthAuthenticationInfo>, SignInContext>();
            container.RegisterType<ISignInContextInterop, SignInContext>();
            container.RegisterType<ProtocolContext>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IProtocolContext, ProtocolContext>();
            container.RegisterType<IProtocolContextInterop, ProtocolContext>();
            container.RegisterType<IdentityIntegration.IdentitySignInContext>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IdentityIntegration.IIdentitySignInContextInterop, IdentityIntegration.IdentitySignInContext>();
            container.RegisterType<OutputInstaller>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IOutputInstaller, OutputInstaller>();
            container.RegisterType<IOutputInstallerInterop, OutputInstaller>();
            container.RegisterType<SharingStateViewModel>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISharingStateInterop, SharingStateViewModel>();

            // IRegistryConfig is one shared instance, while IRegistryKeyWrapper is transient, so
            // each consumer gets its own key wrapper.
            container.RegisterType<IRegistryConfig, RegistryConfigImpl>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IRegistryKeyWrapper, RegistryKeyWrapper>();
            container.RegisterType<DotNetToaster>(new ContainerControlledLifetimeManager());
            container.RegisterType<IToaster, DotNetToaster>();
            container.RegisterType<IToasterInterop, DotNetToaster>();
            container.RegisterType<SnagitCommonDotNet.ShareHistory.DotNetShareHistory>( new ContainerControlledLifetimeManager() );
            container.RegisterType<SnagitCommonDotNet.ShareHistory.IShareHistory, SnagitCommonDotNet.ShareHistory.DotNetShareHistory>();
            container.RegisterType<SnagitCommonDotNet.ShareHistory.IShareHistoryInterop, SnagitCommonDotNet.ShareHistory.DotNetShareHistory>();
            container.RegisterType<PowerOptions>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IPowerOptions, PowerOptions>();

            // These wrappers are transient unless marked, so each consumer receives its own
            // instance.
            container.RegisterType<IDirectory, SafeDirectory>();
            container.RegisterType<ISnagitPaths, SnagitPaths>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IThreadSafeFeatureProvider, ThreadSafeFeatureProvider>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IOutputIdProvider, OutputIdProvider>();
            container.RegisterType<IFileAccessor, FileAccessor>();
            container.RegisterType<IFontUtils, FontUtils>();
            container.RegisterType<IWindowUtil, WindowUtil>();
            container.RegisterType<IEnvironment, EnvironmentWrapper>();
            container.RegisterType<IDateTime, DateTimeWrapper>();

            // IFile is shared. RegisterDynamicResources asks the container for an IFile when it
            // builds JsonResourceRepository, so the repository receives this instance.
            container.RegisterType<IFile, FileWrap>(new ContainerControlledLifetimeManager());

            RegisterDynamicResources( container );

            container.RegisterType<MessageBoxFactory>(new ContainerControlledLifetimeManager());
            container.RegisterType<IMessageBoxFactory, MessageBoxFactory>();
            container.RegisterType<IMessageBoxFactoryInterop, MessageBoxFactory>();
            container.RegisterType<VideoFromImagesViewModel>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IVideoFromImagesInterop, VideoFromImagesViewModel>();
            // Open generic registrations: each closed type, such as ISerializer<MyColors>, gets
            // its own single SerializerWrapper<MyColors>, separate from the instances for other
            // closed types.
            container.RegisterType( typeof( ISerializer<> ), typeof( SerializerWrapper<> ), new ContainerControlledLifetimeManager() );
            container.RegisterType( typeof( ISettingsSerializer<> ), typeof( SettingsSerializer<> ), new ContainerControlledLifetimeManager() );

            container.RegisterType<OfflineActivation.IOfflineActivation, OfflineActivation.OfflineActivation>( new ContainerControlledLifetimeManager() );

            container.RegisterType<ICommonMessageLogger,CommonMessageLogger>();

            // The survey services follow the same concrete-singleton-plus-interface pattern.
            // Persistence, local settings, analytics, web API, loader and window view model each
            // exist once per container.
            container.RegisterType<SurveyPersistence>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISurveyPersistence, SurveyPersistence>();
            container.RegisterType<LocalSettings>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ILocalSettings, LocalSettings>();
            container.RegisterType<UserAnalytics>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IUserAnalytics, UserAnalytics>();
            container.RegisterType<WebApi>( new ContainerControlledLifetimeManager() );
            container.RegisterType<IWebApi, WebApi>();
            container.RegisterType<SurveyLoader>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISurveyLoader, SurveyLoader>();
            container.RegisterType<SurveyWindowVm>( new ContainerControlledLifetimeManager() );
            container.RegisterType<ISurveyWindowVm, SurveyWindowVm>();

            container.RegisterType<IRedirectUrl, RedirectUrl>();

            container.RegisterType<Licensing.IMaintenanceViewModelFactory, Licensing.MaintenanceViewModelFactory>();
        }

        /// <summary>
        /// Registers three singletons and one transient. The repository is built with the
        /// container's IFile and a cache folder path. The downloader receives the product name, the
        /// current version, the shared repository and an IAssetClient. The wrapper is built by
        /// Unity's normal constructor selection.
        /// </summary>
        private static void RegisterDynamicResources( IDependencyContainer container )
        {
            // The folder path is computed here, at registration time, and fixed into the
            // repository's constructor arguments for the life of the container.
            var localApplicationDataFolderDotNotation = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            // Cache folder is per user under local application data, for example
            // C:\Users\name\AppData\Local\ObsaDex\Snagit\Dynamic Resources.
            var localProjectFolder = Path.Combine(localApplicationDataFolderDotNotation, "ObsaDex", "Snagit", "Dynamic Resources");

            // InjectionConstructor selects the constructor taking (IFile, string). typeof(IFile)
            // is resolved from the container at build time, while localProjectFolder is passed as
            // a literal value.
            container.RegisterType<IResourceRepository, JsonResourceRepository>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(typeof(IFile), localProjectFolder));

            // Transient, but the downloader is a singleton, so it receives one IAssetClient when
            // it is first built and keeps it.
            container.RegisterType<IAssetClient, AssetClientWrapper>();

            // Literal values, the "Snagit" string and SnagitVersionConstants.CurrVersionAsVersion,
            // are mixed with types resolved from the container. Because IResourceRepository is a
            // singleton, the downloader shares the same repository instance as any other consumer.
            container.RegisterType<IResourceDownloader, AssetServiceResourceDownloader>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor("Snagit", SnagitVersionConstants.CurrVersionAsVersion, typeof(IResourceRepository), typeof(IAssetClient)));

            // There is no InjectionConstructor here, so Unity picks the constructor itself and
            // resolves each parameter from this container.
            container.RegisterType<IDynamicResourcesWrapper, DynamicResourcesWrapper>( new ContainerControlledLifetimeManager() );
        }
    }
}
