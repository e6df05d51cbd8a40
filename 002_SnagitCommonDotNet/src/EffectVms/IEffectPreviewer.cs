using System.Windows.Input;

namespace SnagitCommonDotNet.EffectVms
{
  /// <summary>
  /// Used by ViewModel's that contain a PreviewEffectCommand
  /// </summary>
  public interface IEffectPreviewer
  {
    /// <summary>
    /// Command that shows an effect preview; bound by views of implementing view models.
    /// </summary>
    ICommand PreviewEffectCommand { get; }
  }
}
