/*
 * View model for one menu entry: text, icon, check state, command and parameter, an identifier, a
 * submenu-opened command, and a Children collection that nests entries into submenus. Every setter
 * stores its value through SetProperty from ViewModelBase.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet;

public class MenuItemVm : ViewModelBase
{
    private string _text;
    private ICommand _command;
    private bool _isChecked;
    private object _commandParameter;
    private ICommand _submenuOpenedCommand;
    private object _icon;
    private string _uid;
    /// <summary>
    /// Starts empty rather than null, so entries can be added without creating a collection first.
    /// Replacing it through the setter swaps the whole submenu at once.
    /// </summary>
    private ObservableCollection<MenuItemVm> _children = new ObservableCollection<MenuItemVm>();

    public string Text
    {
        get => _text;
        set => SetProperty(ref _text, value);
    }

    public ICommand Command
    {
        get => _command;
        set => SetProperty(ref _command, value);
    }

    public bool IsChecked
    {
        get => _isChecked;
        set => SetProperty(ref _isChecked, value);
    }

    public object CommandParameter
    {
        get => _commandParameter;
        set => SetProperty(ref _commandParameter, value);
    }

    public ObservableCollection<MenuItemVm> Children
    {
        get => _children;
        set => SetProperty(ref _children, value);
    }

    public ICommand SubmenuOpenedCommand
    {
        get => _submenuOpenedCommand;
        set => SetProperty(ref _submenuOpenedCommand, value);
    }

    public object Icon
    {
        get => _icon;
        set => SetProperty(ref _icon, value);
    }

    public string Uid
    {
        get => _uid;
        set => SetProperty(ref _uid, value);
    }
}
