using System;
using Unity.Builder;
using Unity.Strategies;
using Unity.Extension;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// A class that enables logging when we register things and it allows you to easily print out what's getting registered when.
	/// It's documented here: https://msdn.microsoft.com/en-us/library/dn178487.aspx .
	/// The default logger just logs to Visual Studio's output window, but you can implement your own ILogger and pass it in, to get your own logger.
	/// </summary>
	public class UnityContainerLogExtension : UnityContainerExtension
	{
		private readonly ILogger m_logger;

		public UnityContainerLogExtension( ILogger logger )
		{
			m_logger = logger;
		}

		protected override void Initialize()
		{
			// The strategy fires on every build through the container, so it logs each resolve,
			// not once per registration.
			Context.Strategies.Add( new PrintRegistrationsBuilderStrategy( m_logger ),
			                        UnityBuildStage.PreCreation ); // Documented to be running during PreBuildUp, but it runs before PreCreaion?
		}

		public class VisualStudioOutputLogger : ILogger
		{
			public void Log( string v )
			{
				System.Diagnostics.Debug.WriteLine( v );
			}
		}

		public interface ILogger
		{
			void Log( string v );
		}

		private class PrintRegistrationsBuilderStrategy : BuilderStrategy
		{
			private readonly ILogger m_logger;

			public PrintRegistrationsBuilderStrategy( ILogger logger )
			{
				m_logger = logger;
			}

			public override void PreBuildUp( ref BuilderContext context )
			{
				// Type is the type actually built after any mapping; RegistrationType is the
				// type requested.
				m_logger.Log( String.Format( "REGISTERING: {0}, {1}.",
				                             context.Type,
				                             context.RegistrationType ) );
			}
		}
	}
}
