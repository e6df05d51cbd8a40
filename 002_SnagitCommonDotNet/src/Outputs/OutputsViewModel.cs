namespace SnagitCommonDotNet.Outputs
{
    using System.Collections.ObjectModel;
    using System.Diagnostics.CodeAnalysis;

    using static ObsaDex.DependencyInjection.Dependency;

    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;

    /// <summary>
    /// ViewModel in charge of managing the outputs (list, update, etc)
    /// </summary>
    public class OutputsViewModel : ViewModelBase
    {
        /// <summary>
        /// Only this instance is ever exposed, so bindings made to Outputs stay attached; refresh
        /// it in place rather than replacing it.
        /// </summary>
        private readonly ObservableCollection<OutputViewModel> _outputs = new ObservableCollection<OutputViewModel>();

        /// <summary>
        /// Fire an event to tell the XAML stuff that our outputs have been updated so that we should
        /// repopulate the list of outputs.
        /// </summary>
        public void NotifyOutputsUpdated()
        {
            // Raises a change for Outputs even though the instance is the same, so that bound
            // lists are rebuilt after their items were changed in place.
            this.OnPropertyChanged(BindingNameConstants.Outputs);
        }

        /// <summary>
        /// Gets the the outputs.
        /// </summary>
        public ObservableCollection<OutputViewModel> Outputs => _outputs;

        /// <summary>
        /// Accessor for CanEditOutputs.
        /// </summary>
        public bool CanEditOutputs { get; set; }

        /// <summary>
        /// Accessor for CheckForOutputUpdates.
        /// </summary>
        public RelayCommand CheckForOutputUpdates { get; set; }
    }
}
