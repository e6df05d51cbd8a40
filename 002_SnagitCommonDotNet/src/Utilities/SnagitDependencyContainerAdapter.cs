using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.DependencyInjection;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Unity.Registration;
using Unity.Resolution;

namespace SnagitCommonDotNet.Utilities
{
	/// <summary>
	/// These extensions only act on SnagitDependencyContainerAdapter; any other container makes
	/// them return null without registering anything.
	/// </summary>
	public static class DependencyContainerExtensions
	{
		public static UnityContainer UnityContainer(this IDependencyContainer container)
		{
			return (container as SnagitDependencyContainerAdapter)?.UnityContainer;
		}

		/// <summary>
		///     Registers a type mapping with the container.
		/// </summary>
		/// <remarks>
		///     A type mapping is used, when an instance of
		///     <paramref name="from" /> is requested, the given
		///     <paramref name="to" /> object is resolved.
		/// </remarks>
		/// <param name="container"></param>
		/// <param name="from">The type to map from. Usually an Interface.</param>
		/// <param name="to">The type to map to. Usually a concrete type.</param>
		/// <param name="lifetimeManager">The lifetime manager to use for this type.</param>
		/// <param name="injectionMembers">The injection members to use.</param>
		/// <returns>A reference to this interface, allowing another registration to be chained.</returns>
		public static IUnityContainer RegisterType(this IDependencyContainer container, Type from, Type to,
			ITypeLifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
		{
			// A null return means nothing was registered, not a failed chain.
			var adapter = container as SnagitDependencyContainerAdapter;
			return adapter?.UnityContainer.RegisterType(from, to, lifetimeManager, injectionMembers);
		}

		/// <summary>
		///     Registers a type mapping with the container.
		/// </summary>
		/// <remarks>
		///     A type mapping is used, when an instance of
		///     <paramref name="TFrom" /> is requested, the given
		///     <paramref name="TTo" /> object is resolved.
		/// </remarks>
		/// <typeparam name="TFrom">The type to map from. Usually an Interface.</typeparam>
		/// <typeparam name="TTo">The type to map to. Usually a concrete type.</typeparam>
		/// <param name="container"></param>
		/// <param name="lifetimeManager">The lifetime manager to use for this type.</param>
		/// <param name="injectionMembers">The injection members to use.</param>
		/// <returns>A reference to this interface, allowing another registration to be chained.</returns>
		public static IUnityContainer RegisterType<TFrom, TTo>(this IDependencyContainer container,
			ITypeLifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
		{
			var adapter = container as SnagitDependencyContainerAdapter;
			return adapter?.UnityContainer.RegisterType<TFrom, TTo>(lifetimeManager, injectionMembers);
		}

		/// <summary>
		///     Register a type with the container.
		/// </summary>
		/// <typeparam name="T">The type to be registered.</typeparam>
		/// <param name="container"></param>
		/// <param name="lifetimeManager">The lifetime manager to use for this type.</param>
		/// <param name="injectionMembers">The injection members to use.</param>
		/// <returns>The IUnityContainer thus registered.</returns>
		public static IUnityContainer RegisterType<T>(this IDependencyContainer container,
			ITypeLifetimeManager lifetimeManager = null, params InjectionMember[] injectionMembers)
		{
			// Null becomes a transient lifetime, so each Resolve builds a new instance unless a
			// manager is supplied.
			if(lifetimeManager == null)
			{
				lifetimeManager = new TransientLifetimeManager();
			}

			var adapter = container as SnagitDependencyContainerAdapter;
			return adapter?.UnityContainer.RegisterType<T>(lifetimeManager, injectionMembers);
		}
	}

	/// <summary>
	/// Wraps a Unity container behind IDependencyContainer; the injection-member and lifetime
	/// adapter overloads are not supported.
	/// </summary>
	public class SnagitDependencyContainerAdapter : IDependencyContainer
	{
		public UnityContainer UnityContainer { get; private set; }

		public SnagitDependencyContainerAdapter()
		{
			UnityContainer = new UnityContainer();
		}

		/// <summary>
		/// The finalizer passes false, so the container is disposed only through Dispose().
		/// </summary>
		~SnagitDependencyContainerAdapter()
		{
			Dispose(false);
		}

		/// <summary>
		/// The given container is disposed together with this adapter.
		/// </summary>
		public SnagitDependencyContainerAdapter(UnityContainer container)
		{
			UnityContainer = container;
		}

		public void RegisterInstance<T>(T instance)
		{
			UnityContainer.RegisterInstance(instance);
		}

		public void RegisterInstance<T>(T instance, string name)
		{
			UnityContainer.RegisterInstance(typeof(T), name, instance);
		}

		public void RegisterType<TFrom, TTo>(string name, params UnityInjectionMemberAdapter[] injectionMembers)
			where TTo : TFrom
		{
			// Only an empty injection array is accepted; null or any members throw.
			if(injectionMembers == null || injectionMembers.Any())
			{
				throw new NotImplementedException();
			}

			UnityContainer.RegisterType<TFrom, TTo>(name, new InjectionMember[0]);
		}

		public void RegisterType<TFrom, TTo>(params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			if(injectionMembers == null || injectionMembers.Any())
			{
				throw new NotImplementedException();
			}

			UnityContainer.RegisterType<TFrom, TTo>(new InjectionMember[0]);
		}

		public void RegisterType<TFrom, TTo>(UnityLifetimeManagerAdapter lifetimeManager,
			params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			throw new NotImplementedException();
		}

		public void RegisterType<TFrom, TTo>(string name, UnityLifetimeManagerAdapter lifetimeManager,
			params UnityInjectionMemberAdapter[] injectionMembers) where TTo : TFrom
		{
			throw new NotImplementedException();
		}

		public T Resolve<T>()
		{
			return UnityContainer.Resolve<T>();
		}

		public object Resolve(Type t)
		{
			return UnityContainer.Resolve(t);
		}

		public T Resolve<T>(string name)
		{
			return UnityContainer.Resolve<T>(name);
		}

		public object Resolve(Type t, string name)
		{
			return ((IUnityContainer)UnityContainer).Resolve(t, name);
		}

		public IEnumerable<object> ResolveAll(Type t)
		{
			return UnityContainer.ResolveAll(t);
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Guards against a null container, which the second constructor can receive.
			if(disposing && UnityContainer != null)
			{
				UnityContainer.Dispose();
			}
		}
	}
}
