// Stand-in for the maker's dependency-injection library: only the members this project calls.
using System;
using System.Collections.Generic;

namespace ObsaDex.DependencyInjection
{
    /// <summary>
    /// A container that registers and resolves types, as SnagitDependencyContainerAdapter implements it.
    /// </summary>
    public interface IDependencyContainer : IDisposable
    {
        void RegisterInstance<T>( T instance );

        void RegisterInstance<T>( T instance, string name );

        void RegisterType<TFrom, TTo>( params UnityInjectionMemberAdapter[] injectionMembers ) where TTo : TFrom;

        void RegisterType<TFrom, TTo>( string name, params UnityInjectionMemberAdapter[] injectionMembers ) where TTo : TFrom;

        void RegisterType<TFrom, TTo>( UnityLifetimeManagerAdapter lifetimeManager,
            params UnityInjectionMemberAdapter[] injectionMembers ) where TTo : TFrom;

        void RegisterType<TFrom, TTo>( string name, UnityLifetimeManagerAdapter lifetimeManager,
            params UnityInjectionMemberAdapter[] injectionMembers ) where TTo : TFrom;

        T Resolve<T>();

        object Resolve( Type t );

        T Resolve<T>( string name );

        object Resolve( Type t, string name );

        IEnumerable<object> ResolveAll( Type t );
    }
}
