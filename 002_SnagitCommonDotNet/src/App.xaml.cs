/*
 * WPF application class whose constructor loads the markup from its paired XAML.
 */
using System.Windows;

namespace SnagitCommonDotNet
{
    public partial class App : Application
    {
        public App()
        {
            InitializeComponent();
        }
    }
}
