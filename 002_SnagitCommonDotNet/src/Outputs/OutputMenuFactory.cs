using System.Collections.Generic;
using System.Windows.Input;
using SnagitCommonDotNet.Properties;
using SnagitCommonDotNet.Utilities;
using ObsaDex.ExtensibilityFramework.Plugins.Output;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.Outputs;

using System;

/// <summary>
/// Creates menu for outputs based on IOutputMenuItems 
/// </summary>
public class OutputMenuFactory
{
	private readonly OutputViewModel _outputVm;
	private readonly ICommand _outputCommand;

	/// <summary>
	/// Constructor for OutputMenuFactory 
	/// </summary>
	/// <param name="outputVm">VM of Output for menu creates</param>
	/// <param name="outputCommand">command to execute on menu click</param>
	public OutputMenuFactory(OutputViewModel outputVm, ICommand outputCommand)
	{
		_outputVm = outputVm;
		_outputCommand = outputCommand;
	}

	/// <summary>
	///  Creates a the output menu items
	/// </summary>
	/// <returns> the output menu items</returns>
	public IEnumerable<MenuItemVm> GetOutputMenuViewModels()
	{
		var outputMenuItems = new List<MenuItemVm>();
		var menu = _outputVm.Menu;
		if (menu == null)
		{
			return outputMenuItems;
		}

		// Combined first in each command, and delegates run in the order combined, so this always
		// runs before the output action.
		Action<OutputViewModel> copyToClipboard = CreatePluginSpecificClipboardAction();
		foreach (var menuItem in menu)
		{
			if (menuItem is not ButtonOutputMenuItem buttonMenuItem)
			{
				// Non-button items become null entries, keeping their position in the list.
				outputMenuItems.Add(null);
				continue;
			}

			var menuItemVm = new MenuItemVm()
			{
				Text = buttonMenuItem.Text,
				CommandParameter = _outputVm
			};

			// A timing not listed below leaves this null, so the command runs only the clipboard
			// action.
			Action<OutputViewModel> copyToOutput = null;

			switch (buttonMenuItem.OutputTiming)
			{
				// BeforeOutput runs only the callback and never executes the output command.
				case MenuItemOutputTiming.BeforeOutput: 
					copyToOutput = outputVm => buttonMenuItem.Callback?.Invoke();
					break;
				case MenuItemOutputTiming.AfterOutput:
					// AfterOutput executes the output and then the callback. DuringOutput runs
					// them in the reverse order.
					copyToOutput = outputVm =>
					{
						_outputCommand.Execute(outputVm); 
						buttonMenuItem.Callback?.Invoke();
					};
					break;
				case MenuItemOutputTiming.DuringOutput:
					copyToOutput = outputVm =>
					{
						buttonMenuItem.Callback?.Invoke();
						_outputCommand.Execute(outputVm);
					};
					break;
			}

			menuItemVm.Command = new RelayCommand<OutputViewModel>(copyToClipboard + copyToOutput);

			outputMenuItems.Add(menuItemVm);
		}

		return outputMenuItems;
	}
		
	private Action<OutputViewModel> CreatePluginSpecificClipboardAction()
	{
		var outputController = ObsaDex.DependencyInjection.Dependency.DependencyContainer.Resolve<IOutputController>();

	
		// Only the markup output gets an extra step.
		if (_outputVm.PluginId == Constants.MarkupOutputGuid)
		{
			return outputVm => outputController.PrepareScreencast();
		}

		return outputVm =>
		{
			/*this is the default output.  no additional clipboards needed for it*/
		};
	}

}
