/*
 * Code-behind for an edge settings popup: the constructor loads its XAML, and EffectPreviewContext
 * is inherited from EffectPopupContents.
 */
using SnagitCommonDotNet.EffectVms;
using SnagitCommonDotNetRes;
using System.CodeDom.Compiler;
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{
	/// <summary>
	/// Interaction logic for EdgesPopupContents.xaml
	/// </summary>
	public partial class EdgesPopupContents : EffectPopupContents
	{
		public EdgesPopupContents()
		{
			InitializeComponent();
		}
	}
}
