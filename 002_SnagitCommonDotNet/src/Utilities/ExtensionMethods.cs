/*
 * Extension helpers for WPF windows, collections, paths and events. The window helpers set an
 * owner before showing; for native HWND owners they clear it again afterwards. DisableMaximize
 * edits the Win32 style bits and reapplies WindowChrome. SafeRaise invokes each subscriber
 * separately, so one failing handler does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Shell;
using ObsaDex.Win32;
using Newtonsoft.Json;

namespace SnagitCommonDotNet.Utilities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Reorders in place with Move calls instead of replacing items, so observers get Move
        /// notifications. Example with [C, A, B] sorted to [A, B, C]: A moves from 1 to 0, giving
        /// [A, C, B]; B moves from 2 to 1; C stays at 2.
        /// </summary>
        public static void Sort<T, TU>(this ObservableCollection<T> collection, Func<T, TU> func)
        {
            var sortedCollection = collection.OrderBy(func).ToList();
            foreach (T item in sortedCollection)
            {
                collection.Move(collection.IndexOf(item), sortedCollection.IndexOf(item));
            }
        }

        public static bool IfAnyGetFirst<T>(this IEnumerable<T> collection, Func<T, bool> predicate, out T firstMatch)
        {
            firstMatch = collection.FirstOrDefault(predicate);
            // Returns false both when nothing matches and when the match equals default(T). For
            // ints [0, 5] with x < 3, firstMatch is 0 and the result is false.
            return EqualityComparer<T>.Default.Equals(firstMatch, default(T)) == false;
        }

        public static void RestoreAndActivate(this Window window)
        {
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }
            window.Activate();
        }

        public static bool? ShowDialog(this Window window, IntPtr owner)
        {
            var helper = new WindowInteropHelper(window);
            // Setting the native owner lets a WPF window be owned by a non-WPF HWND. The owner is
            // cleared once ShowDialog returns.
            helper.Owner = owner;
            var result = window.ShowDialog();

            helper.Owner = IntPtr.Zero;
            return result;
        }

        public static bool? ShowDialog(this Window window, Window owner)
        {
            window.Owner = owner;
            return window.ShowDialog();
        }

        public static void Show(this Window window, IntPtr owner)
        {
            var helper = new WindowInteropHelper(window);
            helper.Owner = owner;
            window.Show();

            helper.Owner = IntPtr.Zero;
        }

        public static void Show(this Window window, Window owner)
        {
            window.Owner = owner;
            window.Show();
        }

        public static bool IsModal(this Window window)
        {
            bool modal;
            try
            {
                // Reads a private WPF field by reflection. If the field is absent or reading it
                // throws, the window is reported as not modal.
                var fieldInfo = typeof(Window).GetField("_showingAsDialog", BindingFlags.NonPublic | BindingFlags.Instance);
                var val = fieldInfo?.GetValue(window) as bool?;
                modal = val == true;
            }
            catch
            {
                modal = false;
            }
            return modal;
        }

        public static void DisableMaximize(this Window window)
        {
            if(window == null)
            {
                return;
            }
            var hwnd = new WindowInteropHelper(window).Handle;
            var value = (int)User32.GetWindowLong(hwnd, WindowLongIndex.GWL_STYLE);
            // Clears only the maximize-box bit and keeps every other style bit.
            value &= ~((int)WindowStyles.WS_MAXIMIZEBOX);
            User32.SetWindowLong(hwnd, WindowLongIndex.GWL_STYLE, value);
            var windowChrome = WindowChrome.GetWindowChrome( window );
            if( windowChrome != null )
            {
                WindowChrome.SetWindowChrome( window, null );    // toggle chrome POST window WS_MAXIMIZEBOX flag updates
                WindowChrome.SetWindowChrome( window, windowChrome );
            }
        }

        public static string TrimBackslash(this string str)
        {
            // Removes every trailing separator of either kind, so C:\dir\/ becomes C:\dir. Null
            // and empty strings come back unchanged.
            return string.IsNullOrEmpty(str) ? str : str.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
        }

        public static string AddBackslash( this string str )
        {
            // Leaves exactly one trailing separator: C:\dir/ becomes C:\dir\, and null or empty
            // becomes a lone separator.
            return TrimBackslash( str ) + Path.DirectorySeparatorChar;
        }

        public static Dictionary<string, string> ToDictionary(this NameValueCollection col)
        {
            var dict = new Dictionary<string, string>();
            foreach (var key in col.AllKeys)
            {
                // The indexer joins multiple values of one key with commas, so each key maps to a
                // single string.
                dict.Add(key, col[key]);
            }

            return dict;
        }

        public static void SafeRaise<T>(this EventHandler<T> handler, object sender, EventArgs args)
        {
            // A null sender locks a new object, which no other caller shares.
            lock(sender ?? new object())
            {
                if (handler == null)
                {
                    return;
                }

                foreach (Delegate del in handler.GetInvocationList())
                {
                    // Each subscriber runs in its own try, so an exception from one is dropped and
                    // the remaining handlers still run. DynamicInvoke checks args against T only
                    // at run time.
                    try
                    {
                        del?.DynamicInvoke(sender, args);
                    }
                    catch
                    {
                        //Do nothing with the exception just throw away
                    }
                }
            }
        }
    }
}
