/*
 * A XAML markup extension that resolves the given Type from the dependency container when the
 * markup is evaluated, and yields null when no Type is set.
 */
using System;
using System.Windows.Markup;
using ObsaDex.DependencyInjection;

namespace SnagitCommonDotNet.Utilities
{
	[MarkupExtensionReturnType(typeof(object))]
	public class DependencyExtension : MarkupExtension
	{
		public DependencyExtension()
		{}

		public DependencyExtension(Type type)
		{
			this.Type = type;
		}

		[ConstructorArgument("type")]
		public Type Type { get; set; }

		public override object ProvideValue(IServiceProvider serviceProvider)
		{
			if (this.Type == null)
			{
				return null;
			}
			// The ?. also yields null when no container has been set.
			return Dependency.DependencyContainer?.Resolve(this.Type);
		}
	}
}
